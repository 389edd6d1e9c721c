/*
 * Singleton relay for three EventHandler events: game start, skin selection and sign selection.
 * Each Trigger method checks its event for null and then invokes it with the given sender and
 * MyEventArgs, so raising an event with no subscribers does nothing. Subscribers reach it through
 * Instance, which is set only once Awake has run.
 */
using System;
using UnityEngine;

public class EventSender : MonoBehaviour
{
    private static EventSender instance;
    //开始事件委托
    public event EventHandler StartGameEvent;

    #region 单例静态方法
    public static EventSender Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    void Awake()
    {
        instance = this;
    }
    void Start()
    {

    }
    #region 开始事件
    public void TriggerStartGameEvent(GameObject go, MyEventArgs e)
    {
        if (StartGameEvent != null)
        {
            StartGameEvent(go, e);
        }
    }

    #endregion
    #region 皮肤点击事件
    //皮肤点击事件委托
    public event EventHandler SkinSelectEvent;
    /// <summary>
    /// The SkinItem passed in becomes the event sender.
    /// </summary>
    public void TriggerSkinSelectEvent(SkinItem go, MyEventArgs e)
    {
        if (SkinSelectEvent != null)
        {
            SkinSelectEvent(go, e);
        }
    }
    #endregion

    #region 任务选择事件
    //任务选择事件委托
    public event EventHandler SignSelectEvent;
    public void TriggerSignSelectEvent(SignItem go, MyEventArgs e)
    {
        if (SignSelectEvent != null)
        {
            SignSelectEvent(go, e);
        }
    }
    #endregion









}
