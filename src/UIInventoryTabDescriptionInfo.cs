/*
 * Links an inventory tab type to its description content line.
 */
using ProjectStar;
using UnityEngine;

[System.Serializable]
public class UIInventoryTabDescriptionInfo
{
    public BasicLine content;

    public GenericTabType tabLink;
}
