using UnityEngine;

/// <summary>
/// Keys are to be used by localizers
/// Values(Rich Texts) are replaced when a localized UI is instantiated.
/// </summary>
[System.Serializable]
public class RichTextTagDatabase : AddressableSingletonScriptableObject<RichTextTagDatabase>
{
    [System.Serializable]
    public class RichTextTagDict : UnitySerializedDictionary<string, string> { }

    /// <summary>
    /// The three NG+ tags are separate fields, not entries in the dictionary.
    /// </summary>
    public string NGPlusPopupLevelTag;
    public string highestNGPlusTag;
    public string currentNGPlusTag;

    public RichTextTagDict dictionary = new RichTextTagDict();
}
