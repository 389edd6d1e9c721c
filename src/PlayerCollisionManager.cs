/*
 * Reacts to the player's physics contacts and trigger volumes by tag, driving the player
 * controller, animator, audio, cameras and path generator, and keeps score, diamonds and the death
 * and revive cycle. Solid contacts set the road type and ground state on enter and restore them on
 * exit, and isCanRoadCollision keeps most road surfaces from registering again until the player
 * leaves them. Trigger exits report each road piece's group and index to HandleUpdateGroupIndex,
 * which asks GeneratePath to destroy passed groups and to build new ones. Landing on a score line
 * chains doubling bonuses through the IsContinueScoreLine setter, and a repeating coroutine adds
 * base score while the game runs. Game state arrives through GameController's GameStateEvent,
 * which starts or stops scoring and moves the player for revival after a death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色碰撞检测
/// </summary>
public class PlayerCollisionManager : MonoBehaviour
{
    //更新分数后 外抛事件
    public delegate void ScoreChangeHandle(UpdateScoreType type, int scoreAdd);
    /// <summary>
    /// Raised by UpdateScore after the total has been increased; it carries the score category and
    /// the amount just added, not the new total.
    /// </summary>
    public event ScoreChangeHandle ScoreChangeEvent;

    /// <summary>
    /// Z position, truncated to an int, where the player last left a surface; HandleJudgeDistance
    /// compares the current z against it using effectLimitDistance.
    /// </summary>
    private int currentPos;//记录当前坐标 限定光波
    public int effectLimitDistance = 100;
    //单例对象
    private static PlayerCollisionManager instance;
    /// <summary>
    /// Set in Awake to the newest instance, so it is only valid once this component has awoken, and
    /// a second instance would replace it.
    /// </summary>
    public static PlayerCollisionManager Instance { get { return instance; } }

    private PlayerController playerController;
    private PlayerAnimatorController playerAnimator;
    public PlayerAnimatorController PlayerAnimator { get { return playerAnimator; } }
    private AudioManager audioInstance;

    /// <summary>
    /// Group number of the road piece the player is in; starts at 1 and only changes in
    /// HandleUpdateGroupIndex.
    /// </summary>
    private int groupIndex = 1;
    public int GroupIndex { get { return groupIndex; } }
    /// <summary>
    /// Last tunnel group that has already triggered generation, so each tunnel group generates the
    /// next path at most once.
    /// </summary>
    private int groupIndexOfTunnelGenerate = 1;
    /// <summary>
    /// Piece count of the current group, handed to DestroySomeRoad when the player moves into
    /// another group; zero until a piece first records it.
    /// </summary>
    private int groupRoadNum;
    /// <summary>
    /// Index within its group of the last non-tunnel road piece the player passed.
    /// </summary>
    private int numIndex;
    // 检测升级条件下标 15
    private int generateRoadIndexMin = 15;
    // 检测升级条件下标 9
    private int destroyPathIndexMin = 9;

    private RoadType roadType;
    private bool isNeedCheckGenerate;//需要检测生成
    /// <summary>
    /// Cleared when a road contact registers and set again on leaving the surface or a PassOver
    /// trigger, so overlapping colliders of one surface don't run the landing logic twice.
    /// </summary>
    private bool isCanRoadCollision = true;//是否进行路碰撞检测 限制多重碰撞
    /// <summary>
    /// Last road transform checked by JudgeIsInScoreLine; further contacts with the same piece are
    /// not re-evaluated and earn no second bonus.
    /// </summary>
    private Transform currentCollisionRoadTrans;//临时传递的碰撞地面哪一块路面
    #region 连续弹起得分线
    //每次分数得分P1上下浮动的偏移量
    public float scoreLineOffset = 0.2f;
    int crossGroupNum = 0;
    //修正连续得分线加速比例
    public int fixCrossGroupAddSpeedNum = 2;
    #endregion

    #region 跳跃加速
    private bool isJumped;//是否已经跳跃标记位
    /// <summary>
    /// Transform the player is placed above when reviving after a type-1 death; updated at the
    /// Start trigger and on leaving PathSign and TunnelDestroy triggers.
    /// </summary>
    private Transform recordPosForRevive;//记录复活路径
    #endregion

    #region 增加速度道具
    /// <summary>
    /// Height above recordPosForRevive at which a type-1 revival places the player.
    /// </summary>
    public float reviveHeight = 10;
    #endregion
    public float scoreLineAddSpeed = 5.0f;//由空格子弹起得到的加速
    /// <summary>
    /// Cached copy of GameController's state as an int, refreshed in HandleGameStateChangeEvent;
    /// while it equals Death every collision and trigger callback returns at once.
    /// </summary>
    int gameState;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// 1 for touching a Death surface, 2 for an Obstacle; kept so the revival after the state
    /// returns to Run matches the death.
    /// </summary>
    private int deathType;
    void Start()
    {
        audioInstance = AudioManager.Instance;
        playerController = PlayerController.Instance;
        playerAnimator = GetComponent<PlayerAnimatorController>();
        isNeedCheckGenerate = false;
        // Until the first event arrives, gameState keeps its default of 0.
        GameController.Instance.GameStateEvent += HandleGameStateChangeEvent;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so num is 0 or 1 and each result
    /// has even odds.
    /// </summary>
    bool GetRandomBool()
    {
        int num = Random.Range(0, 2);
        if (num == 0)
            return true;
        else
            return false;
    }


    /// <summary>
    /// Bouncer tags are handled before and regardless of isCanRoadCollision, so a WaterBall contact
    /// always bounces and, if road collision is open, also runs the WaterBall road case below.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (gameState == (int)GameStateCode.Death)
        {
            return;
        }
        Transform tempTrans = collision.transform;
        string tempTag = tempTrans.tag;
        //检测弹起器
        if (tempTag == "Pop")
        {
            playerController.PopSpeedTool(true);
            playerAnimator.PlayJumpAni();
            audioInstance.playSoundEffect(SoundEffects.Pop_OnFlat);
            // Half of the time a second sound follows 0.2 seconds later.
            StartCoroutine(WaitPlaySound());
        }
        if (tempTag == "WaterBall")
        {
            playerController.PopSpeedTool(false);
            playerAnimator.PlayJumpAni();
            audioInstance.playSoundEffect(SoundEffects.Pop_WaterBall);
            StartCoroutine(WaitPlaySound());
        }

        //对当前碰撞进行判断
        if (!isCanRoadCollision)
            return;

        switch (tempTag)
        {
            case "URoad":
                // Damping is switched on only for U-shaped roads and switched off again on leaving
                // a PassOver trigger.
                playerController.SetDampState(true);
                // Effects play only after moving at least effectLimitDistance along z since the
                // last exit; left at z=40 with a limit of 100, landing at z=139 plays nothing
                // while z=140 plays the fall-off animation.
                if (HandleJudgeDistance())
                {
                    PlayfallOffAni();
                }
                playerController.SetCurrentCollisionTrans(tempTrans);
                playerController.SetRoadType(RoadType.URoad);
                roadType = RoadType.URoad;
                playerController.OnRoadFirst(true);
                playerController.SetState(1);
                playerController.SetIsNeedCheckPos(true);
                isCanRoadCollision = false;
                // Runs after roadType is set because JudgeIsInScoreLine reads it.
                JudgeIsInScoreLine(tempTrans);
                break;
            case "FlatRoad":
                if (HandleJudgeDistance())
                {
                    playerAnimator.PlayCollsionEffect();
                    PlayfallOffAni();
                }
                playerController.SetCurrentCollisionTrans(tempTrans);
                playerController.SetRoadType(RoadType.FlatRoad);
                roadType = RoadType.FlatRoad;
                playerController.OnRoadFirst(true);
                playerController.SetState(1);
                isCanRoadCollision = false;
                JudgeIsInScoreLine(tempTrans);
                // A sideways-moving flat piece is stopped by halting all of its coroutines once
                // the player lands on it.
                RoadItem roadItem = tempTrans.GetComponent<RoadItem>();
                if (roadItem != null && roadItem.isCanMoveLeftRight)
                {
                    roadItem.StopAllCoroutines();
                }


                break;
            case "WaterBall":
                if (HandleJudgeDistance())
                {
                    playerAnimator.PlayCollsionEffect();
                    PlayfallOffAni();
                }
                playerController.SetCurrentCollisionTrans(tempTrans);
                playerController.SetRoadType(RoadType.WaterBall);
                roadType = RoadType.WaterBall;
                playerController.OnRoadFirst(true);
                playerController.SetState(1);
                // WaterBall landings never check for a score line.
                isCanRoadCollision = false;
                break;
            // isCanRoadCollision is left open here, so a tunnel contact never blocks the next road
            // contact.
            case "TunnelRoad"://隧道路径碰撞检测
                playerController.SetCurrentCollisionTrans(tempTrans);
                playerController.SetRoadType(RoadType.Tunnel);
                roadType = RoadType.Tunnel;
                playerController.OnRoadFirst(false);
                playerController.SetState(1);
                playerController.SetIsNeedCheckPos(true);
                playerController.EnterTunnel(false);

                break;
            // Only plays effects and marks the contact; road type and collision transform stay as
            // they were.
            case "TunnelRoad_Flat":
                if (HandleJudgeDistance())
                {
                    playerAnimator.PlayCollsionEffect();
                    PlayfallOffAni();
                }
                playerController.OnRoadFirst(false);
                break;
            // Solid Death and Obstacle contacts end the run just as the matching triggers do.
            case "Death":
                HandleDeath(1);
                break;
            case "Obstacle":
                HandleDeath(2);
                break;
        }
    }
    /// <summary>
    /// Leaving a surface resets ground state, and each case records the z position that
    /// HandleJudgeDistance measures from.
    /// </summary>
    void OnCollisionExit(Collision collision)
    {
        if (gameState == (int)GameStateCode.Death)
        {
            return;
        }
        Transform tempTrans = collision.transform;
        switch (tempTrans.tag)
        {
            case "WaterBall":
                playerController.PassOverAdjustVelocity();
                playerController.SetState(0);
                isCanRoadCollision = true;
                UpdateCurrPos();
                break;
            case "FlatRoad":
                playerController.PassOverAdjustVelocity();
                playerController.SetState(0);
                isCanRoadCollision = true;
                UpdateCurrPos();
                break;
            case "URoad":
                playerController.PassOverAdjustVelocity();
                playerController.SetState(0);
                isCanRoadCollision = true;
                UpdateCurrPos();
                break;
            case "TunnelRoad_Flat":
                // The tunnel floor zeroes vertical speed instead of adjusting velocity, and does
                // not reopen road collision.
                playerController.SetVelocityYToZero();
                UpdateCurrPos();
                break;

            case "TunnelRoad":
                playerController.PassOverAdjustVelocity();
                isCanRoadCollision = true;
                UpdateCurrPos();
                break;
        }

    }

    /// <summary>
    /// Set when the tunnel camera starts, so a type-1 revival knows to switch back to the common
    /// camera.
    /// </summary>
    bool tunnelTriggerBool = false;

    void OnTriggerEnter(Collider other)
    {
        if (gameState == (int)GameStateCode.Death)
        {
            return;
        }
        Transform tempTrans = other.transform;

        switch (tempTrans.tag)
        {
            case "TunnelFlatOver":
                // The follow point is looked up by name under the trigger's parent; if it is
                // missing the camera stays as it is, but the sound and fog still change.
                Transform followTrans = StringManager.FindChildByName(tempTrans.parent, StringManager.TunnelCameFollowTrans);
                if(followTrans!=null)
                {
                    SetTunnelCameraFirst(followTrans);
                    tunnelTriggerBool = true;
                }

              


                AudioManager.Instance.playSoundEffect(SoundEffects.PopSkyPro);
                GameController.Instance.ChangeTunnelFog(true);
                break;
            //死亡
            case "Death":
                HandleDeath(1);
                break;
            //增速
            case "AddSpeed":
                audioInstance.playSoundEffect(SoundEffects.GetAddSpeed);
                playerController.AddSpeedTool();
                break;
            //钻石
            case "Diamond":
                // The diamond object is removed from the scene and counted once for this trigger
                // entry.
                Destroy(tempTrans.gameObject);
                GetDiamond();
                break;
            //检测障碍碰撞
            case "Obstacle":
                HandleDeath(2);
                break;
            //检测隧道最后碰撞
            case "OverTunnelCamera":
                ChangeCommonCamera();
                playerController.OutTunnel();
                GameController.Instance.ChangeTunnelFog(false);
                break;
            case "Water":
                playerAnimator.PlaySwimEffect();
                CameraManager.Instance.PlayCameraWaterAni();
                audioInstance.playSoundEffect(SoundEffects.DropWater);
                break;
            case "ChangeBlack": //检测切换到纯黑路径
                transform.rotation = Quaternion.identity;
                playerAnimator.PlaySlideAni();
                CameraManager.Instance.ChangeTwoToCommonCamera();
                break;
            case "Start":
                GameBridge.Instance.OnClickShowBanner();
                // On a first play the run starts with gravity off and zero speed; otherwise the
                // start speed is added normally.
                if (GameData.Instance.IsFirstPlayGame == 0)
                {

                    playerController.AddStartSpeedFunc(true);
                    playerController.ControllerGravity(false);
                    playerController.ZeroSpeed();
                }
                else
                {
                    playerController.AddStartSpeedFunc(false);
                }

               
                GameController.Instance.GameState = (int)GameStateCode.Run;
                // Gives an early death a revive point before any path trigger has been passed.
                recordPosForRevive = tempTrans;//记录起点
                break;
            case "ChangeWhite":
                StartEffectController.Instance.ChangeSomeActiveState();
                break;
            case "ChangeCamera":
                // Input stays off until OnTunnelCenter or a revival turns it back on.
                InputManager.Instance.enabled = false;
                playerController.IsCheckTunnelCenter = true;
                
                playerAnimator.PlayScoreLineEffect(0,false);
                break;
        }


    }
    void OnTriggerExit(Collider collision)
    {
        if (gameState == (int)GameStateCode.Death)
        {
            return;
        }
        Transform tempTrans = collision.transform;
        switch (tempTrans.tag)
        {
            case "PassOver":
                // Leaving a PassOver ends damping and reopens road collision; under a parent named
                // as a tunnel road, camera effects resume and the speed changes to the state
                // speed.
                playerController.SetDampState(false);
                playerController.SetState(0);
                isCanRoadCollision = true;
                if (tempTrans.parent.name == StringManager.Tag_Road_TunnelRoad)
                {
                    CameraManager.Instance.CameraEffectControl(true);
                    playerController.ChangeStateSpeed();
                }
                break;
            case "PathSign":
                // Passing a path sign restores drag, reports the piece's place in its group, moves
                // the death plane to this piece and makes it the revive point.
                playerController.DragControl(true);//恢复阻力
                RoadItem riTemp = null;
                riTemp = tempTrans.parent.GetComponent<RoadItem>();
                if (riTemp != null)
                {
                    HandleUpdateGroupIndex(riTemp, false, null);
                }
                DeathFlatControl.Instance.ChangeDeathFlatHeight(tempTrans.parent);
                recordPosForRevive = tempTrans.parent;
                break;
            //生成器
            case "TunnelGenerate":
                riTemp = null;
                riTemp = tempTrans.parent.GetComponent<RoadItem>();
                if (riTemp != null)
                {
                    // Only this trigger passes true, which lets the tunnel branch generate the
                    // next group.
                    HandleUpdateGroupIndex(riTemp, true, tempTrans);
                }
                break;
            //删除触发
            case "TunnelDestroy":
                riTemp = null;
                riTemp = tempTrans.parent.GetComponent<RoadItem>();
                if (riTemp != null)
                {
                    HandleUpdateGroupIndex(riTemp, false, tempTrans);
                }
                // Here the trigger itself, not its parent, becomes the death-plane reference and
                // the revive point.
                DeathFlatControl.Instance.ChangeDeathFlatHeight(tempTrans);
                recordPosForRevive = tempTrans;
                break;

            //出隧道底部平面
            case "TunnelFlatOver":
                break;
            case "Water":
                playerAnimator.StopSwimEffect();
                break;
        }
    }

    /// <summary>
    /// Blocks road collision until a later exit reopens it, gives input back after the ChangeCamera
    /// trigger took it away, and switches the controller into tunnel mode.
    /// </summary>
    public void OnTunnelCenter()
    {

        isCanRoadCollision = false;
        InputManager.Instance.enabled = true;
        playerController.EnterTunnel(true);
        GameController.Instance.ChangeMaterial(false);
    }
    IEnumerator WaitPlaySound()
    {
        yield return new WaitForSeconds(0.2f);
        if (GetRandomBool())
        {
            audioInstance.playSoundEffect(SoundEffects.PopSkyPro);
        }
    }
    //判断空间距离，若超过限定距离则关闭动画特效播放
    public bool HandleJudgeDistance()
    {
        // Both positions are truncated to ints, so fractional progress along z is ignored.
        int posNum = (int)transform.position.z;
        if ((posNum - currentPos) >= effectLimitDistance)
        {
            return true;
        }
        return false;
    }

    //用来消减碰撞检测的光波特效播放
    public void UpdateCurrPos()
    {
        currentPos = (int)transform.position.z;
    }

    /// <summary>
    /// Tunnel pieces switch groups at once, destroying the previous group's pieces and asking the
    /// new tunnel to set its diamonds; a TunnelGenerate exit in a group not yet generated from
    /// builds the next group. Other pieces switch only after at least destroyPathIndexMin pieces of
    /// the old group were passed, and then generation waits until the new group's index reaches
    /// generateRoadIndexMin.
    /// </summary>
    void HandleUpdateGroupIndex(RoadItem item, bool tunnelGenerateTrigger, Transform collisiontrans)
    {
        int tempGroupIndex = item.groupIndex;
        int tempNumIndex = item.numIndex;
        int tempGroupRoadNum = item.groupRoadNum;
        RoadType roadItemType = item.roadType;
        if (roadItemType == RoadType.Tunnel)//当为隧道情形
        {
            if (tempGroupIndex != groupIndex)
            {
                // Uses the old group's count before it is replaced by the new one.
                DestroySomeRoad(groupRoadNum);
                groupRoadNum = tempGroupRoadNum;
                numIndex = tempNumIndex;
                groupIndex = tempGroupIndex;
                // Reads the trigger's parent, so calls that reach this branch need a non-null
                // trigger transform.
                TunnelSetting ts = collisiontrans.parent.GetComponent<TunnelSetting>();
                if (ts != null)
                {
                    ts.SetDiamond();
                }
            }

            if (tunnelGenerateTrigger && groupIndexOfTunnelGenerate != tempGroupIndex)
            {
                GenerateGroupRoad();
                groupIndexOfTunnelGenerate = tempGroupIndex;
            }
        }
        else
        {
            if (tempGroupIndex != groupIndex)
            {
                // With destroyPathIndexMin at 9, if the last index in the old group was 8 the
                // switch is ignored; numIndex then follows the new group's pieces below, and the
                // switch happens once a reported index reaches 9.
                if (numIndex >= destroyPathIndexMin)
                {
                    DestroySomeRoad(groupRoadNum);
                    groupRoadNum = tempGroupRoadNum;
                    groupIndex = tempGroupIndex;
                    isNeedCheckGenerate = true;
                }
            }
            else
            {
                // Zero only before the first count has been recorded.
                if (groupRoadNum <= 0)//记录当前数量
                {
                    groupRoadNum = tempGroupRoadNum;
                }
                //检测下标15 生成
                if (isNeedCheckGenerate)
                {
                    // With generateRoadIndexMin at 15, the next group is built when the player
                    // passes index 15 or above after a group switch, and only once because the
                    // flag is cleared.
                    if (tempNumIndex >= generateRoadIndexMin)
                    {
                        isNeedCheckGenerate = false;
                        GenerateGroupRoad();
                    }

                }
            }

            // Recorded for every non-tunnel piece, including pieces whose group switch was
            // ignored.
            numIndex = tempNumIndex;
        }

    }
    private void DestroySomeRoad(int num)
    {
        GeneratePath.Instance.DestroySomeOfRoadList(num);
    }
    //生成新路径
    private void GenerateGroupRoad()
    {
        GeneratePath.Instance.GenerateGroupPath(playerController.speed);
    }
    private void ChangeTunnelCamera(Transform tunneltrans)
    {
    }
    private void ChangeCommonCamera()
    {
        CameraManager.Instance.OverCinemachineCamera();
    }
    //设置摄像机视角变化
    private void SetTunnelCameraFirst(Transform trans)
    {
        CameraManager.Instance.StartCinemachineTunnelCamera(trans);
    }
    //得分  增加加速度tool
    private void JudgeIsInScoreLine(Transform collisionTrans)
    {
        // Runs once per new road piece. The player is on the score line when its x lies within
        // scoreLineOffset of the ScoreLine child; it is then snapped to that x with gravity off.
        // With an offset of 0.2 and the line at x=1.0, a player at x=1.15 snaps to 1.0, while one
        // at x=1.25 ends the chain.
        if (collisionTrans != currentCollisionRoadTrans)
        {
            currentCollisionRoadTrans = collisionTrans;
            Transform tempTrans = StringManager.FindChildByName(currentCollisionRoadTrans, StringManager.ScoreLineName);
            if (tempTrans != null)
            {
                //在连续得分判定范围内
                if (roadType == RoadType.URoad)
                    return;
                if (Mathf.Abs(transform.position.x - tempTrans.position.x) <= scoreLineOffset)
                {
                    // Each true assignment, even a repeat, adds another chained bonus through the
                    // setter.
                    IsContinueScoreLine = true;
                    transform.position = new Vector3(tempTrans.position.x, transform.position.y, transform.position.z);
                    playerController.ControllerGravity(false);

                }
                else if (roadType == RoadType.URoad)
                {
                    if (Mathf.Abs(transform.position.x - tempTrans.GetChild(0).position.x) <= scoreLineOffset)
                    {

                        IsContinueScoreLine = true;
                        transform.position = new Vector3(tempTrans.GetChild(0).position.x, transform.position.y, transform.position.z);
                        playerController.ControllerGravity(false);
                    }
                    else
                    {
                        IsContinueScoreLine = false;
                    }
                }

                else
                {
                    // False ends any running chain, while a piece with no ScoreLine child leaves
                    // the chain unchanged.
                    IsContinueScoreLine = false;
                }
            }

        }
    }
    private void JudgeToAddSpeed()
    {
        crossGroupNum++;
    }

    #region  钻石
    void GetDiamond()
    {
        // The run's count is reported to GameController on death, while the saved total grows at
        // once.
        diamondNum += 1;
        GameData.Instance.DiamondAllNum += 1;
        audioInstance.playSoundEffect(SoundEffects.GetDiamond);
    }
    #endregion

    #region 连续得分计算系统
    private int score = 0;//分数
    public int Score { get { return score; } set { score = value; } }
    private int diamondNum = 0;//钻石

    public int baseScore = 25;//基础
    /// <summary>
    /// With these defaults base scoring adds 25 points every 0.1 seconds, about 250 per second
    /// while running.
    /// </summary>
    public float baseScoreTimeInterval = 0.1f;
    //通过一个弹起多加的判断单独的得分
    public int scoreLineBase = 500; //平台弹起额外加分


    //各种种类的得分计算
    private void UpdateScore(UpdateScoreType type, int scoreTem)
    {
        // The total changes before listeners are told, so handlers reading Score see the new
        // value.
        score += scoreTem;
        if (ScoreChangeEvent != null)
        {
            ScoreChangeEvent(type, scoreTem);
        }
        switch (type)
        {
            case UpdateScoreType.BaseScore:
                //触发基础得分
                break;
            case UpdateScoreType.ScoreLine://连续弹起不落地
                break;
            case UpdateScoreType.CollsionScore:
                break;
            case UpdateScoreType.PopTimeScore:
                break;
        }
    }

    public void SureStageSpeed()
    {
    }

    #region  基础计分
    private bool isContinueScoreLine = false;//检测连续得分路径点
    int continueScoreLineNum = 0;//记录连续得分小格子得分 基数的2倍 4倍 8倍
    /// <summary>
    /// Leaving the chain resets the multiplier and restores normal speed and effects; entering it
    /// shows the score lines. Each true assignment adds speed and awards scoreLineBase times 2 to
    /// the power of the bonuses so far, so with 500 the landings give 500, 1000, 2000, then 4000.
    /// The effect rises to level 1 after the second bonus and to level 2 from the third.
    /// </summary>
    public bool IsContinueScoreLine
    {
        get { return isContinueScoreLine; }
        set
        {
            if (isContinueScoreLine && !value)//连续弹起状态退出
            {
                //清0
                continueScoreLineNum = 0;
                GeneratePath.Instance.HideOrShowScoreLine(false);
                playerController.UpdateSpeed(2);
                playerAnimator.PlayScoreLineEffect(0, true);
                playerController.IsContinueScoreLine = false;
            }
            else if (!isContinueScoreLine && value)//进入弹起连续得分状态
            {
                GeneratePath.Instance.HideOrShowScoreLine(true);
                playerController.IsContinueScoreLine = true;
            }
            // Stored only after the transition checks, which compare the old value with the new.
            isContinueScoreLine = value;
            if (isContinueScoreLine)
            {
                //分别加分
                playerController.ChangeSpeedValue(playerController.EveryScoreLineAddSpeed);
                playerController.UpdateSpeed(4);
                UpdateScore(UpdateScoreType.ScoreLine, scoreLineBase * (int)Mathf.Pow(2, continueScoreLineNum));
                continueScoreLineNum++;
                if (continueScoreLineNum == 2)
                {
                    playerAnimator.PlayScoreLineEffect(1, true);
                }
                else if (continueScoreLineNum >= 3)
                {
                    playerAnimator.PlayScoreLineEffect(2, true);
                }
            }

        }


    }



    //开启计分
    private void StartCroutineForGetBaseScore()
    {
        // Each call starts another loop; Pause and Death states end it through StopAllCoroutines.
        StartCoroutine(WaitGetBaseScore());
    }

    //关闭基础计分
    private void StopCroutineForGetBaseScore()
    {
        StopCoroutine(WaitGetBaseScore());
    }




    //开启事件Info
    IEnumerator WaitGetBaseScore()
    {
        // Loops until the coroutine is stopped from outside.
        while (true)
        {
            yield return new WaitForSeconds(baseScoreTimeInterval);
            UpdateScore(UpdateScoreType.BaseScore, baseScore);
        }
    }

    #endregion

    #endregion

    #region 死亡复活系统


    private void PlayfallOffAni()
    {
        playerAnimator.PlayFallOffAni();
        isJumped = false;
    }

    /// <summary>
    /// Type 1 releases the camera follow and stops the coroutine of the road at the revive point;
    /// type 2 zeroes speed instead. Both then report score and diamonds, set the state to Death and
    /// show the revive panel.
    /// </summary>
    private void HandleDeath(int deathTypeTem)
    {
        playerAnimator.StopSwimEffect();
        if (deathTypeTem == 1)
        {
            audioInstance.playSoundEffect(SoundEffects.Death_Flat);
            CameraManager.Instance.SetCame_CommonFollow(null);
            // Needs recordPosForRevive to have been set by the Start trigger or a later path
            // trigger.
            RoadItem road = recordPosForRevive.GetComponent<RoadItem>();
            if (road != null)
            {
                Debug.Log("stop  ani  in roadItem  ");
                road.StopCroutine();
            }
            else
            {
                Debug.Log("roadItem   null ");
            }
         

        }
        else
        {
            audioInstance.playSoundEffect(SoundEffects.Death_Obstacle);
            playerController.ZeroSpeed();

        }

        deathType = deathTypeTem;
        CameraManager.Instance.CameraEffectControl(false);
        // Passes isRevive as it stands at the moment of death.
        GameController.Instance.UpdateGameData(score, diamondNum, 0, 0, 0, 0, 0, 0, 0, 0, isRevive);
        // Once the state event updates gameState to Death, collision and trigger callbacks ignore
        // further contacts.
        GameController.Instance.GameState = (int)GameStateCode.Death;
        UIManager.Instance.ShowHidePanel("RevivePanel", true, (int)DepthCode.Normal);
    }
    //死亡有隧道 走隧道复活 其他走刚才发光板位置复活
    private void WaitChangeReviveState(int deathTypeTem)
    {
        // Only types 1 and 2 move the player; any other value leaves it where it is.
        if (deathTypeTem == 1)
        {
            HandleRevive(1);
        }
        else if (deathTypeTem == 2)
        {
            HandleRevive(2);
        }
    }
    /// <summary>
    /// Resumes play after a revival by restoring speed and gravity, clearing isRevive and
    /// restarting base scoring; after a type-1 death it also restores camera effects and the common
    /// camera at the current position.
    /// </summary>
    public void WaitRevive()
    {
        playerController.ReviveAddSpeed();
        playerController.ControllerGravity(true);
        isRevive = false;
        StartCroutineForGetBaseScore();
        if (deathType == 1)
        {
            CameraManager.Instance.CameraEffectControl(true);
            CameraManager.Instance.ReviveCommonCameraChange(false, transform.position);
        }
    }
    private  void  HandleRevive(int reviveType)
    {
        if (reviveType == 1)
        {
            // A revive point at (0, 5, 200) with reviveHeight 10 places the player at (0, 15,
            // 202), facing forward, with zero speed and gravity off.
            transform.position = recordPosForRevive.position + Vector3.up * reviveHeight+Vector3.forward*2;
            transform.rotation = Quaternion.identity;
            playerController.ZeroSpeed();
            playerController.ControllerGravity(false);
            playerController.ChangeSpeedToStageSpeed();
            // Ends the chain directly instead of through the setter, so no speed change happens
            // here.
            if (IsContinueScoreLine)
            {

                GeneratePath.Instance.HideOrShowScoreLine(false);
                playerAnimator.PlayScoreLineEffect(0, true);
                playerController.IsContinueScoreLine = false;
                isContinueScoreLine = false;
                continueScoreLineNum = 0;
            }
            // Only needed when the tunnel camera was started before the death.
            if (tunnelTriggerBool)
            {
                ChangeCommonCamera();
                tunnelTriggerBool = false;
            }
            CameraManager.Instance.ReviveCommonCameraChange(true, transform.position);
            CameraManager.Instance.SetCame_CommonFollow(playerController.transform);
        }
        else if (reviveType == 2)
        {
            // Type 2 only steps back along z by 0.4 times the speed, so at speed 30 the player
            // moves 12 units back with its rotation unchanged.
            transform.position = transform.position + Vector3.forward * (-playerController.speed) * 0.4f;
        }
    }

    /// <summary>
    /// Ignores other StateType values. Entering Run starts base scoring unless this is a revival,
    /// when WaitRevive starts it, or a first play; Pause and Death stop every coroutine here,
    /// including base scoring and pending sounds.
    /// </summary>
    public void HandleGameStateChangeEvent(StateType type)
    {
        if (type == StateType.GameState)
        {
            // Compares with the cached previous state, so it has to run before gameState is
            // overwritten below.
            if (GameController.Instance.GameState == (int)GameStateCode.Run && gameState == (int)GameStateCode.Death)
            {
                //以前的状态为死亡状态 现在为运行状态
                WaitChangeReviveState(deathType);
                isRevive = true;
                InputManager.Instance.enabled = true;
            }
            gameState = GameController.Instance.GameState;
            if (gameState == (int)GameStateCode.Run)
            {
                if (!isRevive)
                {
                    if(GameData.Instance.IsFirstPlayGame!=0)
                    {
                        StartCroutineForGetBaseScore();
                    }
                 
                }
            
            }
            else if (gameState == (int)GameStateCode.Pause)
            {
                StopAllCoroutines();
            }
            else if (gameState == (int)GameStateCode.Death)
            {
                StopAllCoroutines();
            }

        }


    }
    /// <summary>
    /// True from a revival until WaitRevive runs.
    /// </summary>
    bool isRevive = false;
    public bool IsRevive { get { return isRevive; } }
    #endregion
}
