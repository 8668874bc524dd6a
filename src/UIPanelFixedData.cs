/*
 * Panel with no display data: Show runs PreShowInit then the intro, and timed steps wait
 * fixedDisplayDuration, which the Inspector limits to 0.1 to 5.
 */
using System;
using ProjectStar;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

public class UIPanelFixedData : UIPanelBase
{
    [Range(0.1f, 5f)]
    public float fixedDisplayDuration;

    public void Show(Action completionCallback = null)
    {
        PreShowInit(completionCallback, out var canShow);

        if (!canShow)
            return;

        ShowIntro();
    }

    protected override float GetStepDuration()
    {
        return fixedDisplayDuration;
    }
}
