/*
 * Record for one skin parsed from the SkinData XML: ID, prefab name, display name, portrait name,
 * lock type and the diamond cost to unlock it. The manager fills every property, and no LockType
 * values are defined here.
 */
using UnityEngine;
public class SkinData
{
    #region 声明

    int id;
    string prefabName;
    string skinName;
    string uiPortraitName;
    int lockType;
    /// <summary>
    /// Parsed with int.Parse and never range-checked, so any integer in the data, including a
    /// negative one, passes through.
    /// </summary>
    int unlockDiamondNum;
    #endregion
    #region 构造函数


    #endregion

    #region get set 方法
    public int ID
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    public string PrefabName
    {
        get
        {
            return prefabName;
        }
        set
        {
            prefabName = value;
        }
    }


    public string SkinName
    {
        get
        {
            return skinName;
        }
        set
        {
            skinName = value;
        }
    }

    public string UIPortraitName
    {
        get
        {
            return uiPortraitName;
        }
        set
        {
            uiPortraitName = value;
        }
    }
    public int LockType
    {
        get
        {
            return lockType;
        }
        set
        {
            lockType = value;
        }
    }

    public int UnlockDiamondNum
    {
        get
        {
            return unlockDiamondNum;
        }
        set
        {
            unlockDiamondNum = value;
        }
    }
    #endregion
}
