/*
 * Reports whether the object lies within a vertical band around the main camera's view.
 * VisibilityChanged fires on the first check and afterwards only when the state flips.
 */
using Welrinor;
using System;
using UnityEngine;


public class MyCamVisibility : MonoBehaviour
{
    public bool isVisbile;
    private bool first = true;

    public Action VisibilityChanged = () => { };

    private void Start()
    {
        first = true;
        WelrinorTween.Instance.DelayFrame(Check);
    }

    public void Check()
    {
        float yPos = Camera.main.WorldToViewportPoint(transform.position).y;

        // The band reaches one viewport height beyond each edge, so viewport y −0.5 counts as
        // visible and 2.5 doesn't.
        const float min = -1f;
        const float max = 2f;
        ShowMe((min < yPos && yPos < max));
    }

    private void ShowMe(bool show)
    {
        if (first || isVisbile != show)
        {
            first = false;
            isVisbile = show;
            VisibilityChanged();
        }
    }
}
