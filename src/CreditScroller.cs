using System;
using UnityEngine;

/// <summary>
/// Scrolls the credits: after initialDelay seconds it moves up by speed units a second until it has
/// gone scrollDistance, then raises onScrollEnd once.
/// </summary>
public class CreditScroller : MonoBehaviour
{
    public float initialDelay;
    public float speed = 60f;
    public float scrollDistance = 1200f;

    public event Action onScrollEnd;

    private float _time;
    private float _scrolled;
    private bool _ended;

    void Update()
    {
        _time += Time.deltaTime;
        // initialDelay is read each frame, so a value set after Start still counts.
        if (_ended || _time < initialDelay)
        {
            return;
        }
        float step = Mathf.Min(speed * Time.deltaTime, scrollDistance - _scrolled);
        transform.localPosition += Vector3.up * step;
        _scrolled += step;
        if (_scrolled >= scrollDistance)
        {
            _ended = true;
            if (onScrollEnd != null)
            {
                onScrollEnd();
            }
        }
    }
}
