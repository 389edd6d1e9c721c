/*
 * Keeps SkinData objects by ID, loaded from the "SkinData" XML asset. Unlike the mission manager,
 * the constructor loads the document at once, so ResourcesManager.Instance must be ready when
 * DataManager's static fields are first initialised. GetSkinData serves entries from the
 * dictionary. On a miss it parses the document again and retries, returning null if the ID is
 * absent. Entries are added only for new IDs, so a reparse never replaces existing data.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SkinDataManager
{
    #region 声明
    //存储皮肤数据字典
    public Dictionary<int, SkinData> m_SkinDataDic = new Dictionary<int, SkinData>();
    #endregion

    #region 构造函数
    public SkinDataManager()
    {
        LoadLevelData("SkinData", "SkinDatas", "SkinData", m_SkinDataDic);
    }
    #endregion
    public SkinData GetData(int stage, int id)//冲关获取数据,难度1对应Dic1，以此类推
    {
        switch (stage)
        {
            case 1:
                return GetSkinData(id);
            default:
                break;
        }
        return null;

    }

    public SkinData GetSkinData(int id)
    {
        SkinData temp;
        m_SkinDataDic.TryGetValue(id, out temp);
        if (temp == null)
        {
            // Every lookup of an absent ID pays for a full XML parse.
            LoadLevelData("SkinData", "SkinDatas", "SkinData", m_SkinDataDic);
            return m_SkinDataDic.ContainsKey(id) ? m_SkinDataDic[id] : null;
        }
        else
        {
            return temp;
        }

    }
    public void LoadLevelData(string documentName, string rootNodeName, string elementName, Dictionary<int, SkinData> dic)
    {
        string temp = ResourcesManager.Instance.GetDataAsset(documentName).text;

        XmlDocument xDocument = new XmlDocument();
        xDocument.XmlResolver = null;
        xDocument.LoadXml(temp);

        XmlNode root = xDocument.SelectSingleNode(rootNodeName);
        XmlNodeList nodeList = root.ChildNodes;

        if (nodeList != null && nodeList.Count > 0)
        {
            foreach (XmlNode node in nodeList)
            {
                XmlElement element = node as XmlElement;
                // Comments, text nodes and elements with other names are skipped, because the
                // as-cast gives null for anything that is not an element.
                if (element != null && element.Name.Equals(elementName))
                {
                    SkinData skinData = new SkinData();
                    skinData.ID = int.Parse(element.GetAttribute("ID"));
                    skinData.PrefabName = element.GetAttribute("PrefabName");
                    skinData.UIPortraitName = element.GetAttribute("UIPortraitName");
                    // UnlockDiamondNum and LockType also go through int.Parse. A skin element
                    // missing either attribute throws and stops the load, and entries added before
                    // it stay in the dictionary.
                    skinData.UnlockDiamondNum = int.Parse(element.GetAttribute("UnlockDiamondNum"));
                    skinData.SkinName = element.GetAttribute("SkinName");
                    skinData.LockType = int.Parse(element.GetAttribute("LockType"));               
                    //如果没有这个皮肤就添加皮肤数据
                    if (!dic.ContainsKey(skinData.ID))
                    {
                        dic.Add(skinData.ID, skinData);
                    }
                }
            }
        }
    }
}
