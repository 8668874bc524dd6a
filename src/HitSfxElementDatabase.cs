/*
 * Looks up the hit sound for an element; false means the element has no entry and sound is left at
 * its default.
 */
using UnityEngine;

public class HitSfxElementDatabase : AddressableSingletonScriptableObject<HitSfxElementDatabase>
{
    [System.Serializable]
    public class ElementSfxDict : UnitySerializedDictionary<ElementalType, SoundData> { }
    [SerializeField]
    private ElementSfxDict dictionary;

    public bool TryGetHitSfx(ElementalType elementType, out SoundData sound)
    {
        if (!dictionary.TryGetValue(elementType, out sound))
            return false;

        return true;
    }
}
