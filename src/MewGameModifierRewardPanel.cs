/*
 * Shows the equipment rewards for the current MewGameFlags value and, when there are several,
 * scrolls through them in an endless back-and-forth loop. Awake subscribes to flag updates. Start
 * subscribes to the modifier panel's show and hide-completed events and captures the list's start
 * position and the first entry's size, from which all scroll targets are derived. Each flag update
 * fills the entry pool, resets scrolling and may start a coroutine that builds the DOTween
 * sequence. Hiding or resetting stops that coroutine, kills the sequence and puts the list back at
 * its start.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MewGameModifierRewardPanel : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    [Header("[ Rewards Description Details ]")]
    public List<UIMewGameModifiersReward> rewardDescriptions;

    [Header("[ Scrolling Details ]")]
    [SerializeField] private RectTransform descriptionDisplayTransform;
    [SerializeField] private VerticalLayoutGroup layoutGroup;
    [SerializeField] private float scrollDurationBetweenDescriptions;
    [SerializeField] private Ease scrollEaseType;

    [SerializeField] private bool stopAtEachReward;
    [SerializeField] private float startScrollStopDuration;
    [SerializeField] private float endScrollStopDuration;

    public float fadeInDuration = 0.15f;
    private Vector2 startScrollPosition;
    private Vector2 rewardDescriptionSize;

    private Sequence scrollSeq;
    private WaitForSecondsRealtime startScrollDelay;

    [Header(" [ No Modifer Selected Details ] ")]
    public CanvasGroup selectOneModifierCanvasGroup;

    private void Awake()
    {
        // Makes sure the flags-info entity exists before its event is subscribed to.
        TitleScreenInitializerBehaviour.ValidateSafeCreateUIMewGameFlagsInfoEntity();
        Contexts.sharedInstance.gUI.uIMewGameFlagsInfo.value.onUIMewGameFlagsUpdated.AddListener(OnUIMewGameFlagsModifierUpdated);
    }

    private void Start()
    {
        var modifierPanel = Contexts.sharedInstance.gUI.uIMewGameModifierPanel.value;
        modifierPanel.onPanelShow.AddListener(HideRewardsDescriptions);
        modifierPanel.onPanelHideCompleted.AddListener(ResetScrollStatus);

        startScrollPosition = descriptionDisplayTransform.anchoredPosition;
        // Every entry is taken to share the first entry's size, so rewardDescriptions needs at
        // least one element, and heights must be uniform for the scroll targets to line up.
        rewardDescriptionSize = rewardDescriptions[0].GetComponent<RectTransform>().sizeDelta;
        // Cached once; the same wait object is yielded by every scroll coroutine.
        startScrollDelay = new WaitForSecondsRealtime(startScrollStopDuration);
    }

    private void OnUIMewGameFlagsModifierUpdated(MewGameFlags flag)
    {
        var mewGameRewardData = AddressableSingletonScriptableObject<MewGameConfig>.Instance.GetMewGameReward(flag);
        // Called before the null check, so a flag with no reward hides the panel and shows the
        // select-one prompt instead.
        ShowRewardsDescriptions(mewGameRewardData);

        if (mewGameRewardData == null)
        {
            return;
        }

        var equipmentItemDataList = mewGameRewardData.GetEquipmentItemDataList();
        // Entries form a fixed pool: the first Count are filled and shown and the rest are hidden.
        // The pool must hold at least as many entries as the reward has items.
        for (int i = 0; i < equipmentItemDataList.Count; i++)
        {
            var reward = rewardDescriptions[i];
            reward.PopulateContent(equipmentItemDataList[i], mewGameRewardData.rewardLevel);
            reward.gameObject.SetActive(true);
        }

        for (int i = equipmentItemDataList.Count; i < rewardDescriptions.Count; i++)
        {
            rewardDescriptions[i].gameObject.SetActive(false);
        }

        // The last visible entry has no divisor below it. With an empty list there is no such
        // entry.
        if (equipmentItemDataList.Count > 0)
            rewardDescriptions[equipmentItemDataList.Count - 1].DisplayHorizontalDivisor(false);
        
        // Stops any scroll from a previous flag and returns to the start before a new one may
        // begin.
        ResetScrollStatus();
        // A single entry needs no scrolling.
        if (equipmentItemDataList.Count > 1)
        {
            StartCoroutine(StartRewardScrolling(equipmentItemDataList.Count));
        }
    }

    private IEnumerator StartRewardScrolling(int equipmentItemDataListRefCount)
    {
        // This realtime wait happens once per start; the interval below is part of the looping
        // sequence and recurs on every pass.
        yield return startScrollDelay;
        scrollSeq = DOTween.Sequence()
            .AppendInterval(startScrollStopDuration);

        if (stopAtEachReward)
        {
            ProcessStopAtEachRewardScrollLogic(equipmentItemDataListRefCount);
        }
        else
        {
            ProcessConstantScrollLogic(equipmentItemDataListRefCount);
        }

        // Yoyo with -1 loops plays the sequence forward and then backward forever, so the list
        // scrolls to the last entry, pauses and scrolls back. SetUpdate(true) ignores
        // Time.timeScale, and SetEase shapes the sequence's overall timeline on top of each
        // tween's own ease.
        scrollSeq.AppendInterval(endScrollStopDuration)
            .SetUpdate(true)
            .SetAutoKill(false)
            .SetLoops(-1, LoopType.Yoyo)
            .SetEase(scrollEaseType);

        scrollSeq.Play();
    }

    private void ShowRewardsDescriptions(MewGameRewardData rewardData)
    {
        if (rewardData == null)
        {
            HideRewardsDescriptions();
            return;
        }

        // DOKill stops any running fade-in of the prompt so it cannot bring the prompt back over
        // the rewards.
        selectOneModifierCanvasGroup.DOKill();
        selectOneModifierCanvasGroup.alpha = 0;

        canvasGroup.DOKill();
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
    }

    private void HideRewardsDescriptions()
    {
        canvasGroup.DOKill();
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;

        selectOneModifierCanvasGroup.DOKill();
        // The prompt fades in over fadeInDuration while the rewards hide instantly.
        selectOneModifierCanvasGroup.DOFade(1, fadeInDuration);

        ResetScrollStatus();
    }

    private void ResetScrollStatus()
    {
        // Cancels a coroutine still in its start delay, so no sequence is built after the reset.
        StopAllCoroutines();
        scrollSeq.Kill();
        descriptionDisplayTransform.anchoredPosition = startScrollPosition;
    }

    private void ProcessStopAtEachRewardScrollLogic(int equipmentItemDataListRefCount)
    {
        for (int i = 1; i < equipmentItemDataListRefCount; i++)
        {
            // The target for step i moves one entry height plus the layout spacing per step.
            // Example: with a height of 100, spacing of 10 and three rewards, the targets are
            // start+110 and start+220.
            var newYValue = startScrollPosition.y + (rewardDescriptionSize.y * i) + 
                (layoutGroup.spacing * i);
            var finalScrollLocation = new Vector2(startScrollPosition.x, newYValue);
            
            var scrollTween = descriptionDisplayTransform.DOAnchorPos(
                    finalScrollLocation, scrollDurationBetweenDescriptions)
                .SetEase(scrollEaseType)
                .SetUpdate(true);

            // Only the first scroll request should not have delays.
            if (i != 1)
            {
                // Each later step first waits twice startScrollStopDuration, which pauses the list
                // on every entry.
                scrollTween.SetDelay(startScrollStopDuration * 2);
            }
            
            scrollSeq.Append(scrollTween);
        }
    }

    private void ProcessConstantScrollLogic(int equipmentItemDataListRefCount)
    {
        // One tween goes straight to the last entry and takes scrollDurationBetweenDescriptions
        // per step. With three rewards it travels two steps in twice that duration, so the speed
        // matches the stepped mode.
        var descriptionDataIndex = equipmentItemDataListRefCount - 1;
        var newYValue = startScrollPosition.y + (rewardDescriptionSize.y * descriptionDataIndex) + 
                        (layoutGroup.spacing * descriptionDataIndex);
        var finalScrollLocation = new Vector2(startScrollPosition.x, newYValue);
            
        var scrollTween = descriptionDisplayTransform.DOAnchorPos(
                finalScrollLocation, scrollDurationBetweenDescriptions * descriptionDataIndex)
            .SetEase(scrollEaseType);
        
        scrollSeq.Append(scrollTween);
    }
}
