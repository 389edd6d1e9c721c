/*
 * Caches MissionData objects by ID and loads them lazily from an XML data asset. GetMissionData
 * looks in the dictionary first. On a miss it parses the whole document again and retries, and it
 * returns null if the ID is still absent. LoadLevelData reads each root child element with a
 * matching name, turns its ID, CoinNum and SuccessNum attributes into a MissionData, and adds it
 * only when the ID is new, so reloading neither throws nor overwrites.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class MissionDataManager
{
    #region 声明
    //存储任务数据字典
    public Dictionary<int, MissionData> m_MissionDataDic = new Dictionary<int, MissionData>();
    #endregion

    #region 构造函数
    public MissionDataManager()
    {

    }
    #endregion
    /// <summary>
    /// Only stage 1 has data. Any other stage returns null without a lookup.
    /// </summary>
    public MissionData GetData(int stage, int id)//冲关获取数据,难度1对应Dic1，以此类推
    {
        switch (stage)
        {
            case 1:
                return GetMissionData(id);
            default:
                break;
        }
        return null;

    }

    public MissionData GetMissionData(int id)
    {
        MissionData temp;
        m_MissionDataDic.TryGetValue(id, out temp);
        if (temp == null)
        {
            LoadLevelData("MissionData", "MissionDatas", "MissionData", m_MissionDataDic);
            return m_MissionDataDic.ContainsKey(id) ? m_MissionDataDic[id] : null;
        }
        else
        {
            return temp;
        }

    }
    public void LoadLevelData(string documentName, string rootNodeName, string elementName, Dictionary<int, MissionData> dic)
    {
        string temp = ResourcesManager.Instance.GetDataAsset(documentName).text;

        XmlDocument xDocument = new XmlDocument();
        // A null resolver stops the parser from resolving external resources named in the
        // document.
        xDocument.XmlResolver = null;
        xDocument.LoadXml(temp);

        XmlNode root = xDocument.SelectSingleNode(rootNodeName);
        XmlNodeList nodeList = root.ChildNodes;

        if (nodeList != null && nodeList.Count > 0)
        {
            foreach (XmlNode node in nodeList)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name.Equals(elementName))
                {
                    MissionData missionItem = new MissionData();
                    // int.Parse throws on a missing or non-numeric ID, which ends the load.
                    // Elements added before that point stay in the dictionary.
                    missionItem.ID = int.Parse(element.GetAttribute("ID"));
                    missionItem.CoinNumArray = UnityHelper.MakeList(element.GetAttribute("CoinNum"));                  
                    missionItem.SuccessNumArray = UnityHelper.MakeList(element.GetAttribute("SuccessNum"));

                    //如果没有这个任务就添加任务数据
                    if (!dic.ContainsKey(missionItem.ID))
                    {
                        dic.Add(missionItem.ID, missionItem);
                    }
                }
            }
        }
    }
}
