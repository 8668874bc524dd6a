/*
 * Drives a pooled world-space interaction button for a GUI entity, showing an icon prompt, a
 * hold-to-fill icon, an optional dungeon difficulty rating and a button legend text. Link
 * registers the view and its RectTransform on the GUI entity. Show and Hide play the Animator's
 * appear and disappear states; Hide stores a callback that runs once when OnHideAnimCompleted is
 * called. OnEnable undoes the horizontal flips that FlipSprite applies, so a reused instance
 * starts unflipped. The offset chosen with SetDefaultOffset or SetCustomOffset positions the
 * animator in Show and is scaled in UpdateVisualScale.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gardaro;
using Gardaro.Core;
using ProjectStar;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WorldUIButton : EntitasMono<GUIEntity, GUIContext>, IPoolable
{
    public enum ButtonIcon
    {
        Ship = 0,
        Cave = 1,
        SaveStone = 2,
        Chest = 3,
        Inspect = 4,
        PlayerPortal = 5,
        Player1Indicator = 6,
        Player2Indicator = 7,
        Chat = 8,
        Dock = 9,
        Coop = 10,
        EquipmentUpgrade = 11,
        MagicUpgrade = 12
    }

    /// <summary>
    /// Animator state hashes are computed once per type, so Play does not hash strings on every
    /// call.
    /// </summary>
    private static int appearHash = Animator.StringToHash("Appear");

    [SerializeField]
    private Animator animator;

    private static int hideHash = Animator.StringToHash("Disappear");

    [Header("[ Components ]")]
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Image buttonImage;

    [SerializeField]
    private Image fillIcon;

    [SerializeField]
    private Image fillIconBase;

    public Image cannotEnter;

    public RectTransform worldUIButtonRef;

    public GameObject buttonPromptRoot;

    public GameObject holdDisplay;

    private RectTransform holdIconRectTransform;

    public GameObject displayRoot;

    public float holdDisplayPlayStationAnchorYPos;

    private Relay _onReturnToPoolRelay = new Relay();

    private Action onHideAnimCompleteCallback;

    private static int pressHash = Animator.StringToHash("Press");

    private Sprite originalSprite;

    /// <summary>
    /// Anchored position used by Show and, scaled, by UpdateVisualScale; it stays zero until an
    /// offset setter runs.
    /// </summary>
    private Vector2 showOffset;

    /// <summary>
    /// Show does nothing while this is true; Hide and HideDenyInteraction set it to false.
    /// </summary>
    private bool isShowing;

    private Vector2 defaultShowOffset;

    private Vector2 cannotEnterOffset;

    private Vector2 defaultIconAnchoredPos;

    private RectTransform iconRectTransform;

    public TextMeshProUGUI buttonPrompt;

    public GameObject difficultyRatingRoot;

    public List<GameObject> difficultyRatingIconTable = new List<GameObject>();

    public Sigtrap.Relays.Relay onReturnToPoolRelay => _onReturnToPoolRelay;

    GameObject IPoolable.gameObject => base.gameObject;

    /// <summary>
    /// Defaults are cached before any offset or icon call moves these rects, so later positions can
    /// be rebuilt from them.
    /// </summary>
    private void Awake()
    {
        defaultShowOffset = worldUIButtonRef.anchoredPosition;
        iconRectTransform = icon.GetComponent<RectTransform>();
        defaultIconAnchoredPos = iconRectTransform.anchoredPosition;
        holdIconRectTransform = holdDisplay.GetComponent<RectTransform>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (cannotEnter != null)
        {
            cannotEnter.enabled = false;
        }
        // Forces positive x scale on the root, prompt and icon, clearing any flip left from a
        // previous use of this pooled object.
        Vector3 localScale = base.transform.localScale;
        localScale.x = Mathf.Abs(localScale.x);
        base.transform.localScale = localScale;
        Vector3 localScale2 = buttonPrompt.transform.localScale;
        localScale2.x = Mathf.Abs(localScale2.x);
        buttonPrompt.transform.localScale = localScale2;
        Vector3 localScale3 = icon.transform.localScale;
        localScale3.x = Mathf.Abs(localScale3.x);
        icon.transform.localScale = localScale3;
        if (buttonPrompt.TryGetComponent<TextMeshProUGUI>(out var component))
        {
            component.alignment = TextAlignmentOptions.BottomRight;
        }
        Vector3 localScale4 = buttonPromptRoot.transform.localScale;
        // The prompt root takes the sign of the root's x scale, which is positive after the reset
        // above.
        localScale4.x = Mathf.Abs(localScale4.x) * Mathf.Sign(base.transform.localScale.x);
        buttonPromptRoot.transform.localScale = localScale4;
        holdDisplay.SetActive(value: false);
        // Resets the display root to unit scale and places it at showOffset, because the 0.75
        // result is clamped up to 1.
        UpdateVisualScale(1f);
    }

    protected override void Link(GUIEntity entity)
    {
        entity.AddWorldUIButtonView(this);
        entity.AddRectTransform(GetComponent<RectTransform>());
    }

    /// <summary>
    /// Works like Hide but first sets the animator's Blend parameter to 1; Show sets it back to 0.
    /// </summary>
    public void HideDenyInteraction(Action callback = null)
    {
        isShowing = false;
        animator.SetFloat("Blend", 1f);
        animator.Play(hideHash);
        onHideAnimCompleteCallback = callback;
    }

    /// <summary>
    /// Swaps the plain icon for the fill base and empties the fill instantly, without a tween.
    /// </summary>
    public void ShowFillDisplay(bool animateCrossfade = true)
    {
        icon.gameObject.SetActive(value: false);
        fillIconBase.gameObject.SetActive(value: true);
        ResetFill(animate: false);
    }

    public void ResetFill(bool animate = true)
    {
        // Running fill tweens are killed first, so a new tween or a direct set does not fight an
        // older one.
        fillIcon.DOKill();
        if (animate)
        {
            fillIcon.DOFillAmount(0f, 0.3f);
        }
        else
        {
            fillIcon.fillAmount = 0f;
        }
    }

    public void UpdateFillIcon(float param)
    {
        fillIconBase.GetComponent<CanvasGroup>().alpha = 1f;
        icon.gameObject.SetActive(value: false);
        fillIconBase.gameObject.SetActive(value: true);
        // A negative value resets the fill with a 0.3 s tween; any other value is applied
        // directly, for example 0.5 for half fill.
        if (param < 0f)
        {
            ResetFill();
            return;
        }
        fillIcon.DOKill();
        fillIcon.fillAmount = param;
    }

    /// <summary>
    /// The base image reuses the fill sprite, and the hold display shows unless glyphs are disabled
    /// in the development config.
    /// </summary>
    public void SetFillIcon(ButtonIcon iconRef)
    {
        SetIconHelper(fillIcon, iconRef);
        fillIconBase.sprite = fillIcon.sprite;
        fillIconBase.GetComponent<CanvasGroup>().alpha = 1f;
        holdDisplay.SetActive(!AddressableSingletonScriptableObject<GameConfig>.Instance.development.disableGlyphs);
    }

    /// <summary>
    /// Setting the icon hides the difficulty rating, so SetDungeonDifficulty has to be called after
    /// SetIcon for the rating to stay visible.
    /// </summary>
    public void SetIcon(ButtonIcon iconRef)
    {
        HideDifficultyRating();
        SetIconHelper(icon, iconRef);
    }

    public void SetDungeonDifficulty(GameEntity interactableEntity)
    {
        // The rating only shows when the interactable has an instance portal with a destination
        // and scene data; otherwise the rating is left as it was.
        if (interactableEntity != null && interactableEntity.hasTransform && interactableEntity.transform.value.TryGetComponent<InstancePortalBehaviour>(out var component) && component.destinationPortal && component.destinationPortal.GetSceneData())
        {
            int difficultyRating = component.destinationPortal.GetSceneData().difficultyRating;
            ShowDifficultyRating(difficultyRating);
        }
    }

    public void SetDefaultOffset()
    {
        showOffset = defaultShowOffset;
        cannotEnterOffset = new Vector2(0f, 0f);
    }

    public void SetCustomOffset(Vector2 showOffSetValue, Vector2 cannotEnterOffsetValue)
    {
        showOffset = showOffSetValue;
        cannotEnterOffset = cannotEnterOffsetValue;
    }

    public void FlipSprite(bool flipDisplayIcon)
    {
        // Each call negates the x scale, so two calls bring the root back; the fill base is forced
        // negative rather than toggled.
        Vector3 localScale = base.transform.localScale;
        localScale.x *= -1f;
        base.transform.localScale = localScale;
        if (flipDisplayIcon)
        {
            Vector3 localScale2 = icon.transform.localScale;
            localScale2.x *= -1f;
            icon.transform.localScale = localScale2;
            Vector3 localScale3 = fillIconBase.transform.localScale;
            localScale3.x = Mathf.Abs(localScale3.x) * -1f;
            fillIconBase.transform.localScale = localScale3;
        }
        Vector3 localScale4 = buttonPromptRoot.transform.localScale;
        // The prompt root follows the root's new sign; a root scale of -1 gives it a negative x
        // scale.
        localScale4.x = Mathf.Abs(localScale4.x) * Mathf.Sign(base.transform.localScale.x);
        buttonPromptRoot.transform.localScale = localScale4;
    }

    public void UpdateVisualScale(float scaleParam)
    {
        Vector3 localScale = displayRoot.transform.localScale;
        localScale.x = scaleParam;
        localScale.y = scaleParam;
        localScale.z = scaleParam;
        displayRoot.transform.localScale = localScale;
        // The offset multiplier is scale × 0.75, raised to at least 1: a scale of 1 gives 0.75,
        // which becomes 1, and a scale of 2 gives 1.5.
        float offsetScale = scaleParam * 0.75f;
        offsetScale = Mathf.Clamp(offsetScale, 1f, offsetScale);
        displayRoot.GetComponent<RectTransform>().anchoredPosition = showOffset * offsetScale;
    }

    private void SetIconHelper(Image targetImage, ButtonIcon iconRef)
    {
        // The sprite and its per-icon offset come from the UI info config for the given enum
        // value.
        AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.GetWorldUIButtonIconInfo(iconRef, out var spriteRef, out var iconOffSetFromTop);
        targetImage.sprite = spriteRef;
        originalSprite = icon.sprite;
        // The offset is added to the cached default position, so repeated calls do not accumulate.
        iconRectTransform.anchoredPosition = defaultIconAnchoredPos + iconOffSetFromTop;
        icon.SetNativeSize();
    }

    /// <summary>
    /// Puts the animator at showOffset, stops crossfade and icon tweens, and shows the plain icon
    /// at full alpha. It sets Blend to 0 and shrinks the first child to zero scale before the
    /// appear animation plays.
    /// </summary>
    public void Show()
    {
        if (!isShowing)
        {
            EnableComponents();
            RectTransform component = animator.GetComponent<RectTransform>();
            if (component != null)
            {
                component.anchoredPosition = showOffset;
            }
            DOTween.Kill("worldUIButtonCrossFadeTween");
            fillIconBase.transform.DOKill();
            icon.transform.DOKill();
            fillIconBase.gameObject.SetActive(value: false);
            icon.gameObject.SetActive(value: true);
            icon.GetComponent<CanvasGroup>().alpha = 1f;
            animator.SetFloat("Blend", 0f);
            animator.transform.GetChild(0).transform.localScale = new Vector3(0f, 0f, 0f);
            animator.Play(appearHash);
        }
    }

    public void Hide(Action onCompletionCallback = null)
    {
        isShowing = false;
        animator.Play(hideHash);
        onHideAnimCompleteCallback = onCompletionCallback;
    }

    public void OnHideAnimCompleted()
    {
        // The callback is cleared after it runs, so a later completion call does not repeat it.
        onHideAnimCompleteCallback?.Invoke();
        onHideAnimCompleteCallback = null;
    }

    public void RefreshButtonUILegend(InteractableBehaviour interactableBehaviour, int interactorID)
    {
        // The interactable's rich-text tag has its sprite tags replaced for the given interactor
        // before it becomes the prompt text.
        string interactionRichTextTag = interactableBehaviour.GetInteractionRichTextTag();
        buttonPrompt.text = RichTextSpriteHelper.ReplaceRichTextSpriteTags(interactionRichTextTag, interactorID);
    }

    private void EnableComponents()
    {
        animator.enabled = true;
        icon.enabled = true;
    }

    private void DisableComponents()
    {
        animator.enabled = false;
        icon.enabled = false;
        buttonImage.enabled = false;
    }

    /// <summary>
    /// A rating of n turns on the first n icons; a rating of 3 with five icons shows icons 0 to 2.
    /// </summary>
    private void ShowDifficultyRating(int ratingValue)
    {
        difficultyRatingRoot.gameObject.SetActive(value: true);
        for (int i = 0; i < difficultyRatingIconTable.Count; i++)
        {
            difficultyRatingIconTable[i].SetActive(ratingValue > i);
        }
    }

    private void HideDifficultyRating()
    {
        difficultyRatingRoot.gameObject.SetActive(value: false);
    }
}
