/*
 * Swaps the main and glow sprites for the zone's skin entry when one exists, and applies the
 * target material to both renderers either way.
 */
using UnityEngine;

public class ExpSkin : BaseSkin
{
    public SpriteRenderer main, glow;

    protected override void SwapSkin(ZoneType zone, Material targetMat)
    {
        ExpSkinInfo info = AddressableSingletonScriptableObject<SkinInfoData>.Instance.GetExpSkin(zone);

        if (info != null)
        {
            main.sprite = info.main;
            glow.sprite = info.glow;
        }

        main.sharedMaterial = targetMat;
        glow.sharedMaterial = targetMat;
    }
}
