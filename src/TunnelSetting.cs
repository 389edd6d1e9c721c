/*
 * Dresses one tunnel segment at start. It puts a random texture on the tunnel mesh, keeps two
 * randomly picked floor objects from flatPreList at the two floor anchors, and destroys the rest.
 * SetDiamond lays diamonds between tunnelStartPoint and tunnelEndPoint in one of five patterns.
 * Each pattern spaces diamonds evenly in z, starts each one rediusTunnel below the tunnel axis and
 * swings it around that axis by an angle that depends on its index, which forms a curve across the
 * tunnel wall. Every diamond is parented to tunnelEndPoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class TunnelSetting : MonoBehaviour
{
    public List<Texture> colorTunnel = new List<Texture>();//解锁颜色通道
    public List<GameObject> flatPreList = null;//解锁离码通道
    List<GameObject> tunnelDoorList = null;//解锁离码通道+门的
    public GameObject diamonPrefab = null;//树状菱形颜色通道+门的

    public Transform flatTrans = null;//铺地位置
    public Transform flatTransFirst = null;//第一个铺地位置摆放处
    public Transform tunneltrans = null;//铺地

    public Transform tunnelStartPoint = null;// 生成点
    public Transform tunnelEndPoint = null;// 生成点

    public float tunnelDisFlatSensitity = 0.8f;//管道偏差与铺砖偏差相对值
    //======================================长离码铺地需要的参数
    public float rediusTunnel = 3f;
    public float zDisInterval = 4f;
    public float speedMin = 20f;
    public float rotateAroundZAngle = 60f;//长离码铺砖转动角
    //===========================================回字形铺砖
    public int everyAroundObsNum = 3;//普通障碍物个数
    public int superAwardProbability = 15; //超级奖励的概率
    public int everyAroundObstacleProbability = 55; //每一旋转管道带障碍的概率
    public int emptyOccurDiamondProbility = 50;
    /// <summary>
    /// Number of index slots; only indices 3 to diaAllNum - 2 get a diamond, so 50 gives 46
    /// diamonds.
    /// </summary>
    public int diaAllNum = 50;


    void Start()
    {
        ChangeShaderColor();
        ChangeTunnel_Flat();
    }
    void Update()
    {

    }
    //更改管道颜色
    public void ChangeShaderColor()
    {
        // Reading material gives this renderer its own material instance, so the texture change
        // stays on this tunnel.
        MeshRenderer tunnelRenderer = tunneltrans.GetComponent<MeshRenderer>();
        if (tunnelRenderer != null && colorTunnel.Count > 0)
        {
            int ran = GetRandomIntIndexValue(0, colorTunnel.Count);
            tunnelRenderer.material.mainTexture = colorTunnel[ran];


        }
    }
    //铺地
    public void ChangeTunnel_Flat()
    {
        // Needs at least two objects; with one or none, nothing is kept, moved or destroyed.
        if (flatPreList.Count > 1)
        {

            // ran skips index 0 while ranFir may be any index, and the loop below redraws ranFir
            // until the two differ. Example with 4 objects: ran is in 1..3 and ranFir in 0..3.
            int ran = GetRandomIntIndexValue(1, flatPreList.Count);//除去第一个
            int ranFir = GetRandomIntIndexValue(0, flatPreList.Count);


            while (ranFir == ran)
            {
                ranFir = GetRandomIntIndexValue(0, flatPreList.Count);
            }
            for (int i = 0; i < flatPreList.Count; i++)
            {


                // Reaching ranFir moves the ran piece to flatTrans, and reaching ran moves the
                // ranFir piece to flatTransFirst, so both are placed once the loop has passed both
                // indices.
                if (i == ran || i == ranFir)//第一个管道要盖住离码
                {

                    flatPreList[i].SetActive(true);

                    if (i == ranFir)
                    {
                        flatPreList[ran].transform.position = flatTrans.position;

                    }
                    else
                    {
                        flatPreList[ranFir].transform.position = flatTransFirst.position;
                    }
                    continue;
                }
                // Every other listed object is destroyed at the end of the frame.
                Destroy(flatPreList[i].gameObject);

            }

        }
    }
    //铺地有门的
    public void ChangeTunnel_Door()
    {
    }
    //解锁钻石通道
    public void SetDiamond()
    {
        //菱形状形状
        switch (Random.Range(0, 5))
        {
            // Each of the five shapes has a 1/5 chance, since int Random.Range(0, 5) yields 0 to
            // 4.
            case 0:
                DiamondShape1();
                break;
            case 1:
                DiamondShape2();
                break;
            case 2:
                DiamondShape3();
                break;
            case 3:
                DiamondShape4();
                break;
            case 4:
                DiamondShape5();
                break;
        }
    }

    void DiamondShape1()
    {
        int diaNum = diaAllNum;
        // With diaAllNum 50 this is 10π/50 ≈ 0.63 radians per index, so the cosine repeats every
        // 10 diamonds.
        float eachNum = Mathf.PI * 10f / diaNum; ////这个是菱形个数 求出每个生成方向
        // With the default 60, the swing reaches ±84 degrees.
        float angle = rotateAroundZAngle * 1.4f;//菱形左右转动角度
        // Index 0 sits at the start point and index diaNum - 1 at the end point; with 50 slots
        // each step is one 49th of the z length.
        float dis = (tunnelEndPoint.position.z - tunnelStartPoint.position.z) / (diaNum - 1);



        for (int i = 3; i <= diaNum - 2; i++)
        {
            Vector3 axisPos = new Vector3(tunnelStartPoint.position.x, tunnelStartPoint.position.y, tunnelStartPoint.position.z + i * dis);
            Vector3 pos = new Vector3(axisPos.x, axisPos.y - rediusTunnel, axisPos.z);
            GameObject go = Instantiate(diamonPrefab);
            if (go != null)
            {
                go.transform.position = pos;
                // Swings the diamond along the wall about the z axis through axisPos, by an angle
                // in degrees, and turns its orientation with it.
                go.transform.RotateAround(axisPos, Vector3.forward, angle * Mathf.Cos(eachNum * i));
                go.transform.parent = tunnelEndPoint;
            }

        }
    }

    void DiamondShape2()
    {
        int diaNum = diaAllNum;
        float eachNum = Mathf.PI * 10f / diaNum; ////这个是菱形个数 求出每个生成方向
        float angle = rotateAroundZAngle * 1.4f;//菱形左右转动角度
        float dis = (tunnelEndPoint.position.z - tunnelStartPoint.position.z) / (diaNum - 1);



        for (int i = 3; i <= diaNum - 2; i++)
        {
            // Fixed index ranges cut three gaps of 4, 5 and 4 diamonds into the wave, whatever
            // diaAllNum is.
            if ((i >= 8 && i <= 11) || (i >= 25 && i <= 29) || (i >= 40 && i <= 43))
            {
                continue;
            }

            Vector3 axisPos = new Vector3(tunnelStartPoint.position.x, tunnelStartPoint.position.y, tunnelStartPoint.position.z + i * dis);
            Vector3 pos = new Vector3(axisPos.x, axisPos.y - rediusTunnel, axisPos.z);
            GameObject go = Instantiate(diamonPrefab);
            if (go != null)
            {
                go.transform.position = pos;
                go.transform.RotateAround(axisPos, Vector3.forward, angle * Mathf.Cos(eachNum * i));
                go.transform.parent = tunnelEndPoint;
            }

        }
    }

    void DiamondShape3()
    {
        int diaNum = diaAllNum;
        // 4π/50 gives a period of 25 diamonds: two slower waves over the same length.
        float eachNum = Mathf.PI * 4f / diaNum; ////这个是菱形个数 求出每个生成方向
        float angle = rotateAroundZAngle * 1.4f;//菱形左右转动角度
        float dis = (tunnelEndPoint.position.z - tunnelStartPoint.position.z) / (diaNum - 1);


        for (int i = 3; i <= diaNum - 2; i++)
        {
            Vector3 axisPos = new Vector3(tunnelStartPoint.position.x, tunnelStartPoint.position.y, tunnelStartPoint.position.z + i * dis);
            Vector3 pos = new Vector3(axisPos.x, axisPos.y - rediusTunnel, axisPos.z);
            GameObject go = Instantiate(diamonPrefab);
            if (go != null)
            {
                go.transform.position = pos;
                go.transform.RotateAround(axisPos, Vector3.forward, angle * Mathf.Cos(eachNum * i));
                go.transform.parent = tunnelEndPoint;
            }

        }
    }

    void DiamondShape4()
    {
        int diaNum = diaAllNum;
        float angle = rotateAroundZAngle * 1.5f;//菱形左右转动角度
        float angleUnitSpeed = 5;//管道每旋转180度    转动的角度
        // Defaults give angle 90 and a step of 90 / (50 / 20) = 36 degrees per diamond.
        float unitValue = angle / (50f / (angleUnitSpeed * 4f));
        float angleTem = 0f; //当前转动的角度


        //波浪形  二维 


        float dis = (tunnelEndPoint.position.z - tunnelStartPoint.position.z) / (diaNum - 1);
        int direction = 1;

        for (int i = 3; i <= diaNum - 2; i++)
        {

            // Triangle wave clamped at ±angle: 36, 72, then 108 clipped to 90 and reversed, then
            // 54, 18 and -18.
            angleTem += unitValue * direction;
            if (angleTem >= angle)
            {
                angleTem = angle;
                direction *= -1;
            }

            if (angleTem <= -angle)
            {
                direction *= -1;
                angleTem = -angle;
            }

            Debug.Log("angleTem:"+angleTem);
            Vector3 axisPos = new Vector3(tunnelStartPoint.position.x, tunnelStartPoint.position.y, tunnelStartPoint.position.z + i * dis);
            Vector3 pos = new Vector3(axisPos.x, axisPos.y - rediusTunnel, axisPos.z);
            GameObject go = Instantiate(diamonPrefab);
            if (go != null)
            {
                go.transform.position = pos;
                go.transform.RotateAround(axisPos, Vector3.forward, angleTem);
                go.transform.parent = tunnelEndPoint;
            }

        }

    }

    void DiamondShape5()
    {
        int diaNum = diaAllNum;
        float eachNum = Mathf.PI * 10f / diaNum; ////这个是菱形个数 求出每个生成方向
        // The swing amplitude starts at 0.4 × rotateAroundZAngle, which is 24 degrees by default.
        float angle = rotateAroundZAngle * 0.4f;//菱形左右转动角度
        float dis = (tunnelEndPoint.position.z - tunnelStartPoint.position.z) / (diaNum - 1);

        bool isLarge = true;

        for (int i = 3; i <= diaNum - 2; i++)
        {

            if (isLarge)
            {
                // Grows 10% per diamond until clipped at 1.5 × rotateAroundZAngle (90 by default),
                // which takes 14 steps from 24. It then shrinks by the same factor back to 24.
                // This envelope scales the 10-diamond cosine wave.
                angle *= 1.1f;
                if (angle >= rotateAroundZAngle * 1.5f)
                {
                    angle = rotateAroundZAngle * 1.5f;
                    isLarge = false;
                }
            }

            else
            {
                angle /= 1.1f;
                if (angle <= rotateAroundZAngle * 0.4f)
                {
                    angle = rotateAroundZAngle * 0.4f;
                    isLarge = true;
                }
            }
            Vector3 axisPos = new Vector3(tunnelStartPoint.position.x, tunnelStartPoint.position.y, tunnelStartPoint.position.z + i * dis);
            Vector3 pos = new Vector3(axisPos.x, axisPos.y - rediusTunnel, axisPos.z);
            GameObject go = Instantiate(diamonPrefab);
            if (go != null)
            {
                go.transform.position = pos;
                go.transform.RotateAround(axisPos, Vector3.forward, angle * Mathf.Cos(eachNum * i));
                go.transform.parent = tunnelEndPoint;
            }

        }
    }

    int GetRandomIntIndexValue(int min, int max)
    {
        // The int overload includes min and excludes max.
        return UnityEngine.Random.Range(min, max);
    }

}
