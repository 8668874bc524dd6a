/*
 * Scrolls the credits once the screen finishes showing. A linear tween moves the content group
 * from its starting anchored position to a Y equal to its own height. It then snaps back and
 * restarts, looping until a hide kills the tween and restores the start position.
 */
using UnityEngine;
using Sigtrap.Relays;
using ProjectStar;
using System;
using Entitas.Unity;
using Entitas;
using DG.Tweening;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using Gardaro;

public class UICreditsScreen : UIScreen
{
    [SerializeField]
    [Header(" [ Credits scrolling details ] ")]
    private RectTransform contentGroup;
    [SerializeField]
    private float scrollDuration = 10.0f;
    private Vector2 startPosition;
    private Vector2 endPosition;
    [Header("[ Platform specific details ]")]
    public Image madeInUnityImg;

    protected override void Awake()
    {
        base.Awake();
        InitializeScreen();
        keepTrackCurrentScreen = false;

        onPanelShowCompleted.AddListener(() =>
        {
            StartScrollingContent();
        });

        madeInUnityImg?.gameObject.SetActive(false);

        startPosition = contentGroup.anchoredPosition;
        endPosition = CalculateEndPosition();
    }

    protected override void HideComplete(Action hideAnimCompleted)
        {
            if(isShowing) 
            {
                contentGroup.DOKill();
                ResetContentTransform();
            }
            base.HideComplete(hideAnimCompleted);
        }
    private void StartScrollingContent()
    {
        // SetUpdate(true) runs the tween on unscaled time, so the credits keep scrolling while
        // Time.timeScale is zero.
        Tween tween = contentGroup.DOAnchorPos(endPosition, scrollDuration).SetUpdate(true).SetEase(Ease.Linear);

        tween.OnComplete(() =>
        {
            ResetContentTransform();
            tween.Restart();
        });
    }

    private Vector3 CalculateEndPosition()
    {
        Vector3 endPosition = startPosition;
        // Y is set to the content height, not offset by it. For example, content 2000 tall that
        // starts at (0, -50) ends at (0, 2000) and travels 2050 units.
        endPosition.y = contentGroup.sizeDelta.y;
        return endPosition;
    }

    private void ResetContentTransform()
    {
        contentGroup.anchoredPosition = startPosition;
    }
}
