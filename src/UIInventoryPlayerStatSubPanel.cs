/*
 * Shows one player stat as text, with an optional coloured bracket value and an up or down arrow
 * with a signed net change. Each public update calls Reset first, then UpdateValueHelper writes
 * the text and colours. The arrow's rotation and visibility are shared state across calls, so each
 * update must begin from the cleared state.
 */
using DG.Tweening;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIInventoryPlayerStatSubPanel : MonoBehaviour
{
    public Color defaultColor;
    public Color incColor;
    public Color decColor;

    public TextMeshProUGUI displayValue;
    public TextMeshProUGUI netChangeValue;
    public Image incDecArrow;

    /// <summary>
    /// Builds "value" or "value [mathValue]" using TextMeshPro rich-text colour tags. The bracket
    /// appears when forced, or when showNegativeBracketValue is set and mathValue is zero or below.
    /// A forced bracket uses defaultColor and a negative one uses decColor; displayColor only tints
    /// the arrow and the net-change text.
    /// </summary>
    private void UpdateValueHelper(int value, int mathValue, Color displayColor, bool showNegativeBracketValue, bool forceShowBracket = false)
    {
        StringBuilder valueSb = new StringBuilder("");
        valueSb.Append(value.ToString());

        if ((showNegativeBracketValue && mathValue <= 0) || forceShowBracket)
        {
            Color bracketColor = decColor;
            if (forceShowBracket)
                bracketColor = defaultColor;

            valueSb.Append(" ");
            valueSb.Append("<color=#");
            valueSb.Append(ColorUtility.ToHtmlStringRGB(bracketColor));
            valueSb.Append(">");

            valueSb.Append("[");
            valueSb.Append(mathValue.ToString());
            valueSb.Append("]");

            valueSb.Append("</color>");
        }

        displayValue.text = valueSb.ToString();
        incDecArrow.color = displayColor;
        netChangeValue.color = displayColor;
    }

    public void HideNetChangeDisplay()
    {
        netChangeValue.gameObject.SetActive(false);
    }

    /// <summary>
    /// Always shows "curr [max]" in defaultColor with no arrow or net change; for example 30 and
    /// 100 give "30 [100]".
    /// </summary>
    public void UpdateCurrMaxValue(int currValue, int maxValue)
    {
        Reset();
        Color displayColor = defaultColor;

        netChangeValue.gameObject.SetActive(false);

        UpdateValueHelper(currValue, maxValue, displayColor, false, true);
    }

    /// <summary>
    /// The sign of valueDiff picks the colour and the arrow direction; a zero diff hides both the
    /// arrow and the net-change text. Negative numbers already carry their minus sign, so only
    /// positives get a "+" added.
    /// </summary>
    public void UpdateValue(int value, int valueDiff, int? minClampValue, bool showNegativeBracketValue, bool forceShowBracket = false)
    {
        Reset();
        Color displayColor = defaultColor;

        if (valueDiff > 0)
        {
            displayColor = incColor;
            netChangeValue.text = "+" + valueDiff.ToString();
        }
        else if (valueDiff < 0)
        {
            displayColor = decColor;
            incDecArrow.transform.rotation = Quaternion.Euler(0, 0, 180f);
            netChangeValue.text = valueDiff.ToString();
        }

        netChangeValue.gameObject.SetActive(valueDiff != 0);
        incDecArrow.gameObject.SetActive(valueDiff != 0);

        // With a minimum, the shown value becomes max(value, min), and mathValue becomes the
        // minimum, or value when value is negative. For example, value -3 and min 0 show "0 [-3]"
        // when negative brackets are enabled; value 5 and min 0 show "5 [0]".
        int clampedValue = value;
        int mathValue = value;
        if (minClampValue != null)
        {
            mathValue = minClampValue.Value;
            if (value < 0)
            { 
                mathValue = value;
            }
            clampedValue = Mathf.Clamp(value, minClampValue.Value, value);
        }

        UpdateValueHelper(clampedValue, mathValue, displayColor, showNegativeBracketValue, forceShowBracket);
    }

    /// <summary>
    /// UpdateValue rotates the arrow 180 degrees for decreases. Without this reset, a later
    /// increase would still point down.
    /// </summary>
    public void Reset()
    {
        incDecArrow.gameObject.SetActive(false);
        incDecArrow.transform.rotation = Quaternion.Euler(0, 0, 0);
    }
}
