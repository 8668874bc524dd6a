/*
 * Swaps a barrel's sprites to its zone's skin and applies the given material to both renderers.
 */
using UnityEngine;

public class BarrelSkin : BaseSkin
{
    public SpriteRenderer main;
    public SpriteRenderer shadow;

    protected override void SwapSkin(ZoneType zone, Material targetMat)
    {
        BarrelSkinInfo skin = AddressableSingletonScriptableObject<SkinInfoData>.Instance.GetBarrelSkinInfo(zone);
        if (skin != null) 
        { 
            main.sprite = skin.main;
            shadow.sprite = skin.AO;
        }
        // The material is applied even when the zone has no skin info, in which case the old
        // sprites stay.
        main.sharedMaterial = targetMat; 
        shadow.sharedMaterial = targetMat;
    }
}
