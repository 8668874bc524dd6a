/*
 * Applies zone-specific sprites and a shared material to a chest's sprite renderers, using the
 * chest type that ChestData sets, and does so only in play mode.
 */
using UnityEngine;

public class ChestSkin : BaseSkin
{
    public SpriteRenderer topFront;
    public SpriteRenderer topBack;
    public SpriteRenderer bottomFront;
    public SpriteRenderer bottomBack;
    public SpriteRenderer innerFront;
    public SpriteRenderer innerBack;
    public SpriteRenderer AO;
    public SpriteRenderer waterReflection;

    [HideInInspector] public ChestData.ChestType chestType;

    /// <summary>
    /// In edit mode this does nothing, so the sprites assigned in the scene stay visible.
    /// </summary>
    public override void UpdateSkin()
    {
        if (Application.isPlaying)
        {
            base.UpdateSkin();
        }
    }

    private void SwapSkinSpriteHelper(ChestSkinInfo skinInfo)
    {
        if (skinInfo != null)
        {
            topFront.sprite = skinInfo.top_front;
            topBack.sprite = skinInfo.top_back;
            bottomFront.sprite = skinInfo.bottom_front;
            bottomBack.sprite = skinInfo.bottom_back;
            innerFront.sprite = skinInfo.inner_front;
            innerBack.sprite = skinInfo.inner_back;
            AO.sprite = skinInfo.AO;
        }
    }

    /// <summary>
    /// Looks up skin info by zone and chest type. When no entry exists, neither materials nor
    /// sprites change. The water reflection is optional and gets only the material, never a sprite.
    /// </summary>
    protected override void SwapSkin(ZoneType zone, Material targetMat)
    {
        ChestSkinInfo skinInfo = AddressableSingletonScriptableObject<SkinInfoData>.Instance.GetChestskinInfo(zone, chestType);

        if (skinInfo != null)
        {
            topFront.material = targetMat;
            topBack.material = targetMat;
            bottomFront.material = targetMat;
            bottomBack.material = targetMat;
            innerFront.material = targetMat;
            innerBack.material = targetMat;
            AO.material = targetMat;

            if (waterReflection != null)
            {
                waterReflection.material = targetMat;
            }

            SwapSkinSpriteHelper(skinInfo);
        }
    }
}

public class ChestSkinHelper
{
}
