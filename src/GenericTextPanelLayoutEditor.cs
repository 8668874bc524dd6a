/*
 * Edit-mode helper that previews a text panel's layout. While not playing, each Update copies the
 * width and height limits and the sample text into the layout components. In play mode the
 * component removes itself in Awake. The Validate helpers pull the opposite bound along, so min
 * never passes max.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[ExecuteInEditMode]
public class GenericTextPanelLayoutEditor : MonoBehaviour
{
    public bool fixedWidth = false;
    public bool fixedHeight = false;

    [TextArea]
    public string inputContent;
    [Range(0, 2000)]
    public float minHeight = 450;
    [Range(0, 2000)]
    public float maxHeight = 750;
    [Range(0, 2000)]
    public float minWidth = 450;
    [Range(0, 2000)]
    public float maxWidth = 750;

    [Header("Prefab References")]
    public RectTransform layoutRoot;

    public LayoutElement layoutRootContentLayoutElement;
    public LayoutElement panelBGLayoutElement;
    public VerticalLayoutGroup panelBGLayoutGroup;
    public TextMeshProUGUI content;

    bool ValidateMinHeight(float value)
    {
        // If the min reaches the max, the max is raised to match; the function always returns
        // true.
        if (value >= maxHeight)
            maxHeight = value;

        return true;
    }

    bool ValidateMaxHeight(float value)
    {
        // If the max drops to the min, the min is lowered to match.
        if (value <= minHeight)
            minHeight = value;

        return true;
    }

    bool ValidateMinWidth(float value)
    {
        if (value >= maxWidth)
            maxWidth = value;

        return true;
    }

    bool ValidateMaxWidth(float value)
    {
        if (value <= minWidth)
            minWidth = value;

        return true;
    }

    void Awake()
    {
        if (Application.isPlaying)
        {
            // Destroys only this component, not the GameObject it sits on.
            Destroy(this);
        }
    }

    void Update()
    {
        if (!Application.isPlaying)
        {
            // A fixed size collapses the minimum onto the maximum.
            if (fixedWidth)
            {
                minWidth = maxWidth;
            }
            if (fixedHeight)
            {
                minHeight = maxHeight;
            }

            // With a fixed height the layout group stops controlling child heights.
            panelBGLayoutGroup.childControlHeight = !fixedHeight;

            // Only the width is set here; the height keeps its current value.
            layoutRoot.sizeDelta = new Vector2(maxWidth, layoutRoot.sizeDelta.y);
            panelBGLayoutElement.minWidth = minWidth;
            layoutRootContentLayoutElement.preferredHeight = maxHeight;
            panelBGLayoutElement.minHeight = minHeight;
            content.text = inputContent;
        }
    }
}
