/*
 * Static holder for the mission and skin data managers. The skin manager loads its XML as soon as
 * it is created.
 */
using UnityEngine;
public class DataManager
{
    #region 声明

    #endregion

    #region 构造函数
    public DataManager()
    {

    }
    #endregion
    public static MissionDataManager m_MissionDataManager = new MissionDataManager();
    public static SkinDataManager m_SkinDataManager = new SkinDataManager();
}
