using UnityEngine;

/// <summary>
/// Holds a reference to an alpha tween.
/// </summary>
public class EffectPanel : MonoBehaviour
{
    public TweenAlpha effectTweenAlpha;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
