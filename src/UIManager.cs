using UnityEngine;

/// <summary>
/// Sits on the UI root, which holds every panel as a child and is kept across scene loads.
/// </summary>
public class UIManager : MonoBehaviour
{
    #region 单例静态方法
    private static UIManager instance;
    public static UIManager Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    #region -- Mono 方法 --
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    #endregion

    #region -- 面板显示隐藏 --
    /// <summary>
    /// Shows or hides the panel of that name among the UI root's children. depth is NGUI's panel
    /// depth and is not used here.
    /// </summary>
    public void ShowHidePanel(string panelName, bool isShow = true, int depth = (int)DepthCode.Normal)
    {
        Transform panelTrans = transform.FindChildByName(panelName);
        if (panelTrans == null)
        {
            Debug.Log("找不到面板:" + panelName);
            return;
        }
        panelTrans.gameObject.SetActive(isShow);
    }
    #endregion
}
