/*
 * Gives each generated road piece its behaviour. GeneratePath calls Init once, right after adding
 * the component. Init stores the piece's group data, raises its chance to sway by group index and
 * may start an endless DOTween side-to-side loop. It also turns the piece's PosBase marker into a
 * wide thin box collider, toggles the score line found in Awake, lays diamonds along that line and
 * switches on optional speed or pop children. StopCroutine halts the sway.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class RoadItem : MonoBehaviour
{
    public int groupIndex;
    public int groupRoadNum;
    public int numIndex;
    public RoadType roadType;
    /// <summary>
    /// 记分线
    /// </summary>
    Transform scoreLineTrans;

    /// <summary>
    /// Set to true when the sway loop starts.
    /// </summary>
    public bool isCanMoveLeftRight;

    #region 钻石
    /// <summary>
    /// 大音程的钻石之间的间距
    /// </summary>
    float bigIntervalDiamond = 6f;
    /// <summary>
    /// 小音程的钻石之间的间距
    /// </summary>
    float smallIntervaldiamond = 5f;
    /// <summary>
    /// 钻石距离记分线的距离
    /// </summary>
    float diamondDisScoreLine = 0.5f;
    /// <summary>
    /// 一段路左右偏移的距离
    /// </summary>
    float leftRightOffset = 1.8f;
    /// <summary>
    /// 移动路段移动速度
    /// </summary>
    float aniTime = 1.2f;
    /// <summary>
    /// 最移动路段移动速度
    /// </summary>
    float aniTimeMin = 0.5f;
    /// <summary>
    /// 移动概率
    /// </summary>
    int movePro = 50;
    /// <summary>
    /// 移动概率最大值
    /// </summary>
    int moveProMax = 80;
    /// <summary>
    /// 喷射泡泡球移动概率
    /// </summary>
    int movePro_WaterBall = 50;

    #endregion

    void Awake()
    {
        // Cached once here; HideOrShowScoreLine, GenerateDiamond and GetScoreLineTrans all read
        // this reference.
        scoreLineTrans = StringManager.FindChildByName(transform, StringManager.ScoreLineName);
    }

    void Start()
    {
    }


    void Update()
    {

    }

    IEnumerator WaitForMoveAni(bool leftRightBool)
    {
        //移动越来越快
        aniTime -= groupIndex * 0.05f;
        // Example: groupIndex 6 cuts aniTime from 1.2 to 0.9, and from groupIndex 14 on it stays
        // at the 0.5 floor.
        if (aniTime <= aniTimeMin)
        {
            aniTime = aniTimeMin;
        }
        isCanMoveLeftRight = true;
        float leftRightTem = leftRightOffset;
        // Even-numbered pieces get sign -1 and odd ones +1, so neighbouring pieces swing in
        // opposite directions.
        float sign = leftRightBool ? -1 : 1;
        float initXValue = transform.position.x;
        while (true)
        {
            // Each cycle pauses 0.18 s, moves 1.8 to one side, crosses to 1.8 on the other side,
            // then returns to the starting x. The first two waits outlast their tweens by half an
            // aniTime. The loop never ends by itself.
            yield return new WaitForSeconds(leftRightTem * 0.1f);
            float endValue = initXValue + leftRightTem * sign;
            transform.DOMoveX(endValue, aniTime);
            yield return new WaitForSeconds(1.5f * aniTime);
            endValue = initXValue - leftRightTem * sign;
            transform.DOMoveX(endValue, 2 * aniTime);
            yield return new WaitForSeconds(2.5f * aniTime);
            endValue = initXValue;
            transform.DOMoveX(endValue, aniTime);
            yield return new WaitForSeconds(1 * aniTime);
        }
    }

    /// <summary>
    /// 停止协程
    /// </summary>
    public void StopCroutine()
    {
        // Stops every coroutine on this component, including the sway loop; a DOTween move already
        // running still completes.
        StopAllCoroutines();
    }

    #region 路段基本属性处理（生成移动生成钻石等）
    public void Init(RoadType type, int group, int num, int currentGroupRoadNum, bool isShowScoreLine
                   , GameObject diaPrefab, DiamondShowType diaType, bool addSpeed, bool pop)
    {
        groupIndex = group;
        // UpdatePro must run before the movement rolls below, since it sets movePro and
        // movePro_WaterBall.
        UpdatePro(groupIndex);
        roadType = type;
        numIndex = num;
        groupRoadNum = currentGroupRoadNum;
        bool leftRightBool = num % 2 == 0;
        if (type == RoadType.WaterBall)
        {
            int randomTem = Random.Range(0, 100);
            // The last piece of a group never sways.
            if (randomTem < movePro_WaterBall && num != currentGroupRoadNum - 1)
            {
                StartCoroutine(WaitForMoveAni(leftRightBool));
            }
            AddSignJudgePathGenerateOrDestroy(1);
        }
        else if (type == RoadType.Tunnel)
        {

        }
        else
        {
            // The first piece of the very first group is centred at local x 0 and is kept from
            // swaying.
            if (groupIndex == 1 && numIndex == 0)
            {
                transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
            }
            //0是平路 生成移动路段
            if (type == RoadType.FlatRoad)
            {
                int randomTem = Random.Range(0, 100);
                if (randomTem < movePro && num != currentGroupRoadNum - 1)
                {
                    if (!(groupIndex == 1 && numIndex == 0))
                    {
                        StartCoroutine(WaitForMoveAni(leftRightBool));
                    }
                }
            }
            // Ordinary pieces get a copy of their marker, while water-ball pieces reuse theirs;
            // tunnel pieces get neither.
            AddSignJudgePathGenerateOrDestroy(2);
        }
        
        //显示记分线
        if (isShowScoreLine)
        {
            HideOrShowScoreLine(isShowScoreLine);
        }
        //生成钻石
        if (diaType != DiamondShowType.None)
        {
            GenerateDiamond(diaPrefab, diaType);
        }
        //生成奖励路段
        if (addSpeed)
        {
            ShowAddSpeedOrPop(StringManager.Tag_AddSpeed);
        }
        if (pop)
        {
            ShowAddSpeedOrPop(StringManager.Tag_Pop);
        }
    }

    /// <summary>
    /// 更新概率
    /// </summary>
    /// <param name="groupIndexTem"></param>
    public void UpdatePro(int groupIndexTem)
    {
        // Example: group 12 gives 12 / 5 = 2 and movePro 70, while group 20 would give 90 and is
        // capped at 80. Integer division raises the chance every five groups, and the water-ball
        // chance copies it.
        int movePorTem = groupIndexTem / 5;
        movePro += 10 * movePorTem;
        if (movePro >= moveProMax)
        {
            movePro = moveProMax;
        }
        movePro_WaterBall = movePro;
    }

    /// <summary>
    /// 加标记用以走过火球后判断运动路段生成还是销毁
    /// </summary>
    public void AddSignJudgePathGenerateOrDestroy(int sign)
    {
        Transform tem = StringManager.FindChildByName(transform, StringManager.PosBaseTransName);
        if (tem == null)
        {
            Debug.LogError("找不见");
            return;
        }
        GameObject objTem = null;
        if (sign == 2)
        {
            // For sign 2 the marker is duplicated under this piece at the same position, leaving
            // the original that GeneratePath chains from untouched.
            objTem = Instantiate(tem.gameObject);
            objTem.transform.parent = transform;
            objTem.transform.position = tem.position;
        }
        else
        {
            objTem = tem.gameObject;
            objTem.SetActive(true);
        }
        objTem.tag = StringManager.Tag_PathSignName;
        BoxCollider col = objTem.GetComponent<BoxCollider>();
        if (col != null)
        {
            // The collider becomes a 50 by 60 plane only 0.1 deep, centred 28 units up, spanning
            // well beyond the road on both axes.
            col.size = new Vector3(50, 60, 0.1f);
            col.center = new Vector3(0, 28, 0);
        }
        else
        {
            Debug.LogError("collider null");
            return;
        }
    }

    /// <summary>
    /// 设置隧道路段的距离和高度
    /// </summary>
    public void SetTunnelRoadDisAndHeight(float speed, float gValue)
    {
        float horiztalDis = GeneratePath.Instance.tunnelDis;
        // Travel time over tunnelDis at speed, then the fall under gValue in that time. For
        // example, tunnelDis 14, speed 7 and gValue 9.8 give 2 s and 19.6.
        float arriveTunnelTime = horiztalDis / speed;
        float heightDis = 0.5f * gValue * arriveTunnelTime * arriveTunnelTime;
        Debug.Log("horiztalDis:" + horiztalDis + "       arriveTunnelTime:" + arriveTunnelTime + "      heightDis:" + heightDis + "  velocity:" + PlayerController.Instance.GetComponent<Rigidbody>().velocity);
        Transform inTrans = StringManager.FindChildByName(transform, StringManager.Tag_Road_TunnelRoad);
        if (inTrans == null)
        {
            Debug.LogError("找不见");
            return;
        }
    }

    /// <summary>
    /// 显示或者隐藏记分线
    /// </summary>
    /// <param name="value"></param>
    public void HideOrShowScoreLine(bool value)
    {
        // Only flat pieces toggle their score line; every other type ignores the call.
        if (roadType == RoadType.FlatRoad)
        {
            if (scoreLineTrans != null)
            {
                scoreLineTrans.gameObject.SetActive(value);
            }
        }
    }
    /// <summary>
    /// 得到记分线trans
    /// </summary>
    /// <returns></returns>
    public Transform GetScoreLineTrans()
    {
        return scoreLineTrans;
    }
    /// <summary>
    /// 生成钻石
    /// </summary>
    void GenerateDiamond(GameObject diaPre, DiamondShowType diaType)
    {
        if (diaType == DiamondShowType.Single)
        {
            GameObject obj = Instantiate(diaPre);
            if (obj != null)
            {
                Transform trans = obj.transform;
                trans.parent = transform;
                trans.position = scoreLineTrans.position + Vector3.up * diamondDisScoreLine;
            }
        }
        else
        {
            // The line's world length is its mesh height along local y times its world y scale.
            // Example: a length of 20 gives 3 diamonds at big spacing 6 and 4 at small spacing 5.
            float length = scoreLineTrans.GetComponent<MeshFilter>().sharedMesh.bounds.size.y * scoreLineTrans.lossyScale.y;
            int diamondNum;
            float distanceDiamond;
            if (diaType == DiamondShowType.MultiBigInterval)
            {
                diamondNum = (int)(length / bigIntervalDiamond);
                distanceDiamond = bigIntervalDiamond;
            }
            else
            {
                diamondNum = (int)(length / smallIntervaldiamond);
                distanceDiamond = smallIntervaldiamond;
            }
            Vector3 startPos;
            if (roadType == RoadType.FlatRoad)
            {
                // The start point is half the length back along world forward and 0.5 up. Indices
                // begin at 1, so with length 20 and spacing 5 the diamonds sit at -5, 0, 5 and 10
                // from the line's centre.
                startPos = scoreLineTrans.position - Vector3.forward * (length / 2) + Vector3.up * diamondDisScoreLine;
            }
            else
            {
                // For U pieces the row starts from the score line or from its first child, with
                // equal chance.
                int randomTem1 = Random.Range(0, 2);
                if (randomTem1 == 0)
                {
                    startPos = scoreLineTrans.position - Vector3.forward * (length / 2) + Vector3.up * diamondDisScoreLine;
                }
                else
                {
                    startPos = scoreLineTrans.GetChild(0).position - Vector3.forward * (length / 2) + Vector3.up * diamondDisScoreLine;
                }
            }
            for (int diaIndex = 1; diaIndex <= diamondNum; diaIndex++)
            {
                GameObject obj = Instantiate(diaPre);
                if (obj != null)
                {
                    Transform trans = obj.transform;
                    trans.parent = transform;
                    trans.position = startPos + Vector3.forward * diaIndex * distanceDiamond;
                }
            }
        }
    }

    /// <summary>
    /// 显示加速或者喷射
    /// </summary>
    /// <param name="name"></param>
    void ShowAddSpeedOrPop(string name)
    {
        // The name is matched against child names; a missing child is skipped without any message.
        Transform tem = StringManager.FindChildByName(transform, name);
        if (tem != null)
        {
            tem.gameObject.SetActive(true);
        }
    }
    #endregion
}
