/*
 * Fits a UI panel to the screen's safe area once at start by turning the safe rectangle's pixel
 * corners into normalized anchors.
 */
using UnityEngine;

public class SafeArea : MonoBehaviour
{
    [SerializeField] private RectTransform canvas;
    [SerializeField] private RectTransform panel;

    Rect lastSafeArea = new Rect(0, 0, 0, 0);

    Rect GetSafeArea()
    {
        return Screen.safeArea;
    }

    // Start is called before the first frame update
    void Start()
    {
        Rect safeArea = GetSafeArea();

        //Do it only if changed
        if (safeArea != lastSafeArea) {

            ApplySafeArea(safeArea);
        }
    }

    void ApplySafeArea(Rect area)
    {
        var anchorMin = area.position;
        var anchorMax = area.position + area.size;
        // Example: on a 1000×2000 screen, a safe area at (0, 100) sized 1000×1800 gives anchors
        // (0, 0.05) to (1, 0.95).
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;
        panel.anchorMin = anchorMin;
        panel.anchorMax = anchorMax;
        lastSafeArea = area;
    }
}
