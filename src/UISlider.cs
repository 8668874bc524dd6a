/*
 * Wraps a Slider stepped by a decrement and an increment button instead of a confirm press. Value
 * is the single entry point: it clamps, dispatches OnValueChanged, mirrors the number into the
 * Slider without notifying it, and in text mode shows the textArray entry chosen by the rounded
 * value. Slider drags reach Value through the listener set in Start; the buttons and left/right
 * navigation reach it through OnButtonsSelectConfirmed. Unless wrapping is on, each change then
 * enables or disables the end buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ProjectStar;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class UISlider : UIButton
{
    #region Fields

    [Header(" [ Slider Data ] ")]
    [SerializeField] private Slider slider;
    public UIButton decrementButton;
    public UIButton incrementButton;

    [Tooltip("Number of steps to take to fill the slider to max value.")]
    public int stepsToFillSlider = 10;
    private float _value;
    public float Value
    {
        get => _value;
        set
        {
            _value = value;
            _value = Mathf.Clamp(_value, slider.minValue, slider.maxValue);
            OnValueChanged?.Dispatch(value);

            // SetValueWithoutNotify keeps the Slider's own onValueChanged from calling back into
            // this setter.
            slider.SetValueWithoutNotify(value);
            if (isTextSlider && textArray.Length > 0)
            {
                if (value >= textArray.Length)
                    _value = textArray.Length - 1;
                textDisplay.text = textArray[Mathf.RoundToInt(value)];
            }
        }
    }

    private int interactedPlayerIndex;
    [Tooltip("Calculated from number of steps. Will move slider value by this amount per button press.")] public float incrementalStepValue;

    [Tooltip("Displays text that is rotated among a defined text array.")] public bool isTextSlider = false;
    public string[] textArray; //  Base Array to draw reference text from
    public TextMeshProUGUI textDisplay; //  Display UI
    public bool wrapValue = false;

    [Space][Header("[ Hitbox Details ]")]
    public RectTransform hitboxTransform;
    public RectTransform labelTextTransform;
    public RectTransform incrementButtonTransform;

    #endregion

    public Relay<float> OnValueChanged = new Relay<float>();


    public override Vector3 GetHandIconSelectionPosition()
    {
        //  All interaction happens here so selection doesnt have a true position
        return base.GetHandIconSelectionPosition();
    }

    protected override void Awake()
    {
        base.Awake();

        if (!Application.isPlaying) { return; }

        SetSliderMode();
        // With maxValue 1 and 10 steps, each press moves 0.1. In text mode SetSliderMode has
        // already set maxValue, but presses there step by whole entries instead.
        incrementalStepValue = slider.maxValue / stepsToFillSlider;
        slider.minValue = 0;
        if (isTextSlider && textArray.Length > 0)
        {
            Value = slider.minValue;
            textDisplay.text = textArray[Mathf.RoundToInt(Value)];
        }

        RegisterLeftRightButtonCommands();
    }

    protected override void Start()
    {
        base.Start();

        if (!Application.isPlaying) { return; }

        SetButtonsState();

        OnValueChanged.AddListener((newValue) => {
            SetButtonsState();
        });

        //  Must remove exising listener in case user is using onValueChanged callback
        //   for internal logic
        slider.onValueChanged.RemoveAllListeners();
        //  The underlying base slider must report back any change
        slider.onValueChanged.AddListener((newValue) =>
        {
            Value = newValue;
        });
    }

    void SetSliderMode()
    {
        slider.wholeNumbers = isTextSlider;
        // In text mode the range becomes whole numbers from 0 to the last index, so 3 entries give
        // 0 to 2. Otherwise the Slider's own maxValue is kept.
        slider.maxValue = isTextSlider && textArray.Length > 0 ? textArray.Length - 1 : slider.maxValue;
    }

    public void UpdateTextArray(System.Collections.Generic.ICollection<string> newTextArray)
    {
        if (!isTextSlider) { return; }

        slider.minValue = 0;
        // Only the range and the stored entries change here; the displayed text stays until Value
        // is next set.
        slider.maxValue = newTextArray.Count - 1;
        textArray = new string[newTextArray.Count];
        newTextArray.CopyTo(textArray, 0);
    }

    public void UpdateExistingTextArray(System.Collections.Generic.ICollection<string> newTextArray)
    {
        // An existing array is reused and overwritten from index 0. A new one is made only when
        // there is none.
        if (textArray == null || textArray.Length == 0)
        {
            textArray = new string[newTextArray.Count];
        }
        newTextArray.CopyTo(textArray, 0);
        textDisplay.text = textArray[Mathf.RoundToInt(Value)];
    }

    public void GetSeperatedTextValues(out string[] textValues, params char[] delimiters)
    {
        textValues = textArray[Mathf.RoundToInt(Value)].Split(delimiters);
    }

    public void RefreshHitbox(float xModifier = 1f)
    {
        //  In world space
        Vector2 calcHitboxTransform = hitboxTransform.sizeDelta;
        Vector3[] hitboxCorners = new Vector3[4];
        labelTextTransform.GetWorldCorners(hitboxCorners);
        Vector3 leftExtremity = hitboxCorners[0];
        incrementButtonTransform.GetWorldCorners(hitboxCorners);
        Vector3 rightExtremity = hitboxCorners[hitboxCorners.Length - 1];
        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so the width runs
        // from the label's left edge to the increment button's right edge, divided by xModifier.
        // For example, left -100 and right 300 with xModifier 2 give 200.
        calcHitboxTransform.x = (rightExtremity.x - leftExtremity.x) * (1f / (float)xModifier);
        hitboxTransform.sizeDelta = calcHitboxTransform;
    }

    #region Internal Logic

    void RegisterLeftRightButtonCommands()
    {
        // Decrement listeners keep the default negative = true and increment listeners pass false.
        // Both a first confirm and a repeated confirm step the value.
        decrementButton.OnSelectionConfirmed.AddListener(
            (btn, playerIndex) => OnButtonsSelectConfirmed(btn, playerIndex));

        decrementButton.OnReselectionConfirmed.AddListener(
            (btn, playerIndex, isMouseInput) => OnButtonsSelectConfirmed(btn, playerIndex));

        incrementButton.OnSelectionConfirmed.AddListener(
            (btn, playerIndex) => OnButtonsSelectConfirmed(btn, playerIndex, false));

        incrementButton.OnReselectionConfirmed.AddListener(
            (btn, playerIndex, isMouseInput) => OnButtonsSelectConfirmed(btn, playerIndex, false));
    }

    void SetButtonsState()
    {
        if (wrapValue) { return; }

        incrementButton.Enable(0.5f);
        decrementButton.Enable(0.5f);

        // EPSILON absorbs float error near the minimum after fractional steps.
        if (_value <= slider.minValue + Constants.EPSILON)
        {
            decrementButton.Disable(0.5f);
        }
        if (_value >= slider.maxValue)
        {
            incrementButton.Disable(0.5f);
        }
    }

    void OnButtonsSelectConfirmed(UIButton btn, int playerIndex, bool negative = true)
    {
        if (isTextSlider)
        {
            // Text mode moves one whole entry per press. With 3 entries and wrapping on,
            // decrementing from 0 gives -1, which wraps to 2, and incrementing from 2 gives 3,
            // which wraps to 0. Without wrapping the result is clamped to the range.
            _value = negative ? --_value : ++_value;
            if (wrapValue)
            {
                _value = negative 
                    ? _value < 0
                        ? textArray.Length - 1
                        : _value 
                    :_value >= textArray.Length
                        ? 0
                        :  _value;
            }
            else
            {
                _value = Mathf.Clamp(_value, slider.minValue, slider.maxValue);
            }
            int newValue = Mathf.RoundToInt(_value);
            Value = newValue;
            textDisplay.text = textArray[newValue];
        }
        else
        {
            Value = Value + (negative ? -incrementalStepValue : incrementalStepValue);
        }

        // Stored so that left/right navigation presses the buttons for the last player who used
        // them.
        interactedPlayerIndex = playerIndex;
    }
    #endregion

    #region UIButton Overrides
    public override Selectable FindSelectableOnLeft()
    {
        // Left/right navigation presses the matching button and returns null, so selection stays
        // on the slider instead of moving to a neighbour.
        decrementButton.SelectConfirm(interactedPlayerIndex, false);
        return null;
    }

    public override Selectable FindSelectableOnRight()
    {
        incrementButton.SelectConfirm(interactedPlayerIndex, false);
        return null;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        //  We dont want to press down in case we are just dragging mouse across
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        //  We dont want to press down in case we are just dragging mouse across
    }

    public override void SelectConfirm(int playerIndex, bool isMouseInput)
    {
        //  No confirm button, only directional buttons
    }

    public override void SelectionConfirmedHeld(int playerIndex, bool isMouseInput)
    {
        //  No confirm button, only directional buttons
    }

    public override void SelectionConfirmedHeldReleased(int playerIndex, bool isMouseInput)
    {
        //  No confirm button, only directional buttons
    }

    public override void DeselectConfirm()
    {
        //  No confirm button, only directional buttons
    }

    public override void OnMove(AxisEventData eventData)
    {
        //  Directional movements are considered button clicks here
    }
    #endregion
}
