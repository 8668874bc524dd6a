/*
 * Each frame, also in edit mode, resizes the background rect to its content's preferred size,
 * clamped to the min and max width and height. The controller rect is held at the maximum size.
 * The preferred size comes from the layout group, or in manual mode from the text plus the group's
 * padding.
 */
using UnityEngine;
using TMPro;

[ExecuteInEditMode]
public class TextPanelLayoutController : MonoBehaviour
{
    [Range(0, 2000)] public float minHeight = 450;

    [Range(0, 2000)] public float maxHeight = 750;

    [Range(0, 2000)] public float minWidth = 450;

    [Range(0, 2000)] public float maxWidth = 750;

    [Tooltip("To fix the stuttering of cos dialogue, force the panel to resize based on manual calculation")]
    public bool manualCalculationsAutoResize = false;

    [TextArea]
    public string inputContent;

    public TextMeshProUGUI inputText;

    [Header("Prefab References")]
    public RectTransform controllerRectTransform;

    public UnityEngine.UI.LayoutGroup contentGroup;
    public RectTransform panelBG;

    /// <summary>
    /// Raising the minimum to or past the maximum pulls the maximum up with it: min 800 against max
    /// 750 sets max to 800. Returns true in every case.
    /// </summary>
    private bool ValidateMinHeight(float value)
    {
        if (value >= maxHeight)
        {
            maxHeight = value;
        }

        return true;
    }

    /// <summary>
    /// Lowering the maximum to or below the minimum pulls the minimum down with it.
    /// </summary>
    private bool ValidateMaxHeight(float value)
    {
        if (value <= minHeight)
        {
            minHeight = value;
        }

        return true;
    }

    private bool ValidateMinWidth(float value)
    {
        if (value >= maxWidth)
        {
            maxWidth = value;
        }

        return true;
    }

    private bool ValidateMaxWidth(float value)
    {
        if (value <= minWidth)
        {
            minWidth = value;
        }

        return true;
    }


    private void Update()
    {
        Vector2 rectSize = panelBG.sizeDelta;
        // Manual mode example: text width 600 with padding 20 on each side gives 640.
        float desiredWidth = manualCalculationsAutoResize
            ? inputText.preferredWidth + contentGroup.padding.left + contentGroup.padding.right
            : contentGroup.preferredWidth;
        float desiredHeight = manualCalculationsAutoResize
            ? inputText.preferredHeight + contentGroup.padding.top + contentGroup.padding.bottom
            : contentGroup.preferredHeight;
        // A preferred width of 300 clamps to 450, and 900 clamps to 750.
        rectSize.x = Mathf.Clamp(desiredWidth, minWidth, maxWidth);
        rectSize.y = Mathf.Clamp(desiredHeight, minHeight, maxHeight);
        panelBG.sizeDelta = rectSize;
        controllerRectTransform.sizeDelta = new Vector2(maxWidth, maxHeight);
    }
}
