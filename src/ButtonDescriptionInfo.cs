/*
 * Serializable button description text paired with its term string.
 */
using ProjectStar;

[System.Serializable]
public class ButtonDescriptionInfo
{
    [UnityEngine.TextArea] public string description;
    public string descriptionTerm;
}
