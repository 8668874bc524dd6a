/*
 * A selectable UI button that keeps its own selection, confirmation and hold status as a flag set
 * and mirrors each player's choice into shared GUI context entities (current selection, confirmed
 * selection, held selection, mouse-selected button). Pointer events lead into Select,
 * SelectConfirm and a hold coroutine, which other callers can also invoke directly with a player
 * index. Every transition plays the matching displayAnim animation and dispatches a relay. Awake
 * must run before CleanupFlags, because CleanupFlags restores the flags captured there, and
 * Disable and Enable both rely on that restore.
 */
using Gardaro;
using Sigtrap.Relays;
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using static UnityEngine.UI.Slider;

public class UIButton : Selectable
{
    /// <summary>
    /// Relay arguments are the button, the player index and whether the input came from the mouse;
    /// OnSelectionConfirmed alone omits the mouse flag.
    /// </summary>
    public Relay<UIButton, int, bool> OnSelection = new Relay<UIButton, int, bool>();
    public Relay<UIButton, int, bool> OnReselectionConfirmed = new Relay<UIButton, int, bool>();
    public Relay<UIButton, int> OnSelectionConfirmed = new Relay<UIButton, int>();
    /// <summary>
    /// Fired only when SelectConfirm hits a button flagged Disabled; no state flags change on that
    /// path.
    /// </summary>
    public Relay<UIButton, int, bool> OnSelectionConfirmedDenied = new Relay<UIButton, int, bool>();
    public Relay<UIButton, int, bool> OnSelectionConfirmedHeld = new Relay<UIButton, int, bool>();
    public Relay<UIButton> OnDeselection = new Relay<UIButton>();
    public Relay<UIButton> OnDeselectionConfirmed = new Relay<UIButton>();
    public bool showDisabledVisuals = true; //if diabled, will play the disabled visuals

    /// <summary>
    /// Enabled is zero, so it means no flag is set; a button can hold several flags at once, such
    /// as Selected together with InteractedByMouse.
    /// </summary>
    [Flags]
    public enum ButtonState
    {
        Enabled = 0,
        Disabled = 1 << 0,
        Selected = 1 << 1,
        SelectedConfirmed = 1 << 2,
        ReselectedConfirmed = 1 << 3,
        InteractedByMouse = 1 << 4,
        SelectedNotConfirmed = 1 << 5
    }

    [Header(" [Display Details] ")]
    public GameObject display;
    public UISelectableBtnAnim displayAnim;
    public ButtonState buttonState;
    public UIButton prevNavigationLink;
    public UIButton nextNavigationLink;
    public Image fillLayer;

    [Tooltip("text type button like in options")]
    public bool textBtn;
    [Tooltip("when seletected, do we show hand icon")]
    public bool handIconSelectable = true;
    [Tooltip("if true, all players will be forced to this selection when refreshing next selection, example the equipment tab buttons")]
    public bool forceAllPlayersRefreshButtonNextSelection;
    [Tooltip("when mouse pointer exits hover, can you deselect this UIbutton")]
    public bool canPointerExitDeselect = true;

    /// <summary>
    /// Seconds of unscaled time accumulated while a confirm is held; SelectConfirm,
    /// SelectionConfirmedHeldReleased and ResetUIButton set it back to 0.
    /// </summary>
    public float selectConfirmHeldDuration { get; private set; }

    protected bool isShowingRejectAnim;
    /// <summary>
    /// When false, a pointer press confirms at once, and both hold handlers return early.
    /// </summary>
    private bool allowSelectionConfirmHold;
    /// <summary>
    /// Loop condition for MouseHeldRoutine; only ShutdownMouseHolding clears it.
    /// </summary>
    private bool mouseHeldDown;
    
    [Header(" [Feedback] ")]
    public SoundData selectSfx;
    public SoundData selectConfirmSfx;
    public SoundData selectHeldSfx;

    [Header(" [Optional ] ")]
    public CanvasGroup canvasGroup;
    public float canvasGroupDisabledAlpha;
    
    /// <summary>
    /// SelectConfirm clears Selected, so this makes it run Select again afterwards and restore the
    /// selected look.
    /// </summary>
    public bool forceSelectionWhenSelectConfirm = false;
    public bool playAnimOnlyWhenMouseInput;

    /// <summary>
    /// Snapshot taken in Awake so CleanupFlags can drop runtime flags such as Selected, Disabled or
    /// InteractedByMouse and return to the authored state.
    /// </summary>
    private ButtonState inspectorButtonState;

    protected override void Awake()
    {
        base.Awake();

        inspectorButtonState = buttonState;
    }

    public virtual void ToggleAllowSelectionConfirmHold(bool value)
    {
        allowSelectionConfirmHold = value;
    }
    
    public virtual Vector3 GetHandIconSelectionPosition()
    {
        var v = transform.position;

        //try to get the text component, if it has one, select the position of the first letter, else just return the transform
        if (textBtn)
        {
            var txt = transform.GetComponentInChildren<TextMeshProUGUI>();
            if (txt)
            {
                // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so index 0
                // is the bottom-left corner of the first TextMeshProUGUI found on this object or
                // its children.
                var textCorners = new Vector3[4];
                txt.GetComponent<RectTransform>().GetWorldCorners(textCorners);
                v = textCorners[0];
            }
        }
        return v;
    }

    /// <summary>
    /// Because this restores the Awake snapshot, Enable can only remove Disabled when the authored
    /// state did not include it.
    /// </summary>
    public void CleanupFlags()
    {
        buttonState = inspectorButtonState;
        
        displayAnim?.Reset(display);
    }

    /// <summary>
    /// Empties every relay's listener list, so subscribers must register again after a reset.
    /// </summary>
    public virtual void ResetUIButton()
    {
        OnSelection.RemoveAll();
        OnReselectionConfirmed.RemoveAll();
        OnSelectionConfirmed.RemoveAll();
        OnSelectionConfirmedHeld.RemoveAll();
        OnDeselection.RemoveAll();
        OnDeselectionConfirmed.RemoveAll();
        OnSelectionConfirmedDenied.RemoveAll();
        
        
        // Stopping the hold first sends the release while the current Disabled flag still applies,
        // before CleanupFlags replaces the flags.
        ShutdownMouseHolding();
        CleanupFlags();

        selectConfirmHeldDuration = 0;
        
        // Clears the context's mouse-selected entry whichever button it points at.
        Contexts.sharedInstance.gUI.ReplaceMouseSelectedUIButton(null);

        if (canvasGroup != null)
        {
            canvasGroup.alpha = 1;
        }
    }

    public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        //if cursor off, mouse will not interact
        if (!Cursor.visible)
            return;
        
        //if button hold, dont change selections 
        if (Contexts.sharedInstance.gUI.isUIInputBlocked || Contexts.sharedInstance.gUI.isUIInputMouseBlocked)
            return;

        
        //if same as last mouse selection, dont even bother going through rest of logic for efficiency
        if (!Contexts.sharedInstance.gUI.hasMouseSelectedUIButton || Contexts.sharedInstance.gUI.mouseSelectedUIButton.value == this)
            return;

        // Reached only when the context has a mouse-selected entry that is not this button;
        // stopping this button's hold and sending its release comes before any new selection.
        ShutdownMouseHolding();
        
        //dispatch a pre-change selection relay. UI panels need to know this to anticipate the button change, some dont like being asked to show animations before hide animations due to overlap issues
        Contexts.sharedInstance.gUI.uIButtonMouseEvents.value.preSelection?.Dispatch(this);

        //if any panels in hierarchy prohibit the OnPointerEnter to happen, stop here
        if (!CanProcessOnPointerEnter())
        {
            return;
        }
        
        // On Switch hovering selects nothing; only the mouse-selected entry and the pointerEnter
        // relay are updated.
        if (Application.platform != RuntimePlatform.Switch)
        {
            var playerID = ControllerManager.Instance.GetKBMPlayerID();
            // In single-player UI mode player 0 is used whatever the keyboard-and-mouse player ID
            // is.
            if (Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode) playerID = 0;
                
            // Select runs with mouse input, so it sets InteractedByMouse and calls
            // OnSelectAnimationOver.
            Select(playerID, true);
            
            //go into mouse mode only after this. incase we are already in mouse mode then we want to exit out of mouse mode to enter again, because that way we force everything to be in the selection we want for hovering
            Contexts.sharedInstance.gUI.isUIMouseInteractionMode = true;
        }

        // Recorded on every platform, so the next enter on this same button stops at the early
        // return above.
        Contexts.sharedInstance.gUI.ReplaceMouseSelectedUIButton(this);
        Contexts.sharedInstance.gUI.uIButtonMouseEvents.value.pointerEnter?.Dispatch(this);
    }

    //allows panels to define when OnPointerEnter gets processed or not, due to specific UI blocking mechanism
    protected virtual bool CanProcessOnPointerEnter()
    {
        return true;
    }

    public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Buttons with this off keep their selection when the pointer leaves, but they still clear
        // hold and dispatch pointerExit below.
        if (canPointerExitDeselect)
        {
            Deselect();
            if (Contexts.sharedInstance.gUI.isUIMouseInteractionMode)
            {
                var playerID = ControllerManager.Instance.GetKBMPlayerID();

                // In single-player mode, whatever button player 0 has recorded is deselected too,
                // and the record is then cleared to null.
                if (Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode)
                {
                    playerID = 0;
                    var _entity = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(playerID);
                    if (_entity != null && _entity.playerUIButtonSelection.button != null)
                        _entity.playerUIButtonSelection.button.Deselect();
                }

                Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelections(playerID, null);
            }
        }

        // The mouse-selected entry is cleared only while the input cursor component is enabled.
        if (Contexts.sharedInstance.input.cursor.enabled)
        {
            Contexts.sharedInstance.gUI.ReplaceMouseSelectedUIButton(null);
        }

        ShutdownMouseHolding();
        Contexts.sharedInstance.gUI.uIButtonMouseEvents.value.pointerExit?.Dispatch(this);
    }

    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (Contexts.sharedInstance.gUI.isUIInputBlocked || Contexts.sharedInstance.gUI.isUIInputMouseBlocked)
            return;

        var playerID = ControllerManager.Instance.GetKBMPlayerID();
        if (Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode) playerID = 0; //always assume is player ID 0 in single player mode
        
        // Sets Selected and dispatches OnSelection without going through Select, so no select
        // animation, sound or context update happens here.
        if (!buttonState.HasFlag(ButtonState.Selected))
        {
            buttonState |= ButtonState.Selected;
            OnSelection?.Dispatch(this, playerID, true);
        }

        // Without hold support a press is a single immediate confirm.
        if (!allowSelectionConfirmHold)
        {
            SelectConfirm(playerID, true);
            return;
        }

        if (allowSelectionConfirmHold)
        {
            // In hold mode the coroutine does the confirm; StartCoroutine runs it up to its first
            // yield, so the confirm still happens during this press.
            mouseHeldDown = true;
            displayAnim?.PlaySelectConfirmHeld(display);
            StartCoroutine(MouseHeldRoutine(playerID));
        }
    }

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        // Stops the hold routine and sends a release even if no hold was active.
        ShutdownMouseHolding();
    }

    private void ShutdownMouseHolding()
    {
        mouseHeldDown = false;
        // Stops every coroutine on this component, including any a subclass started.
        StopAllCoroutines();
        
        var playerID = ControllerManager.Instance.GetKBMPlayerID();
        if (Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode) playerID = 0;
        SelectionConfirmedHeldReleased(playerID, true);
    }

    /// <summary>
    /// Timeline: confirm, wait one frame, wait the configured real-time delay, then one held tick
    /// per frame until mouseHeldDown goes false. Example: with a delay of 0.5 s at 60 fps, the
    /// first tick comes after about 31 frames, and the held duration reaches about 1.0 after a
    /// further second.
    /// </summary>
    IEnumerator MouseHeldRoutine(int playerIndex)
    {
        SelectConfirm(playerIndex, true);

        yield return null;
        yield return new WaitForSecondsRealtime(AddressableSingletonScriptableObject<GameConfig>.Instance.UIConfigRef.UIButtonPressedStartDelay);
        while (mouseHeldDown)
        {
            SelectionConfirmedHeld(playerIndex, true);
            yield return null;
        }
    }

    /// <summary>
    /// Hook for subclasses; returning false leaves the previous button's flag and visuals selected
    /// while this button takes over the player's record.
    /// </summary>
    protected virtual bool AutoUnselectPreviousUponSelect(UIButton prevSelectedButton)
    {
        return true;
    }
    
    public virtual void Select(int playerIndex, bool isMouseInput = false)
    {
        // Becomes true when the player already has a selection record pointing at a button other
        // than this one.
        bool isDuplicateSelection = false;
        var entityPlayerUIButtonSelected = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(playerIndex);
        // Example: player 1 moves from A to B, so A is deselected, B plays its select animation
        // and the record points at B. Calling B.Select(1) again skips this block, but the relay
        // and sound below still fire.
        if (entityPlayerUIButtonSelected != null && entityPlayerUIButtonSelected.playerUIButtonSelection.button != this)
        {
            isDuplicateSelection = true;
        }
        
        //if button not yet selected, or duplicate selection is true
        if (!buttonState.HasFlag(ButtonState.Selected) || isDuplicateSelection)
        {
            var lastButton = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelection(playerIndex);
            if (lastButton != null)
            {
                if (AutoUnselectPreviousUponSelect(lastButton.playerUIButtonSelection.button))
                {
                    // Deselect counts the context records that point at the previous button; this
                    // player's record still does, so that button stays selected only if another
                    // player's record also points at it.
                    lastButton.playerUIButtonSelection.button?.Deselect();
                }
            }

            // A button reached through a player record that points elsewhere may already be
            // Selected; this check keeps the animation from replaying.
            if (!buttonState.HasFlag(ButtonState.Selected)) //avoid multiple plays on same selection when duplicate selection true
            {
                var playAnim = true;
                // A disabled button with showDisabledVisuals still becomes selected and plays the
                // hover sound; only its animation is suppressed.
                if (showDisabledVisuals && buttonState.HasFlag(ButtonState.Disabled)) //if disabled, cant play select anim
                    playAnim = false;

                if (playAnim)
                    displayAnim?.PlaySelect(display);
            }
            
            buttonState |= ButtonState.Selected;

            Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelections(playerIndex, this, isMouseInput);
        }
        
        OnSelection?.Dispatch(this, playerIndex, isMouseInput);
        if (isMouseInput)
        {
            buttonState |= ButtonState.InteractedByMouse;
            OnSelectAnimationOver();
        }
        else
            buttonState &= ~ButtonState.InteractedByMouse;

        // The configured hover sound is stored in the field the first time, so later calls reuse
        // it.
        if (!selectSfx)
            selectSfx = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.uiButtonHover;
        
        AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, selectSfx, Vector3.zero, Mathf.Infinity);
        
        
        // Updated on every call, including repeated selects of the same button.
        Contexts.sharedInstance.gUI.ReplaceLastSelectedUIButtonInfo(playerIndex, this);
    }

    public virtual void OnSelectAnimationOver()
    {
        
    }
    
    public virtual void Deselect()
    {
        // The count includes the caller's own record, so one is subtracted. Example: two players
        // on this button give 2−1=1 and it stays selected; one player gives 0 and it clears; none
        // gives −1, which is clamped to 0 and clears. Context records are never changed here.
        var count = GetCurrSelectByPlayerCount();
        count--;

        count = Mathf.Max(count, 0);
        if (buttonState.HasFlag(ButtonState.Selected) && count <= 0)
        {
            buttonState &= ~ButtonState.Selected;
            
            displayAnim?.PlayDeselect(display);
            
            OnDeselection?.Dispatch(this);
        }
    }

    /// <summary>
    /// Does nothing unless the button is confirmed; Deselect runs first and may leave Selected set
    /// if another player still points at it.
    /// </summary>
    public virtual void DeselectConfirm()
    {
        if (buttonState.HasFlag(ButtonState.SelectedConfirmed))
        {
            Deselect();
            buttonState &= ~ButtonState.SelectedConfirmed;
            buttonState &= ~ButtonState.ReselectedConfirmed;
            buttonState &= ~ButtonState.InteractedByMouse;
            
            displayAnim?.PlayDeselectConfirm(display);
            
            OnDeselectionConfirmed?.Dispatch(this);

            //update all playerUIButtonConfirmed components that had this button as confirmed, to be null as thats no longer is valid
            foreach (var _entity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirm))
            {
                if (_entity.playerUIButtonSelectConfirm.button == this)
                    _entity.playerUIButtonSelectConfirm.button = null;
            }
        }
    }

    public virtual void SelectConfirm(int playerIndex = -1, bool isMouseInput = false)
    {
       // A disabled button reports the denied confirm to the context (last argument true) and
       // leaves its flags untouched.
       if (buttonState.HasFlag(ButtonState.Disabled))
       {
           AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.uiButtonDisabled, Vector3.zero, Mathf.Infinity);
           displayAnim?.PlaySelectConfirmedDenied(display);
           OnSelectionConfirmedDenied?.Dispatch(this, playerIndex, isMouseInput);
           Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelectionConfirm(playerIndex, this, isMouseInput, true);
           return;
       }
       
       // A second confirm without DeselectConfirm in between counts as a reselect, but only for a
       // real player index; the default −1 always counts as a first confirm.
       bool didReselectConfirm = buttonState.HasFlag(ButtonState.SelectedConfirmed) && playerIndex >= 0;
       buttonState |= ButtonState.SelectedConfirmed;
       // Confirmed and Selected are kept exclusive, so a later Deselect finds no Selected flag and
       // does nothing, and a later Select replays the select animation.
       buttonState &= ~ButtonState.Selected;

       if (isMouseInput)
           buttonState |= ButtonState.InteractedByMouse;
       else
           buttonState &= ~ButtonState.InteractedByMouse;

       // With playAnimOnlyWhenMouseInput set, controller confirms change state without animating.
       if (!playAnimOnlyWhenMouseInput || isMouseInput)
           displayAnim?.PlaySelectConfirm(display);
       
       if (didReselectConfirm)
       {
           buttonState |= ButtonState.ReselectedConfirmed;
           OnReselectionConfirmed?.Dispatch(this, playerIndex, isMouseInput);
       }
       else
       {
           buttonState &= ~ButtonState.ReselectedConfirmed;
           OnSelectionConfirmed?.Dispatch(this, playerIndex);
       }

       Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelectionConfirm(playerIndex, this, isMouseInput, false);
       
       // Like selectSfx, the configured select sound is stored in the field the first time it is
       // used.
       if (!selectConfirmSfx)
           selectConfirmSfx = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.uiButtonSelect;
       
       AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, selectConfirmSfx, Vector3.zero, Mathf.Infinity);

       selectConfirmHeldDuration = 0f;

       // Select runs with the same player index, including −1, and re-adds Selected after the
       // clear above.
       if (forceSelectionWhenSelectConfirm)
           Select(playerIndex, isMouseInput);
    }

    public virtual void SelectionConfirmedHeld(int playerIndex, bool isMouseInput)
    {
        if (buttonState.HasFlag(ButtonState.Disabled))
            return; //if button is disabled, dont allow hold to be processed
        
        if (!allowSelectionConfirmHold)
            return;
        
        // Adds one frame's unscaled time, so the held duration still grows while timeScale is zero,
        // matching the real-time wait before it.
        selectConfirmHeldDuration += Time.unscaledDeltaTime;
        OnSelectionConfirmedHeld?.Dispatch(this, playerIndex, isMouseInput);

        // The held entry is only replaced when one already exists for this player; none is created
        // here.
        var _entity = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelectConfirmHeld(playerIndex);
        if(_entity != null)
            _entity.ReplacePlayerUIButtonSelectConfirmHeld(playerIndex, this);
        
        // Runs every frame while held, so the held animation is requested repeatedly.
        displayAnim?.PlaySelectConfirmHeld(display);
    }

    public virtual void SelectionConfirmedHeldReleased(int playerIndex, bool isMouseInput)
    {
        // Zeroed before the early returns, so the duration resets even for disabled buttons or
        // buttons without hold support.
        selectConfirmHeldDuration = 0f;

        if (buttonState.HasFlag(ButtonState.Disabled))
            return; //if button is disabled, dont allow hold to be processed
        
        if (!allowSelectionConfirmHold)
            return;
        
        var _entity = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelectConfirmHeld(playerIndex);
        if(_entity != null)
            _entity.ReplacePlayerUIButtonSelectConfirmHeld(playerIndex, null);
        
        displayAnim?.PlaySelectConfirmHeldReleased(display);
    }

    public virtual void ShowReject(int playerID = -1, bool isMouseInput = false)
    {
        
    }

    public void ShowDeselectionAnim()
    {
        displayAnim?.PlayDeselect(display);
    }

    public void UpdateFill(float targetAmt, float duration = 0.3f)
    {
        if (fillLayer != null)
        {
            // Kills the image's running tween so consecutive calls do not fight; this tween runs
            // on scaled time, unlike the Disable and Enable fades.
            fillLayer.DOKill();
            fillLayer.DOFillAmount(targetAmt, duration);
        }
    }


    public virtual void Disable(float fadeDuration = 0.5f)
    {
        if (canvasGroup != null)
        {
            canvasGroup.alpha = canvasGroupDisabledAlpha;
        }


        // Only the alpha of the configured disabled colour is used, as the fade target.
        var disable = AddressableSingletonScriptableObject<GameConfig>.Instance.UIConfigRef.disabledUIButtonColor;

        // Restores the authored flags, which drops selection and confirm flags, and resets the
        // animation before Disabled is added.
        CleanupFlags();
        buttonState &= ~ButtonState.Enabled;
        buttonState |= ButtonState.Disabled;

        // Without showDisabledVisuals only the canvas group alpha changes; SetUpdate(true) lets
        // the fades run while timeScale is zero.
        if (showDisabledVisuals)
        {
            var imgs = display.GetComponentsInChildren<Image>();
            if (imgs != null)
            {
                foreach (var img in imgs)
                {
                    img.DOKill();
                    img.DOFade(disable.a, fadeDuration).SetUpdate(true);
                }
            }

            var tmps = display.GetComponentsInChildren<TextMeshProUGUI>();
            if (tmps != null) 
            {
                foreach (var tmp in tmps)
                {
                    tmp.DOKill();
                    tmp.DOFade(disable.a, fadeDuration).SetUpdate(true);

                }
            }
        }
    }

    public virtual void Enable(float fadeDuration = 0.5f)
    {
        if (canvasGroup != null)
        {
            canvasGroup.alpha = 1;
        }

        var enable = AddressableSingletonScriptableObject<GameConfig>.Instance.UIConfigRef.enabledUIButtonColor;

        // Disabled is removed only by this restore. Unlike Disable, the fades below run whatever
        // showDisabledVisuals is set to.
        CleanupFlags();

        var imgs = display.GetComponentsInChildren<Image>();
        if (imgs != null)
        {
            foreach (var img in imgs)
            {
                img.DOKill();
                img.DOFade(enable.a, fadeDuration).SetUpdate(true);
            }
        }

        var tmps = display.GetComponentsInChildren<TextMeshProUGUI>();
        if (tmps != null) 
        {
            foreach (var tmp in tmps)
            {
                tmp.DOKill();
                tmp.DOFade(enable.a, fadeDuration).SetUpdate(true);
            }
        }
    }

    /// <summary>
    /// Counts the player selection records pointing at this button; Deselect uses it to keep the
    /// button selected while another player is still on it.
    /// </summary>
    protected int GetCurrSelectByPlayerCount()
    {
        int count = 0;
        foreach (var _entity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
        {
            if (_entity.playerUIButtonSelection.button == this)
                count++;
        }

        return count;
    }
}
