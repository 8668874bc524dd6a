/*
 * Applies the zone's gold skin sprites to the main and glow renderers, then sets both renderers'
 * shared material to the given one.
 */
using UnityEngine;

[System.Serializable]
public class GoldSkin : BaseSkin
{
	public SpriteRenderer main;
	public SpriteRenderer glow;

	protected override void SwapSkin(ZoneType zone, Material targetMat)
    {
		var mainTexReplaceInfo = AddressableSingletonScriptableObject<SkinInfoData>.Instance.GetGoldSkin(zone);
		// If the zone has no gold skin entry, the sprites stay as they are, but the material below
		// is still swapped.
		if (mainTexReplaceInfo != null)
		{
			main.sprite = mainTexReplaceInfo.main;
			glow.sprite = mainTexReplaceInfo.glow;
		}

		main.sharedMaterial = targetMat;
		glow.sharedMaterial = targetMat;

	}
}
