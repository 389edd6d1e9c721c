/*
 * Hands out one lazily made shared instance whose GetDataAsset loads a text asset by its Resources
 * path.
 */
using UnityEngine;

/// <summary>
/// Reads the game's data files from Resources.
/// </summary>
public class ResourcesManager
{
    #region 单例静态方法
    private static ResourcesManager instance;
    public static ResourcesManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResourcesManager();
            }
            return instance;
        }
    }
    #endregion

    #region -- 读取资源 --
    public TextAsset GetDataAsset(string name)
    {
        // Resources.Load gives null when no asset of that path and type exists.
        return Resources.Load<TextAsset>(name);
    }
    #endregion
}
