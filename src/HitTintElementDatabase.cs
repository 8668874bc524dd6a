/*
 * Maps elements to hit tint colours and adds fixed colours for shield hits, the pre-flash and
 * enemy deaths. GetTintColor falls back to defaultTint for elements not listed.
 */
using UnityEngine;

public class HitTintElementDatabase : AddressableSingletonScriptableObject<HitTintElementDatabase>
{
    [System.Serializable]
    public class ElementTintDict : UnitySerializedDictionary<ElementalType, Color> { }
    [SerializeField]
    private ElementTintDict dictionary;

    public Color defaultTint;
    public Color preFlashHitTintColor;
    public Color hitShieldTintColor;
    public Color enemyDeathHitTintColor;

    public Color GetTintColor(ElementalType elementType)
    {
        if (!dictionary.TryGetValue(elementType, out Color hitTint))
            return defaultTint;
        return hitTint;
    }
}
