/*
 * Plain record for one mission parsed from XML: an ID plus two integer lists, success counts and
 * coin counts.
 */
using UnityEngine;
using System.Collections.Generic;
public class MissionData
{
    #region 声明

    int id;
    /// <summary>
    /// These lists are null until assigned. The parser fills both, possibly with empty lists.
    /// </summary>
    List<int> successNumArray;
    List<int> coinNumArray;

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
    public List<int> SuccessNumArray
    {
        get
        {
            return successNumArray;
        }
        set
        {
            successNumArray = value;
        }
    }
    public List<int> CoinNumArray
    {
        get
        {
            return coinNumArray;
        }
        set
        {
            coinNumArray = value;
        }
    }

    #endregion
}
