using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes; made on first use on its own object and kept across scene loads.
/// </summary>
public class LoadSceneManager : MonoBehaviour
{
    #region 单例静态方法
    private static LoadSceneManager instance;
    public static LoadSceneManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("LoadSceneManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<LoadSceneManager>();
            }
            return instance;
        }
    }
    #endregion

    #region -- Mono 方法 --
    void Awake()
    {
        instance = this;
    }
    #endregion

    #region -- 加载场景 --
    public void LoadSceneDirect(int index)
    {
        SceneManager.LoadScene(index);
    }

    /// <summary>
    /// Loads the scene and, once it is loaded, shows panelName (nothing when it is empty).
    /// </summary>
    public void LoadEasyScene(int index, string panelName)
    {
        StartCoroutine(WaitLoadScene(index, panelName));
    }

    IEnumerator WaitLoadScene(int index, string panelName)
    {
        SceneManager.LoadScene(index);
        //场景在本帧结束时加载
        yield return null;
        if (!string.IsNullOrEmpty(panelName))
        {
            UIManager.Instance.ShowHidePanel(panelName);
        }
    }
    #endregion
}
