/*
 * Drives one row of the control-rebinding screen for a single Rewired action. A caller first
 * assigns the action through the RefreshButtonPrompt overload that takes a name, action and axis
 * range; it stores them and builds the glyph prompt through the parameterless overload. The
 * Conflict and Replace states also call that overload, so the action must be assigned before those
 * states are shown. Confirming the button raises OnStartInputKeyBinding, and the listener reports
 * progress back through RefreshDisplay, which clears every running feedback before applying the
 * requested state.
 */
using DG.Tweening;
using Rewired;
using Sigtrap.Relays;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ProjectStar.UI;

/// <summary>
/// Meant to represent individual Rewired "bindable" actions when re-binding in Control/Input.
/// Such that, one InputActionBindButton represents why Rewired calls "individual actions", which in display settings are visually in neat rows.
/// 
/// Keyboard and Mouse Button Prompt in game
/// Gamepad     Button Prompt in game
/// SOURCE OF TRUTH FOR "INPUT ACTION BIND" IN-GAME BUTTON: Contexts.sharedInstance.gInput.inputButton02.value
/// </summary>
public class InputActionBindButton : UIButton
{
    /// <summary>
    /// Dispatched from SelectConfirm with this button and the confirming player's index, so one
    /// listener can handle every row and know which action and player to rebind.
    /// </summary>
    public Relay<InputActionBindButton, int> OnStartInputKeyBinding = new Relay<InputActionBindButton, int>();

    [Header(" [ Input Action UI References ] ")]
    [SerializeField] private TextMeshProUGUI actionNameTextMesh;
    [SerializeField] private TextMeshProUGUI buttonPrompt;
    [SerializeField] private RectTransform hitboxTransform;

    /// <summary>
    /// Label color captured in Awake before any state is shown; the conflict flash tweens both
    /// texts back to it.
    /// </summary>
    private Color nameInitialColor;

    [Header(" [ Input Action UI Display Details ] ")]
    [SerializeField] private Image highlightImage;
    [SerializeField] private Image pendingInputImage;
    [SerializeField] private Image prohibitedInputImage;
    [SerializeField] private UIAnimBase pendingAnimation;

    public Rewired.InputAction Action { get; private set; }

    public Rewired.AxisRange AxisRange { get; private set; }

    public bool isNegativeAxis { get; private set; }

    /// <summary>
    /// Seconds the red conflict flash takes to fade back to the starting color.
    /// </summary>
    public float InvalidBindFeedbackDuration { get; set; } = 0.75f;


    public enum InputActionState
    {
        None,
        Pending,
        Prohibited,
        Conflict,
        Replace
    }

    protected override void Awake()
    {
        base.Awake();
        nameInitialColor = actionNameTextMesh.color;
        // Starting in None turns off all three feedback images and enables the prompt, however
        // they were left in the prefab.
        RefreshDisplay(InputActionState.None);
    }

    public override void SelectConfirm(int playerIndex, bool isMouseInput)
    {
        base.SelectConfirm(playerIndex, isMouseInput);
        OnStartInputKeyBinding?.Dispatch(this, playerIndex);
    }

    public void RefreshButtonPrompt()
    {
        // Glyphs are always resolved against the keyboard of the player that ControllerManager
        // reports as keyboard-and-mouse, whichever player opened the screen.
        var kbmId = ControllerManager.Instance.GetKBMPlayerID();
        var kbmController = ReInput.players.GetPlayer(kbmId).controllers.Keyboard;

        // Reverse lookup that finds the rich-text tag whose mapped value equals the action's name.
        // With no match, FirstOrDefault returns a default pair whose key is null, which the check
        // below treats as no prompt. If several tags map to the same action, the first in
        // dictionary enumeration order wins.
        var initialDictPair = AddressableSingletonScriptableObject<RichTextTagDatabase>.Instance.dictionary.FirstOrDefault(pair => pair.Value == Action.name);
        if (string.IsNullOrEmpty(initialDictPair.Key))
        {
            buttonPrompt.text = string.Empty;
            return;
        }

        // Restricts the glyph to the side of the axis this row binds, which is positive unless the
        // overload set isNegativeAxis.
        var axisContribution = new RichTextSpriteHelper.RichTextAxisContributionData()
        {
            showAllAxisContributionRichText = true,
            showOnlyAxisContributionRichText = true,
            axisContribution = isNegativeAxis ? Pole.Negative : Pole.Positive
        };
        buttonPrompt.text = RichTextSpriteHelper.ReplaceRichTextSpriteTags(
            str: initialDictPair.Key, playerId: kbmId, specificController: kbmController,
            showAllPossibleGlpyh: true, allowSpriteTint: false,
            axisContributionData: axisContribution);
    }

    public void RefreshButtonPrompt(string actionName, Rewired.InputAction action, Rewired.AxisRange actionAxisRange = Rewired.AxisRange.Positive)
    {
        // Only axis actions can be negative: a button action given a Negative range still shows
        // the positive glyph.
        isNegativeAxis = action.type.HasFlag(InputActionType.Axis) && actionAxisRange.HasFlag(Rewired.AxisRange.Negative);

        actionNameTextMesh.text = actionName;
        // Renames the GameObject to the label text, so the row can be identified by name in the
        // hierarchy.
        this.name = actionNameTextMesh.text;
        this.Action = action;
        this.AxisRange = actionAxisRange;
        RefreshButtonPrompt();
    }

    /// <summary>
    /// Needed for Settings/Controls/Input Actions buttons.
    /// This is because the highlight animation is the button horizontally moving, and
    /// since its hitbox stays still, we need to extend the size of the hitbox to accommodate its movement.
    /// </summary>
    public void RefreshHitbox(float xModifier = 1f)
    {
        var currentHitboxSizeDelta = hitboxTransform.sizeDelta;

        Vector3[] actionNameWorldPositions = new Vector3[4];
        // Unity fills corners in the order bottom-left, top-left, top-right, bottom-right, so
        // index 0 is the label's left edge and the last index is the prompt's right edge. The same
        // array is reused for the second call.
        actionNameTextMesh.rectTransform.GetWorldCorners(actionNameWorldPositions);

        var actionNameStartCorner = actionNameWorldPositions[0];

        buttonPrompt.rectTransform.GetWorldCorners(actionNameWorldPositions);

        var buttonPromptEndCorner = actionNameWorldPositions[actionNameWorldPositions.Length-1];

        // Width spans from the label's left edge to the prompt's right edge, divided by xModifier.
        // Example: a label starting at x 100, a prompt ending at x 400 and an xModifier of 2 give
        // a width of 150. Height is left unchanged.
        currentHitboxSizeDelta.x = (buttonPromptEndCorner.x - actionNameStartCorner.x) * (1 / xModifier);

        hitboxTransform.sizeDelta = currentHitboxSizeDelta;
    }

    /// <summary>
    /// Depending on the parameter inputState, update for the display of the button.
    /// </summary>
    public void RefreshDisplay(InputActionState inputState)
    {
        // Resetting first gives every state the same baseline: running tweens jump to their end
        // values, the images turn off and the prompt turns on.
        StopAllFeedbacks();

        switch (inputState)
        {
            case InputActionState.Pending:
                {
                    DisplayPendingInput();
                    break;
                }
            case InputActionState.Prohibited:
                {
                    DisplayProhibitedInput();
                    break;
                }
            case InputActionState.Conflict:
                {
                    DisplayConflictInput();
                    break;
                }
            case InputActionState.Replace:
                {
                    DisplayReplaceInput();
                    break;
                }
            case InputActionState.None:
                {
                    DisplayDefaultInputState();
                    break;
                }
        }
    }

    /// <summary>
    /// The default display. Just show whatever the current input is, mouse or gamepad.
    /// </summary>
    private void DisplayDefaultInputState()
    {
        ShowButtonPrompt();
    }

    private void DisplayPendingInput()
    {
        Debug.Log("Update button to show pending animation.");
        // The prompt is hidden while waiting for input, leaving only the pending image.
        buttonPrompt.enabled = false;
        ShowPendingBind();
    }

    private void DisplayConflictInput()
    {
        Debug.Log("Update button to show conflict animation.");
        ShowConflictedBind();
        // Rebuilds the prompt text from Action while it flashes red.
        RefreshButtonPrompt();
    }

    private void DisplayProhibitedInput()
    {
        Debug.Log("Update button to show prohibited animation.");
        ShowProhibitedBind();
    }

    private void DisplayReplaceInput()
    {
        Debug.Log("Update button to show replace animation, which should display the new prompt.");
        RefreshButtonPrompt();
        ShowButtonPrompt();
    }

    private void StopAllFeedbacks()
    {
        // DOComplete snaps any running tween to its end, so an interrupted conflict flash still
        // ends at the starting color rather than staying partly red.
        highlightImage.DOComplete();
        pendingInputImage.DOComplete();
        prohibitedInputImage.DOComplete();
        buttonPrompt.DOComplete();
        actionNameTextMesh.DOComplete();
        highlightImage.enabled = false;
        pendingInputImage.enabled = false;
        prohibitedInputImage.enabled = false;
        buttonPrompt.enabled = true;
    }

    private void ShowConflictedBind()
    {
        displayAnim?.PlaySelectConfirmedDenied(display);
        actionNameTextMesh.color = Color.red;
        buttonPrompt.color = Color.red;
        // SetUpdate(true) runs the fade independently of Time.timeScale, so it still completes
        // while the game is paused. The prompt also returns to the label's starting color, not to
        // its own.
        actionNameTextMesh.DOColor(nameInitialColor, InvalidBindFeedbackDuration).SetUpdate(true);
        buttonPrompt.DOColor(nameInitialColor, InvalidBindFeedbackDuration).SetUpdate(true);
    }

    private void ShowProhibitedBind()
    {
        displayAnim?.PlaySelectConfirmedDenied(display);
    }

    private void ShowPendingBind()
    {
        pendingInputImage.enabled = true;
        // The animation is optional; without it the pending image is shown static.
        if (pendingAnimation != null)
        {
            pendingAnimation.Reset(pendingInputImage.gameObject);
            pendingAnimation.PlayLoop(pendingInputImage.gameObject);
        }
    }
    
    private void ShowButtonPrompt()
    {
        buttonPrompt.enabled = true;
        // A zero-duration fade sets alpha to 1 at once, undoing any fade left on the prompt.
        buttonPrompt.DOFade(1, 0).SetUpdate(true);
    }
}
