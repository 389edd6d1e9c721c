/*
 * Builds an endless downhill track at run time by instantiating road prefabs one after another.
 * Each piece is placed at a marker child of the piece before it, plus a random offset.
 * GenerateGroupPath asks GetPathBigType which kind of group comes next (ordinary pieces, rotated
 * water-ball pieces or a tunnel) and spawns that many pieces through SetCloneObjProperty. That
 * method chains the shared currentPosBaseTrans and currentPathParentTrans, attaches and
 * initialises a RoadItem on every piece and keeps it in roadList. At the end of each group it
 * scatters buildings along both sides. Init, run from Awake, must come before any generation call,
 * since it caches the list counts and the first parent.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GeneratePath : MonoBehaviour
{
    #region 路段属性
    public GameObject diamonPrefab;
    /// <summary>
    /// 平路 宽1
    /// </summary>
    public List<GameObject> flatRoad_1;
    /// <summary>
    /// 宽2
    /// </summary>
    public List<GameObject> flatRoad_2;
    /// <summary>
    /// 宽3
    /// </summary>
    public List<GameObject> flatRoad_3;
    /// <summary>
    /// U型
    /// </summary>
    public List<GameObject> uRoad_1;
    public List<GameObject> uRoad_2;
    /// <summary>
    /// 庄周梦蝶车道
    /// </summary>
    public List<GameObject> circleSpecialRoad;
    /// <summary>
    /// 隧道路段
    /// </summary>
    public List<GameObject> tunnelSpecialRoad;
    /// <summary>
    /// 生成变量
    /// </summary>
    int flatRoad_1_length;
    /// <summary>
    /// Cached Count of each prefab list, filled once in Init and used as the exclusive upper bound
    /// for random picks. A list changed after Init is not reflected here. An empty list fails when
    /// picked from, because Range(0, 0) returns 0 and indexing an empty list throws.
    /// </summary>
    int flatRoad_2_length;
    int flatRoad_3_length;
    int uRoad_1_length;
    int uRoad_2_length;
    int circleSpecialRoad_length;
    int tunnelSpecialRoad_length;

    /// <summary>
    /// 宽度偏移
    /// </summary>
    public float leftRigth_Offset = 4;
    /// <summary>
    /// 前后偏移
    /// </summary>
    public float frontBack_offset_Min = 1;
    /// <summary>
    /// Each piece steps forward by frontBack_offset_Min plus a random amount up to
    /// frontBack_offset_Dis, so with 1 and 5 the step is about 1 to 6 units. The upDown pair below
    /// drops the piece the same way.
    /// </summary>
    public float frontBack_offset_Dis = 5;
    /// <summary>
    /// 上下偏移
    /// </summary>
    public float upDown_offset_Min = 1;
    public float upDown_offset_Dis = 5;
    /// <summary>
    /// 庄周梦蝶车道偏移
    /// </summary>
    public float circleSpecialFrontBack_offset_Min = 0.2f;
    /// <summary>
    /// Same Min-plus-random scheme for water-ball pieces, giving a forward step of about 0.2 to 2.2
    /// and a drop of about 0.4 to 2.4 with these values.
    /// </summary>
    public float circleSpecialFrontBack_offset_Dis = 2;
    public float circleSpecialUpDown_offset_Min = 0.4f;
    public float circleSpecialUpDown_offset_Dis = 2;
    /// <summary>
    /// 隧道
    /// </summary>
    public float tunnelSpecialFrontBack_offset_Min = 1f;
    /// <summary>
    /// Tunnel pieces use the same scheme but keep local x at 0, as set in MakeRandomPosOffset.
    /// </summary>
    public float tunnelSpecialFrontBack_offset_Dis = 3f;
    public float tunnelSpecialUpDown_offset_Min = 1f;
    public float tunnelSpecialUpDown_offset_Dis = 2f;
    /// <summary>
    /// Horizontal distance read by RoadItem.SetTunnelRoadDisAndHeight through Instance.
    /// </summary>
    public float tunnelDis = 14f;
    /// <summary>
    /// RoadItem of every spawned piece in spawn order. DestroySomeOfRoadList trims it from the
    /// front, and HideOrShowScoreLine walks all of it.
    /// </summary>
    List<RoadItem> roadList = new List<RoadItem>();

    /// <summary>
    /// 路段旋转角度
    /// </summary>
    public Vector3 roadRotateAngle = new Vector3(30, 0, 0);
    /// <summary>
    /// 生成路段数量
    /// </summary>
    public int everyGroupNum = 20;
    /// <summary>
    /// Bounds for the water-ball group size. GetRandomIntValue excludes the maximum, so 30 and 60
    /// give 30 to 59 pieces.
    /// </summary>
    public int everyCircleSpecialGroupNum_Min = 30;
    public int everyCircleSpecialGroupNum_Max = 60;
    public int everyTunnelNum = 1;
    /// <summary>
    /// Interval, in counted groups, between tunnels. GetPathBigType overwrites it with 7, 12 and 18
    /// after the first three tunnels, then with fixedGroupNumToGenerateTunnelMax.
    /// </summary>
    public int fixedGroupNumToGenerateTunnel = 6;
    public int fixedGroupNumToGenerateTunnelMax = 6;

    /// <summary>
    /// 平路概率
    /// </summary>
    public int flatRoadProbability = 45;
    /// <summary>
    /// 弯道概率
    /// </summary>
    public int uRoadProbability = 90;
    /// <summary>
    /// 弯道概率
    /// </summary>
    public int curveRoadProbability = 100;
    /// <summary>
    /// 记分线上出现钻石概率
    /// </summary>
    public int diamondInScoreLineProbability = 50;
    /// <summary>
    /// 单个钻石概率
    /// </summary>
    public int singleDiamondProbality = 45;
    /// <summary>
    /// 多个大音阶钻石概率
    /// </summary>
    public int manyBigIntervalProbility = 80;
    /// <summary>
    /// 多个小音阶
    /// </summary>
    public int manySmallIntervalProbility = 100;
    /// <summary>
    ///  游戏时路段出太阳加速的概率
    /// </summary>
    public int addSpeedProbability = 50;
    /// <summary>
    ///  游戏时路段出喷泡泡的概率
    /// </summary>
    public int popProbability = 50;

    /// <summary>
    /// 宽度选择概率
    /// </summary>
    int widthProbility1 = 50;
    /// <summary>
    /// Cumulative thresholds on a 0 to 99 roll in GenerateFlatRoad: below 50 picks width 1, 50 to
    /// 79 width 2 and the rest width 3, so 50%, 30% and 20%.
    /// </summary>
    int widthProbility2 = 80;
    /// <summary>
    /// 庄周梦蝶车道出现概率
    /// </summary>
    public int baseCircleSpecialProbi = 5;
    /// <summary>
    /// currentCircleSpecialProbi starts at the base value and grows by fixedcircleSpecialAddValue
    /// after each ordinary group that misses the roll. It drops back to the base once a water-ball
    /// group is chosen, so with 5 and 10 the chance runs 5%, 15%, 25% and so on.
    /// </summary>
    public int fixedcircleSpecialAddValue = 10;
    public int currentCircleSpecialProbi = 5;
    /// <summary>
    /// Passed as the speed argument to GenerateGroupPath by InitGenerateRoad and WaitGeneratePath.
    /// </summary>
    public float Speeddamp = 10f;

    #endregion

    /// <summary>
    /// 当前生成的总组路段数
    /// </summary>
    int currentGroupNum = 0;
    /// <summary>
    /// 总路段的数量
    /// </summary>
    int currentAllGroupIndex = 0;

    /// <summary>
    /// 将生成的钻石是不是单调递增还是递减
    /// </summary>
    DiamondShowType willGenerateDiamondType;
    /// <summary>
    /// 上一路段大类
    /// </summary>
    PathBigType currentPathType;
    /// <summary>
    /// pathManger
    /// </summary>
    public Transform pathManagerAllTrans;
    /// <summary>
    /// 用来作为路段生成的父物体
    /// </summary>
    Transform currentPathParentTrans;
    /// <summary>
    /// 路段位置生成的基准
    /// </summary>
    Transform currentPosBaseTrans;
    /// <summary>
    /// 生成路段组个数多少达到一定数值后生成隧道
    /// </summary>
    int helpGenerateTunnelCalor = 0;
    /// <summary>
    /// 生成建筑物时需要的变量
    /// </summary>
    Transform buildingGroupStartTrans;
    /// <summary>
    /// Start and end markers of the current group, captured in SetCloneObjProperty at its first and
    /// last piece and handed to GenerateBuildingsAroundRoad.
    /// </summary>
    Transform buildingGroupEndTrans;
    public float buildingLeftRightDis = 4;
    public float buildingWidth = 3f;

    /// <summary>
    /// 这一组路段是不是要一直出记分线 （这样的话，从一组的开始就一直出这个东西，如果人物离开当前位置这个标志为false）
    /// </summary>
    bool isContinueScoreLine;

    /// <summary>
    /// 生成云层的间隔
    /// </summary>
    public int cloundInterval = 5;

    /// <summary>
    /// 整体往上偏移山峰
    /// </summary>
    public float wholeOffsetYDis = 3f;
    /// <summary>
    /// 建筑物左右的周期
    /// </summary>
    public float buildingLROffsetMin = 0.8f;
    /// <summary>
    /// Random multipliers applied per building, on buildingLeftRightDis sideways and as an extra
    /// drop below the row height. With these values the sideways distance lies between 3.2 and 4.8.
    /// </summary>
    public float buildingLROffsetMax = 1.2f;
    /// <summary>
    /// 建筑物踏步的周期
    /// </summary>
    public float buildingUDOffsetMin = 0.8f;
    public float buildingUDOffsetMax = 1.2f;
    #region 初始化
    /// <summary>
    /// Set in Awake; the Instance getter logs an error and returns null when read before any
    /// GeneratePath has woken.
    /// </summary>
    private static GeneratePath instance = null;
    public static GeneratePath Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            Debug.LogError("instance null");
            return null;
        }
    }

    void Awake()
    {
        instance = this;
        Init();
    }

    void Start()
    {

    }

    /// <summary>
    /// 组第一组路段 
    /// </summary>
    public void InitGenerateRoad()
    {
        // The first group is spawned at once, and a second one is queued through WaitGeneratePath.
        GenerateGroupPath(Speeddamp);
        StartCoroutine(WaitGeneratePath());
    }


    void Update()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        // Resetting currentGroupNum to 0 makes the next GetPathBigType call treat its group as the
        // first one, which is always ordinary.
        currentGroupNum = 0;
        currentAllGroupIndex = 0;
        currentPathType = PathBigType.DangBan;
        currentCircleSpecialProbi = baseCircleSpecialProbi;

        flatRoad_1_length = flatRoad_1.Count;
        flatRoad_2_length = flatRoad_2.Count;
        flatRoad_3_length = flatRoad_3.Count;
        uRoad_1_length = uRoad_1.Count;
        uRoad_2_length = uRoad_2.Count;
        circleSpecialRoad_length = circleSpecialRoad.Count;
        tunnelSpecialRoad_length = tunnelSpecialRoad.Count;
        builingPrefabList_length = builingPrefabList.Count;
        cloundBalloonList_length = cloundBalloonList.Count;
        // Pieces are parented to the first child of pathManagerAllTrans, tilted by
        // roadRotateAngle, so every piece's local forward and down offsets follow the slope. The
        // first piece spawns at that child's position.
        currentPathParentTrans = pathManagerAllTrans.GetChild(0);
        currentPathParentTrans.rotation = Quaternion.Euler(roadRotateAngle);
        currentPosBaseTrans = currentPathParentTrans;

    }
    #endregion

    #region 路段生成
    /// <summary>
    /// 控制游戏生成路段
    /// </summary>
    public void GenerateGroupPath(float speed)
    {

        // The player's score-line flag is copied once per group, so every piece of the new group
        // gets the same isContinueScoreLine value.
        PlayerCollisionManager playerCollisionManager = PlayerController.Instance.GetComponent<PlayerCollisionManager>();
        if (playerCollisionManager != null)
        {
            isContinueScoreLine = playerCollisionManager.IsContinueScoreLine;
        }

        // currentPathType is overwritten only here, so inside GetPathBigType it still holds the
        // type of the previous group.
        currentPathType = GetPathBigType();
        switch (currentPathType)
        {
            //普通路段
            case PathBigType.DangBan:
                GenerateAGroupDangBan(everyGroupNum);
                break;
            //庄梦蝶
            case PathBigType.TanTanWaterBall:
                int specialNum = GetRandomIntValue(everyCircleSpecialGroupNum_Min, everyCircleSpecialGroupNum_Max);
                GenerateAGroupTanTanWaterBall(specialNum);
                break;
            //隧道路段
            case PathBigType.Tunnel:
                GenerateATunnelRoad(everyTunnelNum);
                break;
        }
    }

    /// <summary>
    /// 得到路段大类 
    /// </summary>
    /// <returns></returns>
    public PathBigType GetPathBigType()
    {
        // Counts every call, tunnels included, and is handed to each RoadItem as its group index;
        // the first group gets 1.
        currentAllGroupIndex++;
        //第一组路段
        if (currentGroupNum == 0)
        {
            currentGroupNum++;
            return PathBigType.DangBan;
        }

        // A tunnel comes when currentGroupNum is a multiple of the interval and the previous group
        // was not a tunnel; this branch leaves currentGroupNum unchanged. With 6 in both interval
        // fields, tunnels come at 6, 7, 12, 18, then 24, 30 and so on. After the fifth tunnel the
        // counter passes 4 and the interval stops changing.
        if (currentGroupNum % fixedGroupNumToGenerateTunnel == 0 && currentPathType != PathBigType.Tunnel)
        {
            //生成隧道就如同一个计时功能，固定路段组的数量生成隧道
            //当生成隧道到达一定次数fixedGroupNumToGenerateTunnelMax时，再保持一个间隔生成隧道
            if (helpGenerateTunnelCalor <= 4)
            {
                helpGenerateTunnelCalor++;
                switch (helpGenerateTunnelCalor)
                {
                    case 1:
                        fixedGroupNumToGenerateTunnel = 7;
                        break;
                    case 2:
                        fixedGroupNumToGenerateTunnel = 12;
                        break;
                    case 3:
                        fixedGroupNumToGenerateTunnel = 18;
                        break;
                    case 4:
                        fixedGroupNumToGenerateTunnel = fixedGroupNumToGenerateTunnelMax;
                        break;
                }
            }
            return PathBigType.Tunnel;
        }

        //避免连续生成两组按摩路段
        if (currentPathType == PathBigType.TanTanWaterBall)
        {
            currentGroupNum++;
            return PathBigType.DangBan;
        }

        //随机产生路段类型
        int temRatio = GetRandomIntValue(0, 100);
        if (temRatio < currentCircleSpecialProbi)
        {
            currentCircleSpecialProbi = baseCircleSpecialProbi;
            currentGroupNum++;
            return PathBigType.TanTanWaterBall;
        }
        else
        {
            if (currentGroupNum != 0)
            {
                currentCircleSpecialProbi += fixedcircleSpecialAddValue;
            }
            currentGroupNum++;
            return PathBigType.DangBan;
        }
    }

    /// <summary>
    /// 生成普通路段
    /// </summary>
    /// <param name="num"></param>
    void GenerateAGroupDangBan(int num)
    {
        // With everyGroupNum 20, pieces 5, 10 and 15 are U-shaped and the other 17 are flat; piece
        // 0 is never a U piece.
        for (int groupIndex = 0; groupIndex < num; groupIndex++)
        {
            if (groupIndex % 5 == 0 && groupIndex != 0)
            {
                GenerateURoad(groupIndex);
            }
            else
            {
                GenerateFlatRoad(groupIndex);
            }
        }
    }

    /// <summary>
    /// 生成平路段
    /// </summary>
    void GenerateFlatRoad(int numIndex)
    {
        int ramdom = GetRandomIntValue(0, 100);
        GameObject prefab = null;
        if (ramdom < widthProbility1)
        {
            prefab = flatRoad_1[GetRandomIntValue(0, flatRoad_1_length)];
        }
        else if (ramdom < widthProbility2)
        {
            prefab = flatRoad_2[GetRandomIntValue(0, flatRoad_2_length)];
        }
        else
        {
            prefab = flatRoad_3[GetRandomIntValue(0, flatRoad_3_length)];
        }
        GameObject obj = Instantiate(prefab);
        // Flat and U pieces pass everyGroupNum as the group size, which SetCloneObjProperty uses
        // to spot the last piece of the group.
        SetCloneObjProperty(obj, RoadType.FlatRoad, numIndex, everyGroupNum);
    }

    /// <summary>
    /// 生成U型路段
    /// </summary>
    void GenerateURoad(int numIndex)
    {
        int ramdom = GetRandomIntValue(0, 100);
        GameObject prefab = null;
        // Even split between the two U-road lists.
        if (ramdom < 50)
        {
            prefab = uRoad_1[GetRandomIntValue(0, uRoad_1_length)];
        }
        else
        {
            prefab = uRoad_2[GetRandomIntValue(0, uRoad_2_length)];
        }
        GameObject obj = Instantiate(prefab);
        SetCloneObjProperty(obj, RoadType.URoad, numIndex, everyGroupNum);
    }

    /// <summary>
    /// 生成曲线路段
    /// </summary>
    void GenerateCurveRoad(int numIndex)
    {

    }

    /// <summary>
    /// 设置克隆物体属性
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="type"></param>
    void SetCloneObjProperty(GameObject obj, RoadType type, int numIndex, int currentGroupRoadNum)
    {
        // The new piece is placed at the end marker of the previous one. currentPosBaseTrans then
        // moves to this piece's own marker so the next call chains on from here, which means calls
        // must come in track order.
        Transform trans = obj.transform;
        trans.parent = currentPathParentTrans;
        trans.localRotation = Quaternion.identity;
        trans.position = currentPosBaseTrans.position;
        if (numIndex == 0)
        {
            // The group's start marker is the marker this first piece was placed at, i.e. the end
            // of the previous piece.
            buildingGroupStartTrans = currentPosBaseTrans;
        }
        // Water-ball and tunnel pieces get the inverse of the parent's tilt so they stand level in
        // world space. After a water-ball piece, the next piece chains from that piece's own
        // transform.
        if (type == RoadType.WaterBall || type == RoadType.Tunnel)
        {
            if (type == RoadType.WaterBall)
            {
                currentPosBaseTrans = trans;
            }
            else
            {
                currentPosBaseTrans = StringManager.FindChildByName(trans, StringManager.PosBaseTransName);
            }
            trans.localRotation = Quaternion.Euler(-roadRotateAngle);
        }
        else
        {
            currentPosBaseTrans = StringManager.FindChildByName(trans, StringManager.PosBaseTransName);
        }
        // The offset is applied after the marker was picked; the marker is a child, so it moves
        // with the piece and the next piece starts from the offset position. The new local x
        // replaces the old one rather than adding to it.
        trans.localPosition = MakeRandomPosOffset(trans.localPosition, type);
        if (currentPosBaseTrans == null)
        {
            Debug.LogError("zhao bu dao");
        }

        //曲线路段需要处理为父路段。。
        if (type == RoadType.CurveRoad)
        {
            GameObject parentRoad = new GameObject(StringManager.RoadParentName);
            Transform parentRoadTrans = parentRoad.transform;
            parentRoadTrans.parent = pathManagerAllTrans;
            parentRoadTrans.localPosition = currentPosBaseTrans.position;
            parentRoadTrans.localScale = Vector3.one;
            Vector3 tem = currentPosBaseTrans.rotation.eulerAngles;
            parentRoadTrans.rotation = Quaternion.Euler(new Vector3(roadRotateAngle.x, tem.y, 0));
            currentPathParentTrans = parentRoadTrans;
        }


        // On the group's last piece, buildings are spread from the start marker to this piece's
        // marker and parented to this piece, so destroying the piece removes them too. Tunnel
        // groups get none.
        if (numIndex == currentGroupRoadNum - 1)
        {
            buildingGroupEndTrans = currentPosBaseTrans;
            if (type != RoadType.Tunnel)
            {
                GenerateBuildingsAroundRoad(buildingGroupStartTrans, buildingGroupEndTrans, trans);
            }
        }


        #region 路段属性处理
        //路段属性处理
        RoadItem roadItem = obj.AddComponent<RoadItem>();
        if (roadItem != null)
        {
            if (type == RoadType.FlatRoad || type == RoadType.URoad)
            {
                // Diamonds are rolled only for flat and U pieces, and speed and pop pickups only
                // for flat pieces, each by its own independent roll.
                willGenerateDiamondType = GetDiamondtype();
                if (type == RoadType.FlatRoad)
                {
                    bool addSpeed = GetProbabilityBool(addSpeedProbability);
                    bool pop = GetProbabilityBool(popProbability);
                    roadItem.Init(type, currentAllGroupIndex, numIndex, currentGroupRoadNum, isContinueScoreLine, diamonPrefab, willGenerateDiamondType, addSpeed, pop);
                }
                else
                {
                    roadItem.Init(type, currentAllGroupIndex, numIndex, currentGroupRoadNum, isContinueScoreLine, diamonPrefab, willGenerateDiamondType, false, false);
                }
            }
            else
            {
                //水泡泡
                roadItem.Init(type, currentAllGroupIndex, numIndex, currentGroupRoadNum, isContinueScoreLine, diamonPrefab, DiamondShowType.None, false, false);
            }
        }
        #endregion
        // roadList grows in spawn order, so index 0 is the oldest piece still listed.
        roadList.Add(roadItem);
    }

    /// <summary>
    /// 随机偏移
    /// </summary>
    /// <param name="localVec"></param>
    /// <param name="roadType"></param>
    /// <returns></returns>
    Vector3 MakeRandomPosOffset(Vector3 localVec, RoadType roadType)
    {
        // Example for an ordinary piece with localVec (2, -10, 20) and default offsets: x becomes
        // a value of about -4 to 4, y about -16 to -11 and z about 21 to 26; the input x is
        // discarded.
        float x = GetRandomFloatValue(-leftRigth_Offset, leftRigth_Offset);
        float y, z;
        if (roadType == RoadType.WaterBall)
        {
            y = localVec.y - circleSpecialUpDown_offset_Min - GetRandomFloatValue(0, circleSpecialUpDown_offset_Dis);
            z = localVec.z + circleSpecialFrontBack_offset_Min + GetRandomFloatValue(0, circleSpecialFrontBack_offset_Dis);
        }
        else if (roadType == RoadType.Tunnel)
        {
            x = 0;
            y = localVec.y - tunnelSpecialUpDown_offset_Min - GetRandomFloatValue(0, tunnelSpecialUpDown_offset_Dis);
            z = localVec.z + tunnelSpecialFrontBack_offset_Min + GetRandomFloatValue(0, tunnelSpecialFrontBack_offset_Dis);
        }
        else
        {
            y = localVec.y - upDown_offset_Min - GetRandomFloatValue(0, upDown_offset_Dis);
            z = localVec.z + frontBack_offset_Min + GetRandomFloatValue(0, frontBack_offset_Dis);
        }
        return new Vector3(x, y, z);
    }
    /// <summary>
    /// 生成挝蝶路段，要旋转
    /// </summary>
    /// <param name="num"></param>
    void GenerateAGroupTanTanWaterBall(int num)
    {
        // Each water-ball piece passes num as the group size, so its last piece triggers the
        // building pass.
        for (int index = 0; index < num; index++)
        {
            GameObject prefab = circleSpecialRoad[GetRandomIntValue(0, circleSpecialRoad_length)];
            GameObject obj = Instantiate(prefab);
            SetCloneObjProperty(obj, RoadType.WaterBall, index, num);
        }
    }
    /// <summary>
    /// 生成隧道路段
    /// </summary>
    /// <param name="num"></param>
    void GenerateATunnelRoad(int num)
    {
        for (int index = 0; index < num; index++)
        {
            GameObject prefab = tunnelSpecialRoad[GetRandomIntValue(0, tunnelSpecialRoad_length)];
            GameObject obj = Instantiate(prefab);
            SetCloneObjProperty(obj, RoadType.Tunnel, index, num);
        }
    }

    #region 生成路边建筑
    /// <summary>
    /// 两个建筑物列表里的长度
    /// </summary>
    int builingPrefabList_length;
    int cloundBalloonList_length;
    /// <summary>
    /// 两个建筑物列表
    /// </summary>
    public List<GameObject> builingPrefabList;
    public List<GameObject> cloundBalloonList;

    /// <summary>
    /// 生成一组道路周围的建筑
    /// </summary>
    void GenerateBuildingsAroundRoad(Transform startTrans, Transform endTrans, Transform parentTrans)
    {
        // A new empty object anchors the buildings: on the parent's x, at the start marker's
        // height and depth, and turned like the start marker, so the row offsets run along that
        // marker's forward axis.
        GameObject tempObj = new GameObject();
        Transform tempTrans = tempObj.transform;
        tempTrans.position = new Vector3(currentPathParentTrans.position.x, startTrans.position.y, startTrans.position.z);
        tempTrans.rotation = startTrans.rotation;
        // Example: start z 0, end z 30, a drop of 15 and width 3 give temLength 10 and heightStep
        // 1.5. Rows run from i = -2 to 8, eleven per side, each 3 units further and 1.5 lower,
        // starting two rows behind the start marker.
        float distanceZ = endTrans.position.z - startTrans.position.z;
        float distanceY = startTrans.position.y - endTrans.position.y;
        //此组梯形的个数
        int temLength = (int)(distanceZ / buildingWidth);
        //每一个小梯形的高度
        float heightStep = distanceY / temLength;

        for (int i = -2; i <= temLength - 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                int rand;
                GameObject tempObj2;
                // Rows where i is a multiple of cloundInterval take a cloud-balloon prefab instead
                // of a building; with 5, in the example above, that is i = 0 and 5 on both sides.
                if (i % cloundInterval == 0)
                {
                    rand = GetRandomIntValue(0, cloundBalloonList_length);
                    tempObj2 = Instantiate(cloundBalloonList[rand]);
                }
                else
                {
                    rand = GetRandomIntValue(0, builingPrefabList_length);
                    tempObj2 = Instantiate(builingPrefabList[rand]);

                }

                Transform tempTrans2 = tempObj2.transform;
                tempTrans2.parent = tempTrans;
                float randomLeftRight = GetRandomFloatValue(buildingLROffsetMin, buildingLROffsetMax);
                float randomUpDown = GetRandomFloatValue(buildingUDOffsetMin, buildingUDOffsetMax);
                // j 0 puts the copy on the left at negative x and j 1 on the right, each at a
                // random multiple of buildingLeftRightDis.
                if (j == 0)
                {
                    tempTrans2.localPosition = new Vector3(-buildingLeftRightDis * randomLeftRight, -i * heightStep - randomUpDown, i * buildingWidth);
                }
                else
                {
                    tempTrans2.localPosition = new Vector3(buildingLeftRightDis * randomLeftRight, -i * heightStep - randomUpDown, i * buildingWidth);
                }
                tempTrans2.localRotation = Quaternion.identity;
            }
        }
        // Reparenting after the loop keeps the world positions already set and ties the buildings'
        // lifetime to the last road piece.
        tempTrans.parent = parentTrans;
    }
    #endregion

    #endregion

    #region 其它工具函数

    /// <summary>
    /// 得到游戏范围闭集内的随机数([min, max) 左闭右开区间)
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public int GetRandomIntValue(int min, int max)
    {
        // Unity's integer Range excludes max, which is why list counts can be passed directly as
        // the upper bound.
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// 得到游戏范围半开半闭显示随机数([min, max)左闭右开区间)
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public float GetRandomFloatValue(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }
    /// <summary>
    /// 销毁roadlist中list.count - destroyNum个路段，将会保存链表最后destroyNum个路段以供使用
    /// </summary>
    /// <param name="destroyNum"></param>
    public void DestroySomeOfRoadList(int destroyNum)
    {
        // When more pieces are requested than exist, nothing is removed. Otherwise the destroyNum
        // oldest pieces are taken from the front and their GameObjects destroyed, together with
        // child buildings and diamonds.
        if (destroyNum > roadList.Count)
        {
            return;
        }
        for (int index = 0; index < destroyNum; index++)
        {
            RoadItem tem = roadList[0];
            roadList.Remove(tem);
            Destroy(tem.gameObject);
        }
    }
    #endregion

    /// <summary>
    /// 展开图用
    /// 因为解决路段起始瞬时起跳后，记分线过长的问题，故等待两秒
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitGeneratePath()
    {
        yield return new WaitForSeconds(2);
        GenerateGroupPath(Speeddamp);
    }

    /// <summary>
    /// 出现或者隐藏计分线
    /// </summary>
    public void HideOrShowScoreLine(bool value)
    {
        // Showing first asks GameController to change the score-line alpha; then every listed
        // piece is told, and RoadItem acts only on flat pieces.
        if (value)
        {
            GameController.Instance.ChangeScoreLineAlpha();
        }
        for (int index = 0; index < roadList.Count; index++)
        {
            roadList[index].HideOrShowScoreLine(value);
        }
    }

    #region 生成钻石工具函数

    /// <summary>
    /// 得到钻石类型生成种类
    /// </summary>
    /// <returns></returns>
    public DiamondShowType GetDiamondtype()
    {
        // With the default values, half the rolls give None. Otherwise the second roll gives
        // Single below 45, MultiBigInterval from 45 to 79 and MultiSmallInterval from 80, i.e.
        // 22.5%, 17.5% and 10% overall.
        int rand = GetRandomIntValue(0, 100);
        if (rand < diamondInScoreLineProbability)
        {
            int rand2 = GetRandomIntValue(0, 100);
            if (rand2 < singleDiamondProbality)
            {
                return DiamondShowType.Single;
            }
            else
            {
                if (rand2 < manyBigIntervalProbility)
                {
                    return DiamondShowType.MultiBigInterval;
                }
                else
                {
                    return DiamondShowType.MultiSmallInterval;
                }
            }
        }
        else
        {
            return DiamondShowType.None;
        }
    }

    /// <summary>
    /// 根据概率确定是不是要生成脚本中所属功能
    /// </summary>
    /// <param name="pro"></param>
    /// <returns></returns>
    public bool GetProbabilityBool(int pro)
    {
        // True when a roll of 0 to 99 falls below pro: 50 gives true half the time, 0 or less
        // never and 100 or more always.
        int value = GetRandomIntValue(0, 100);
        if (value < pro)
        {
            return true;
        }
        return false;
    }

    #endregion
}
