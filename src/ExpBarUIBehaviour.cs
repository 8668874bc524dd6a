/*
 * Drives the experience HUD, which has an exp-gain bar and a level-up bar on two canvas groups
 * that are cross-faded against each other. Link subscribes OnExpChanged to the experience value.
 * Each change then either snaps or tweens the back, front and max-level fill images, shows the
 * gain bar and restarts a timeout that hides everything. ShowLevelUp fades in the stat increment
 * panel, fills in the per-stat gains and starts a coroutine chain. ShowLevelUpRoutine cross-fades
 * to the level-up bar and plays its animation, then WaitForLevelUpAnim returns to the gain bar and
 * snaps the fill to the current experience. The isShowingLevelUpAnim flag is the shared state that
 * blocks fills and gain-bar display while the level-up animation runs.
 */
using DG.Tweening;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gardaro;
using ProjectStar.Localization;
using Sigtrap.Relays;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Gardaro.Context("gui")]
public class ExpBarUIBehaviour : EntitasMono<GUIEntity, GUIContext>
{
    [Header("[ Exp Gain Bar ]")]
    public Image fillBarContentFrontMaxLevel;
    public Image fillBarContentFront;
    public Image fillBarContentBack;
    public CanvasGroup expGainBarCanvasGroup;
    public TextMeshProUGUI expGainBarLevelValueText;

    [Header("[ Level Up Bar ]")]
    public CanvasGroup levelUpBarCanvasGroup;
    public TextMeshProUGUI levelUpBarNewLevelValueText;
    public TextMeshProUGUI levelUpBarLevelHeaderText;
    public Animation levelUpAnim;

    [Header("[ VFX ]")]
    public GameObject splashVFX;

    /// <summary>
    /// Seconds the bars stay up after the last ShowExpGainBar or level-up finish, before
    /// TimeOutHideRoutine calls HideAll.
    /// </summary>
    public float timeoutDuration = 3f;
    public UIValueDiffDisplay expCounter;

    /// <summary>
    /// Set at the start of ShowLevelUpRoutine and cleared by WaitForLevelUpAnim or HideAll; while
    /// true, UpdateFill and ShowExpGainBar return early.
    /// </summary>
    private bool isShowingLevelUpAnim = false;
    private float canvasGroupFadeDuration = 0.3f;
    /// <summary>
    /// The back bar tweens at once over fillDuration and the front bar starts after fillDelay, so
    /// the back bar leads the front; ShowLevelUpRoutine also waits fillDuration so the back fill
    /// can finish.
    /// </summary>
    private float fillDuration = 0.15f;
    private float fillDelay = 0.2f;

    public CanvasGroup statIncrementPanelCanvasGroup;
    [Header("Stats increment display")]
    public TextMeshProUGUI healthStatText;
    public TextMeshProUGUI strengthStatText;
    public TextMeshProUGUI magicStatText;
    public TextMeshProUGUI defenceStatText;
    public GameObject healthStatRoot;     // to set on and off
    public GameObject strengthStatRoot;   // to set on and off
    public GameObject magicStatRoot;      // to set on and off
    public GameObject defenceStatRoot;    // to set on and off

    void Awake()
    {
        // Fills start empty and the bars hidden, so nothing shows until the first experience
        // change.
        fillBarContentFront.fillAmount = 0;
        fillBarContentBack.fillAmount = 0;
        fillBarContentFrontMaxLevel.fillAmount = 0;
        RefreshExpBarFillFront();
        HideAll();
    }

    protected override void Link(GUIEntity entity)
    {
        entity.AddExpBarUI(this);

        GameStateContext context = Contexts.sharedInstance.gameState;
        // Every experience change from here on goes through OnExpChanged.
        context.experience.value.onValueChangedEvent.AddListener(OnExpChanged);
        expGainBarLevelValueText.text = Contexts.sharedInstance.gameState.level.value.ToString();
    }

    IEnumerator TimeOutHideRoutine()
    {
        yield return new WaitForSeconds(timeoutDuration);
        HideAll();
    }

    private void ShowExpGainBar()
    {
        if (isShowingLevelUpAnim)
        {
            return;
        }

        // The level-up bar is zeroed at once rather than faded, so it never overlaps the gain bar.
        levelUpBarCanvasGroup.alpha = 0f;
        CrossFadeExpAllUIBar(1f, 0f, canvasGroupFadeDuration);
        RefreshExpBarFillFront();
        // The early return above means no level-up coroutine is running here, so this stop only
        // cancels the previous timeout; each call extends the visible time by timeoutDuration.
        StopAllCoroutines();
        StartCoroutine(TimeOutHideRoutine());
    }

    public void HideAll()
    {
        splashVFX.SetActive(false);
        // Clearing the flag here keeps a hide from leaving fills blocked.
        isShowingLevelUpAnim = false;
        CrossFadeExpAllUIBar(0f, 0f, canvasGroupFadeDuration);
        StopAllCoroutines();

        statIncrementPanelCanvasGroup.alpha = 0f;
        // Kills both the tweens targeting the panel and the sequence ShowLevelUp tagged with the
        // panel's instance ID.
        statIncrementPanelCanvasGroup.DOKill();
        expCounter.ResetValueDiffVisuals();
        DG.Tweening.DOTween.Kill(statIncrementPanelCanvasGroup.GetInstanceID());
    }

    private void UpdateFillImmediate(float fillAmount)
    {
        RefreshExpBarFillFront();
        // Running tweens are killed first, or a pending tween would overwrite the snapped values
        // when it finishes.
        fillBarContentBack.DOKill();
        fillBarContentFront.DOKill();
        fillBarContentFrontMaxLevel.DOKill();
        fillBarContentBack.fillAmount = fillAmount;
        bool isMaxLevel = GameplayHelper.IsPlayerAtMaxLevel();
        // At max level the front bar is forced full while the back bar and the max-level overlay
        // show the real fraction.
        fillBarContentFront.fillAmount = isMaxLevel ? 1f : fillAmount;
        fillBarContentFrontMaxLevel.fillAmount = fillAmount;
    }

    private void RefreshExpBarFillFront()
    {
        bool isPlayerAtMaxLevel = GameplayHelper.IsPlayerAtMaxLevel();
        // The max-level overlay image is only active while the player is at max level.
        fillBarContentFrontMaxLevel.gameObject.SetActive(isPlayerAtMaxLevel);
    }

    private void UpdateFill(float fillAmount, System.Action completeCallback)
    {
        RefreshExpBarFillFront();
        // Changes during the level-up animation are dropped; WaitForLevelUpAnim later recomputes
        // the fill from the current experience, so the final state still matches.
        if (isShowingLevelUpAnim)
        {
            fillBarContentFrontMaxLevel.gameObject.SetActive(false);
            return;
        }

        ShowExpGainBar();
        // At a full bar (1 or more) the level text is left as it was.
        if (fillAmount < 1f
            && !isShowingLevelUpAnim)
        {
            expGainBarLevelValueText.text = Contexts.sharedInstance.gameState.level.value.ToString();
        }

        fillBarContentBack.DOKill();
        fillBarContentFront.DOKill();
        fillBarContentFrontMaxLevel.DOKill();
        fillBarContentBack.DOFillAmount(fillAmount, fillDuration);
        // At max level the front bar jumps to full, so completeCallback comes only from the
        // overlay tween; otherwise both delayed tweens invoke it.
        if (GameplayHelper.IsPlayerAtMaxLevel())
        {
            fillBarContentFront.fillAmount = 1f;
        }
        else
        {
            fillBarContentFront.DOFillAmount(fillAmount, fillDuration).SetDelay(fillDelay).OnComplete(() =>
            {
                completeCallback?.Invoke();
            });
        }
        fillBarContentFrontMaxLevel.DOFillAmount(fillAmount, fillDuration).SetDelay(fillDelay).OnComplete(() =>
        {
            completeCallback?.Invoke();
        });
    }

    public void ShowLevelUp(int prevLevel, int newLevel, bool atMaxLevelCap)
    {
        // Stops the timeout and any level-up coroutine still running from an earlier call.
        StopAllCoroutines();
        DG.Tweening.DOTween.Kill(statIncrementPanelCanvasGroup.GetInstanceID());
        statIncrementPanelCanvasGroup.DOKill();
        // The sequence carries the panel's instance ID so HideAll and the next ShowLevelUp can
        // kill it by ID.
        var seq = DG.Tweening.DOTween.Sequence();
        seq.SetId(statIncrementPanelCanvasGroup.GetInstanceID());
        seq.Append(statIncrementPanelCanvasGroup.DOFade(0, 0.1f)); //it starts invisible(alpha=0)
        seq.Append(statIncrementPanelCanvasGroup.DOFade(1, 0.25f)); //fade in to visible

        PopulateStatsIncrement(prevLevel, newLevel);
        StartCoroutine(ShowLevelUpRoutine(prevLevel, newLevel, atMaxLevelCap));
    }

    private void PopulateStatsIncrement(int prevLevel, int newLevel)
    {
        PlayerConfig player = AddressableSingletonScriptableObject<GameConfig>.Instance.player;
        // The gain is the stat at the new level minus the stat at the old level, e.g. 120 - 100
        // gives +20.
        int healthStatIncrement = player.health.GetStatValue(newLevel) - player.health.GetStatValue(prevLevel);
        int strengthStatIncrement = player.strength.GetStatValue(newLevel) - player.strength.GetStatValue(prevLevel);
        int magicStatIncrement = player.magic.GetStatValue(newLevel) - player.magic.GetStatValue(prevLevel);
        int defenceStatIncrement = player.def.GetStatValue(newLevel) - player.def.GetStatValue(prevLevel);

        RefreshStatHelper(healthStatIncrement, healthStatRoot, healthStatText);
        RefreshStatHelper(strengthStatIncrement, strengthStatRoot, strengthStatText);
        RefreshStatHelper(magicStatIncrement, magicStatRoot, magicStatText);
        RefreshStatHelper(defenceStatIncrement, defenceStatRoot, defenceStatText);
    }

    private void RefreshStatHelper(int valueDiff, GameObject displayStatRoot, TextMeshProUGUI displayValue)
    {
        // Rows with no gain (zero or less) are hidden, though their text is still written.
        displayStatRoot.SetActive(valueDiff > 0);
        displayValue.text = $"+{valueDiff}";
    }

    IEnumerator ShowLevelUpRoutine(int prevLevel, int newLevel, bool atMaxLevelCap)
    {
        // True only when no level-up was already in progress, for example when ShowLevelUp
        // interrupts a running WaitForLevelUpAnim; only then does it wait for the back fill, so a
        // chained level-up shows at once.
        bool isPlayerOnExpGainSeq = !isShowingLevelUpAnim;
        isShowingLevelUpAnim = true;

        if (isPlayerOnExpGainSeq)
        {
            yield return new WaitForSeconds(fillDuration);
        }

        CrossFadeExpAllUIBar(0f, 1f, canvasGroupFadeDuration);
        // At the level cap the header reads as max level and the number below is hidden.
        levelUpBarLevelHeaderText.text = LocalizationTools.TranslateOrDefault(atMaxLevelCap ? ScriptLocalizedTerms.MAX_LEVEL : ScriptLocalizedTerms.LEVEL);
        levelUpBarNewLevelValueText.text = atMaxLevelCap ? newLevel.ToString() : newLevel.ToString();
        levelUpBarNewLevelValueText.gameObject.SetActive(!atMaxLevelCap);
        levelUpAnim.Stop();
        levelUpAnim.Play();

        StartCoroutine(nameof(WaitForLevelUpAnim));
    }

    IEnumerator WaitForLevelUpAnim()
    {
        splashVFX.SetActive(true);
        // Holds the level-up bar for exactly the animation clip's length.
        yield return new WaitForSeconds(levelUpAnim.clip.length);
        CrossFadeExpAllUIBar(1f, 0f, canvasGroupFadeDuration);
        isShowingLevelUpAnim = false;
        splashVFX.SetActive(false);
        // Clears the old timeout before starting a fresh one.
        StopAllCoroutines();
        StartCoroutine(TimeOutHideRoutine());
        int currExp = Contexts.sharedInstance.gameState.experience.value.currValue;
        int nextLevelExp = Contexts.sharedInstance.gameState.experience.value.maxValue;
        // For example, 30 of 120 experience gives 0.25; at max level the bar is shown full
        // instead.
        float fillAmount = (float)currExp / nextLevelExp;
        if (GameplayHelper.IsPlayerAtMaxLevel())
        {
            fillAmount = 1f;
        }
        UpdateFillImmediate(fillAmount);
        // The overlay stays off after the snap until the next RefreshExpBarFillFront turns it back
        // on.
        fillBarContentFrontMaxLevel.gameObject.SetActive(false);
    }

    private void CrossFadeExpAllUIBar(float expGainAlpha, float levelUpAlpha, float fadeDuration)
    {
        // Killing first lets a new cross-fade interrupt an older one instead of both tweens
        // fighting over alpha.
        expGainBarCanvasGroup.DOKill();
        levelUpBarCanvasGroup.DOKill();
        expGainBarCanvasGroup.DOFade(expGainAlpha, fadeDuration);
        levelUpBarCanvasGroup.DOFade(levelUpAlpha, fadeDuration);

        // refresh level display text only when we are to show the exp gain bar
        if (expGainAlpha >= 1f)
        {
            expGainBarLevelValueText.text = Contexts.sharedInstance.gameState.level.value.ToString();
        }
    }

    void OnExpChanged(int prev, int curr)
    {
        int nextLevelExp = Contexts.sharedInstance.gameState.experience.value.maxValue;
        // For example, curr 45 with a maxValue of 90 gives 0.5.
        float fillAmount = (float)curr / nextLevelExp;

        // An unchanged value snaps the bars without showing the gain bar or restarting the
        // timeout.
        if (prev == curr)
        {
            UpdateFillImmediate(fillAmount);
        }
        else
        {
            int valueChange = curr - prev;
            UpdateFill(fillAmount, null);

            // Only gains reach the counter; losses just move the bar.
            if (valueChange > 0)
            {
                expCounter.RefreshValueChanges(valueChange);
            }
        }
    }
}
