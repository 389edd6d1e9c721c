// Stand-in for NGUI's widgets, event listener, grid and tweens (global namespace, as NGUI has them):
// labels and sprites hold their text and sprite names, the grid lays its children out in a column,
// and the tweens play from their start to their end over their duration.
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.All)]
public sealed class DoNotObfuscateNGUI : Attribute
{
}

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = string.Empty;
}

public class UITexture : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VectorDelegate onDrag;
    public VoidDelegate onDragEnd;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;
    public bool repositionNow;

    /// <summary>
    /// Lays out a single column only; NGUI's UIGrid also arranges horizontally and can sort its
    /// children.
    /// </summary>
    void Update()
    {
        if (!repositionNow)
        {
            return;
        }
        repositionNow = false;
        int row = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(0, -cellHeight * row++, 0);
            }
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;

    protected abstract void Sample(float t);

    public void PlayForward()
    {
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = 0f;
        Sample(0f);
    }

    /// <summary>
    /// Plays once and linearly; NGUI's UITweener also offers a delay, loop and ping-pong styles,
    /// and an animation curve.
    /// </summary>
    void Update()
    {
        factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
        Sample(factor);
        if (factor >= 1f)
        {
            enabled = false;
        }
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float t)
    {
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float t)
    {
        transform.localPosition = Vector3.Lerp(from, to, t);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    public float value = 1f;

    protected override void Sample(float t)
    {
        // Only stores the value; NGUI's TweenAlpha applies it to the widget's alpha.
        value = Mathf.Lerp(from, to, t);
    }
}
