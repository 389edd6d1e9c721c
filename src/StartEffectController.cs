/*
 * Scene-intro controller reached through a static instance set in Awake. Start writes the best
 * score into 3D text, resets the camera rig, equips the selected skin, and then either plays the
 * restart path or turns on the menu scenery. On the restart path the player drops straight into
 * the fall behind a black overlay that fades faster. A normal start runs as a chain:
 * StartGameEvent with id 1 triggers PlayOpenDoorAni, which 0.8 s later turns on gravity and the
 * fall and calls BlackEffectPlayforward(true). That fades to black, builds the road and lets
 * WaitFade bring in InGamePanel before fading back. It also handles drag-to-rotate of the menu
 * camera and animated skin swaps.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartEffectController : MonoBehaviour
{
    #region -- 数据 --
    /// <summary>
    /// Assigned in Awake, so it reads null before then, and a later instance replaces an earlier
    /// one.
    /// </summary>
    private static StartEffectController instance;
    public static StartEffectController Instance
    {
        get
        {
            return instance;
        }
    }

    public Animator doorAnimator;    

    public GameObject[] objArray;

    public Transform changeBlackEffect;
    public Transform ingameCameraMask;

    /// <summary>
    /// Used by the overlay fades. The restart path in Start halves it after starting WaitFade,
    /// which has already copied the full value, so only later fades use the halved time.
    /// </summary>
    public float fadeTime = 2f;

    public Transform rotateTrans;
    public float rotateRange = 45f;
    public float rotateSensity = 1f;

    public Transform playerModelParent;
    public Transform currentPlayerModel;

    public Transform bornTrans;
    public Transform commonPos;
    /// <summary>
    /// Uniform scale applied to the player halfway through the first wait in WaitFade.
    /// </summary>
    public float playerScaleSensity = 1.6f;

    public List<TextMesh> scoreTextMeshList;
    #endregion 

    #region -- Mono 方法 --

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        InitMaxScore();
        
        rotateTrans.rotation = Quaternion.identity;
        InitPlayerRole();
        if (GameData.Instance.isRestart)
        {
            PlayerController.Instance.transform.rotation = Quaternion.identity;
            PlayerController.Instance.ControllerGravity(true);
            // Moves the player 25 units down in world space so a restart begins mid-fall.
            PlayerController.Instance.transform.position += Vector3.down * 25;
            
            BlackEffectPlayforward(false);
            PlayerCollisionManager.Instance.PlayerAnimator.PlaySlideAni();
            CameraManager.Instance.ChangeTwoToCommonCamera();
            // The overlay starts fully black because BlackEffectPlayforward(false) skipped the
            // fade-in; WaitFade then fades it out.
            changeBlackEffect.GetComponent<SpriteRenderer>().color = Color.black;
            GameController.Instance.ChangeLightCameraFog(false);            
            GameData.Instance.isRestart = false;
            fadeTime *= 0.5f;
        }
        else
        {
            ActiveObjArray(true);
        }

        // Subscribed after the start-up setup and removed in OnDestroy.
        EventSender.Instance.StartGameEvent += StartGame;
    }

    private void OnDestroy()
    {
        EventSender.Instance.StartGameEvent -= StartGame;
    }
    #endregion
    #region -- 公共方法
    /// <summary>
    /// Each call scales every text's parent by 0.9 and shifts it 0.24 left, and these changes build
    /// up, so two calls give a scale of 0.81.
    /// </summary>
    public void InitMaxScore()
    {
        string str = GameData.Instance.BestScore.ToString();
        for (int i=0;i<scoreTextMeshList.Count;i++)
        {
            scoreTextMeshList[i].text = str;
            scoreTextMeshList[i].transform.parent.localScale *= 0.9f;
            scoreTextMeshList[i].transform.parent.localPosition += Vector3.right * -0.24f;
        }
    }

    public void ShowHideTextMeshList(bool boolValue)
    {
        for (int i=0;i<scoreTextMeshList.Count;i++)
        {
            scoreTextMeshList[i].transform.parent.gameObject.SetActive(boolValue);
        }
    }

    /// <summary>
    /// Yaw changes by offset.x times rotateSensity and is clamped to ±rotateRange. eulerAngles.y is
    /// reported in 0–360, so -50 reads as 310. With a range of 45, a right drag to 50 is set back
    /// to 45, and a left drag to 310 falls within 180–315 and is set to -45. The 90 and 180 bounds
    /// keep a right drag that starts on the negative side, such as 330 to 340, from snapping to
    /// +45.
    /// </summary>
    public void CameraRotateController(Vector3 offset)
    {
        if (offset.x > 0)
        {
            rotateTrans.Rotate(Vector3.up * offset.x * rotateSensity); 
            if (rotateTrans.rotation.eulerAngles.y >= rotateRange)
            {
                if(rotateTrans.rotation.eulerAngles.y <= 90)
                {
                    rotateTrans.rotation = Quaternion.Euler(Vector3.up * rotateRange);
                }
            }
        }
        else if (offset.x < 0)
        {
            rotateTrans.Rotate(Vector3.down * -offset.x * rotateSensity);
            if (rotateTrans.rotation.eulerAngles.y <= 360 - rotateRange)
            {
                if(rotateTrans.rotation.eulerAngles.y >= 180)
                {
                    rotateTrans.rotation = Quaternion.Euler(Vector3.down * rotateRange);
                }
            }
        }
    }

    public void TouchOver()
    {
        // Returns the rig to zero rotation over 0.4 s when the touch ends.
        rotateTrans.DORotate(Vector3.zero, 0.4f);
    }

    public void TouchBegin()
    {
    }

    private IEnumerator WaitOpenDoor()
    {
        yield return new WaitForSeconds(3);
        PlayOpenDoorAni();
    }

    /// <summary>
    /// Worked for the restart path, where fadeTime is 2 and isRestart is true, giving fadeTimeTem
    /// of 1. The player scales at 0.5 s, the fade-out starts at 1 s, InGamePanel appears at 1.1 s
    /// and the overlay is hidden at 2 s. The music switches to the track matching the selected skin
    /// ID.
    /// </summary>
    private IEnumerator WaitFade(bool isRestart)
    {
        float fadeTimeTem = fadeTime;
        if (isRestart)
        {
            fadeTimeTem *= 0.5f;
        }
        yield return new WaitForSeconds(fadeTimeTem * 0.5f);
        PlayerController.Instance.transform.localScale = Vector3.one * playerScaleSensity;
        yield return new WaitForSeconds(fadeTimeTem * 0.5f);
        changeBlackEffect.GetComponent<SpriteRenderer>().DOFade(0, fadeTimeTem);
        AudioManager.Instance.ChangeBGM(GameData.Instance.Skin_SelectedID, true);
        yield return new WaitForSeconds(fadeTimeTem * 0.1f);
        UIManager.Instance.ShowHidePanel("InGamePanel");
        yield return new WaitForSeconds(fadeTimeTem * 0.9f);
        changeBlackEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// 0.8 s after the door trigger, the player starts falling and the black fade begins.
    /// </summary>
    private IEnumerator WaitActiveGravity()
    {
        yield return new WaitForSeconds(0.8f);
        PlayerController.Instance.ControllerGravity(true);
        PlayerController.Instance.GetComponent<PlayerAnimatorController>().PlayFallHole();
        BlackEffectPlayforward(true);
    }


    public void StartGame(object obj, System.EventArgs args)
    {
        MyEventArgs e = args as MyEventArgs;
        // Only id 1, the value GameMainPanel sends, starts the door sequence.
        if (e.Id == 1)
        {
            PlayOpenDoorAni();
            PlayerController.Instance.GetComponent<PlayerAnimatorController>().StopAllCroutine();
        }
    }

    /// <summary>
    /// true moves the camera rig to local Y 0.3 for the skin panel; false moves it back to 0.6877,
    /// both over 0.2 s.
    /// </summary>
    public void OpenSkinPanelUpDownCamera(bool value)
    {
        if (value)
        {
            rotateTrans.DOLocalMoveY(0.3f, 0.2f);
        }
        else
        {
            rotateTrans.DOLocalMoveY(0.6877f, 0.2f);
        }
    }

    /// <summary>
    /// The model is looked up by name under playerModelParent. If it is not found, the method logs
    /// and returns with the current model unchanged. With no current model the new one is attached
    /// directly and idles; otherwise the animated swap runs.
    /// </summary>
    public void ChangePlayer(string playerName)
    {
        Transform modelTrans = StringManager.FindChildByName(playerModelParent.transform, playerName);
        if (modelTrans == null)
        {
            Debug.Log("找不到模型1:" + playerName);
            modelTrans =StringManager.FindChildByName(PlayerController.Instance.transform, playerName);
            Debug.Log("找不到模型2:" + playerName);
            return;
        }
        Transform commaonTrans = PlayerController.Instance.GetComponent<Transform>();
        if (currentPlayerModel == null)
        {
            // Parented under the player and reset to its local origin, so the model follows the
            // player's transform.
            modelTrans.parent= commaonTrans;
            modelTrans.localPosition = Vector3.zero;
            modelTrans.localScale = Vector3.one;
            modelTrans.localRotation = Quaternion.identity;
            currentPlayerModel = modelTrans;
            currentPlayerModel.gameObject.SetActive(true);
            PlayerAnimatorController animator = commaonTrans.GetComponent<PlayerAnimatorController>();
            // The player's animator takes the new model's avatar so the animations drive the new
            // rig.
            animator.ChangeAvata(currentPlayerModel.GetComponent<Animator>().avatar);
            animator.PlayPlayerIdle();
        }
        else
        {
            PlayFallHoleAni(modelTrans);            
        }
    }

    private void PlayFallHoleAni(Transform willChangeTrans)
    {
        PlayerAnimatorController animator = PlayerController.Instance.GetComponent<PlayerAnimatorController>();
        animator.PlayFallHole();
        doorAnimator.SetTrigger("chngeSkinOpen");
        StartCoroutine(WaitChangePlayerModerParent(willChangeTrans, animator));
    }
    /// <summary>
    /// Swap timeline: at 0.2 s the old model drops 2 units and returns to the pool, while the new
    /// one is attached at bornTrans and moved toward commonPos. At 0.5 s the old model is hidden
    /// and the door closes, and at 0.7 s the idle animation plays. currentPlayerModel still points
    /// at the old model until 0.5 s.
    /// </summary>
    IEnumerator WaitChangePlayerModerParent(Transform trans,PlayerAnimatorController aniController)
    {
        yield return new WaitForSeconds(0.2f);
        currentPlayerModel.DOMove(currentPlayerModel.position + Vector3.up * -2, 0.3f);
        currentPlayerModel.parent = playerModelParent;
        aniController.transform.position = bornTrans.position;
        trans.parent = aniController.GetComponent<Transform>();
        trans.gameObject.SetActive(true);
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;
        trans.localRotation = Quaternion.identity;        
        aniController.ChangeAvata(trans.GetComponent<Animator>().avatar);
        aniController.PlayChange();
        aniController.transform.DOLocalMove(commonPos.position, 0.6f);
        yield return new WaitForSeconds(0.3f);
        currentPlayerModel.gameObject.SetActive(false);
        currentPlayerModel = trans;
        doorAnimator.SetTrigger("CloseDoor");
        yield return new WaitForSeconds(0.2f);
        aniController.PlayIdle1();
    }
    /// <summary>
    /// Id 0 keeps whatever model is already attached and only plays idle. Any other id returns the
    /// current model to the pool and clears currentPlayerModel, so ChangePlayer takes the
    /// direct-attach branch instead of the animated swap.
    /// </summary>
    private void InitPlayerRole()
    {
        int selectedId = GameData.Instance.Skin_SelectedID;
        if (selectedId == 0)
        {
            PlayerController.Instance.GetComponent<PlayerAnimatorController>().PlayPlayerIdle();
            return;
        }
        currentPlayerModel.parent = playerModelParent;
        currentPlayerModel.gameObject.SetActive(false);
        currentPlayerModel = null;
        SkinData skinData= DataManager.m_SkinDataManager.GetData((int)ItemType.Skin, selectedId);
        if (skinData != null)
        {
            ChangePlayer(skinData.PrefabName);
        }
        else
        {
            Debug.LogError("shuju youwu ");
        }
    }

    /// <summary>
    /// true fades the overlay to black over fadeTime, as on a normal start. false leaves its colour
    /// as it is, which is the restart case. Both hide the score texts, build the road, change the
    /// material and start WaitFade with the opposite flag, so only a restart uses the halved
    /// timing.
    /// </summary>
    public void BlackEffectPlayforward(bool isChangeBlack)
    {
        changeBlackEffect.gameObject.SetActive(true);
        if (isChangeBlack)
        {
            changeBlackEffect.GetComponent<SpriteRenderer>().DOFade(1, fadeTime);
        }
        ShowHideTextMeshList(false);
        GeneratePath.Instance.InitGenerateRoad();
        GameController.Instance.ChangeMaterial(true);
        StartCoroutine(WaitFade(!isChangeBlack));
    }

    public void BlackEffectPlayforwardAlone()
    {
        changeBlackEffect.gameObject.SetActive(true);        
        changeBlackEffect.GetComponent<SpriteRenderer>().DOFade(1, fadeTime);
    }
  
    public void PlayOpenDoorAni()
    {
        doorAnimator.SetTrigger("OpenDoor");
        StartCoroutine(WaitActiveGravity());
    }

    public void ChangeSomeActiveState()
    {
        ActiveObjArray(false);
    }

    /// <summary>
    /// Menu scenery and the fog setting are always switched together.
    /// </summary>
    private void ActiveObjArray(bool boolValue)
    {
        for (int i=0;i<objArray.Length;i++)
        {
            objArray[i].SetActive(boolValue);
        }
        GameController.Instance.ChangeLightCameraFog(boolValue);
    }
    #endregion
}
