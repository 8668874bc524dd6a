/*
 * Fills one stats icon slot with a sprite and tint looked up from the game config's UI info. The
 * slot is only shown and marked occupied when a sprite is found; Vacate hides it and clears the
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * resolves the stats icon texture and color data into Image Component
 */
[RequireComponent(typeof(Image))]
public class DynamicStatsIconColor : MonoBehaviour
{
    public StatsIconType statsIconType;
    public Image displaySprite;

    public bool occupied { get; private set; }
    
    public void Vacate()
    {
        occupied = false;
        this.gameObject.SetActive(false);
    }

    public void UpdateSprite(StatsIconType iconType)
    {
        Sprite displayIcon = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.GetStatsIconSprite(iconType);

        // With no sprite, the slot keeps its previous visibility, occupied state and sprite, but
        // the type and color are still updated below.
        if (displayIcon != null)
        {
            this.gameObject.SetActive(true);
            occupied = true;
            displaySprite.sprite = displayIcon;
        }

        statsIconType = iconType;
        UpdateColor();
    }

    private void UpdateColor()
    {
        // White is the fallback tint when the type has no icon info.
        displaySprite.color = Color.white;
        StatsIconInfo iconInfo = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.GetStatsIconInfo(statsIconType);
        if (iconInfo != null)
        {
            displaySprite.color = iconInfo.color;
        }
    }
}
