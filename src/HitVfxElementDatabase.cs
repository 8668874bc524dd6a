/*
 * Maps elements to hit effect prefabs. TryGetHitVfx has no fallback and returns false for elements
 * not listed, leaving the choice among the physical, magic, weak and death defaults to the caller.
 */
using UnityEngine;

public class HitVfxElementDatabase : AddressableSingletonScriptableObject<HitVfxElementDatabase>
{
    [System.Serializable]
    public class ElementVfxDict : UnitySerializedDictionary<ElementalType, GameObject> { }
    [SerializeField]
    private ElementVfxDict dictionary;

    public GameObject defaultPhysicalHitVfx;
    public GameObject defaultMagicHitVfx;
    public GameObject defaultWeakHitVfx;
    public GameObject enemyDeathHitVfx;

    public bool TryGetHitVfx(ElementalType elementType, out GameObject vfxObj)
    {
        if (!dictionary.TryGetValue(elementType, out vfxObj))
            return false;

        return true;
    }
}
