/*
 * Component that holds a TweenPosition reference and exposes a public OnClick handler for UI
 * clicks.
 */
using DG.Tweening;
using UnityEngine;

public class BalloonItem : MonoBehaviour
{
    private TweenPosition tweenPosition;

    // Use this for initialization
    void Start()
    {

    }

    private void Update()
    {
    }


    public void OnClick()
    {
    }
}
