/*
 * Reuses the base population, then hides the standard icon image and shows its sprite on a
 * separate player image.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerMapIcon : MapIcon
{
	public Image playerMapIconDisplay;

	public override void Populate(MapIconType iconType, GameEntity displayOwnerEntity)
	{
		base.Populate(iconType, displayOwnerEntity);

		displayIcon.enabled = false;
		playerMapIconDisplay.sprite = this.displayIcon.sprite;
	}
}
