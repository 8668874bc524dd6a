/*
 * Every frame, widens the grid's cell width to the widest active element, never going below the
 * width captured at Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatsBonusRootSpacingAdjustController : MonoBehaviour
{
    public GridLayoutGroup layoutGroup;
    public List<RectTransform> displayElements = new List<RectTransform>();
    private float minCellWidth;
    private Canvas parentCanvas;

    private void Start()
    {
        parentCanvas = GetComponentInParent<Canvas>();
        // The inspector cell width becomes the lower bound for all later resizing.
        minCellWidth = layoutGroup.cellSize.x;
    }

    private void Update()
    {
        RefreshSpacing();
    }

    private void RefreshSpacing()
    {
        // Skipped while the parent canvas is missing or disabled, so a hidden canvas keeps its
        // last width.
        if (parentCanvas == null || parentCanvas.enabled == false)
        {
            return;
        }

        var maxValue = 0f;
        foreach (RectTransform item in displayElements)
        {
            if (item.gameObject.activeInHierarchy)
            {
                if (item.sizeDelta.x >= maxValue)
                {
                    maxValue = item.sizeDelta.x;
                }
            }
        }

        var cellSize = layoutGroup.cellSize;
        // Example: active widths of 80 and 120, an inactive width of 200, and a minimum of 100
        // give 120.
        cellSize.x = Mathf.Max(maxValue, minCellWidth);
        layoutGroup.cellSize = cellSize;
    }
}
