/// <summary>
/// Alpha and scale a UI element tweens to when it is selected or deselected.
/// </summary>
[System.Serializable]
public struct UIElementSelectionInfo
{
    public float alpha;
    public float scale;
}
