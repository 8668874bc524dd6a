/*
 * Holds UI settings in one ScriptableObject: icon tables keyed by enums, image sizes, thresholds,
 * sprites, and game-over and tooltip messages. The lookup methods return null or zero values when
 * an entry is missing. For localization it works over four lists and one tooltip string.
 * GenerateLocalizedTerm fills in empty terms, GetLocalizedData exports term and text pairs, and
 * UpdateLocalizedContents writes translations back by term. RemoveGeneratedTerm clears every term,
 * so the next GenerateLocalizedTerm builds them all anew.
 */
using ProjectStar.Localization;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UIInfoConfig: ScriptableObject, ILocalizableData
{
	#region Info Tab Significant Data
	/// <summary>
	/// Closed, non-generic serializable subclass of UnitySerializedDictionary, so the table field
	/// below has a concrete declared type; the other dictionary classes in this file follow the
	/// same pattern.
	/// </summary>
	[System.Serializable]
	public class WeaponCapIconDict : UnitySerializedDictionary<WeaponType, Sprite>
	{ }
	#endregion // Info Tab Significant Data

	#region UI Stats Adjustment
	public List<StatsIconInfo> statsIconSpriteInfoTable = new List<StatsIconInfo>();
	public List<WeaponDetailsInfoText> weaponDetailsTable = new List<WeaponDetailsInfoText>();
	[System.Obsolete]
	public List<SpellsDetailsInfoText> spellDetailsTable = new List<SpellsDetailsInfoText>();
	/// <summary>
	/// A distance threshold along the view axis for map-marker edge indicators; its unit follows
	/// whatever code reads it.
	/// </summary>
	public float mapMarkerWorldScreenEdgeIndicatorZDistanceThreshold = 10;
	public WeaponCapIconDict weaponCapIconTable = new WeaponCapIconDict();
	#endregion // UI Stats Adjustment

	#region World UI Button
	[System.Serializable]
	public class WorldUIButtonIconDict : UnitySerializedDictionary<WorldUIButton.ButtonIcon, WorldUIButtonIconInfo>
	{ }
	public WorldUIButtonIconDict worldUIButtonIconTable = new WorldUIButtonIconDict();
	#endregion // World UI Button

	#region Emoji Icon
	[System.Serializable]
	public class EmojiIconDict : UnitySerializedDictionary<EmojiIconType, Sprite>
	{ }
	public EmojiIconDict emojiIconTable = new EmojiIconDict();
	public float playerAttachedEmojiHeight = 0.82f;
	#endregion // Emoji Icon

	#region Game Over
	public List<BasicLine> gameOverGenericMessages = new List<BasicLine> ();
	public List<GameOverAdviceInfo> gameOverSpecificMessages = new List<GameOverAdviceInfo>();
	#endregion // Game Over

	#region Tooltip
	[TextArea]
	public string enemyIconSpriteSheetTag;
	[TextArea]
	public string playerIconSpriteSheetTag;
	[TextArea]
	public string playerEquipmentCombinedIconSpriteSheetTag;
	[TextArea]
	public string equipmentIconSpriteSheetTag;
	[TextArea]
	public string arrowIconSpriteSheetTag;
	public Vector2 equipmentDefaultImageSize = new Vector2(150, 110);
	public Vector2 equipmentBodyImageSizeOverride = new Vector2(100, 100);
	public string tooltipGridCellEquippedMSG;
	public string tooltipGridCellEquippedMSGTerm;
	public List<UIInventoryTabDescriptionInfo> UIInventoryTabDescriptionInfoTable = new List<UIInventoryTabDescriptionInfo>();
	#endregion // Tooltip

	#region Global UI
	public float UIPanelMinFOVMultiplier = 0.8f;

	/// <summary>
	/// Scales UI panels between UIPanelMinFOVMultiplier at UIPanelMinFOV and 1 at the default
	/// camera FOV, based on the live virtual camera's lens.
	/// </summary>
	public float GetUIPanelFOVAdjustmentMultiplier()
	{
		float currFov = Contexts.sharedInstance.view.cameraRoot.value.virtualCam.m_Lens.FieldOfView;
		float maxFov = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.defaultCameraSettings.FOV;
		int minFov = UIPanelMinFOV;

		// Mathf.Lerp clamps this value to the range 0 to 1, so FOVs outside the range give the end
		// multipliers. For example, with a minimum of 38 and a default of 58, a current FOV of 48
		// gives 0.5, and the result is 0.9 with the 0.8 minimum multiplier.
		float lerping = (currFov - minFov) / (maxFov - minFov);
		return Mathf.Lerp(UIPanelMinFOVMultiplier, 1f, lerping);
    }
	/// <summary>
	/// Used by GetUIPanelFOVAdjustmentMultiplier above; C# field order does not affect that.
	/// </summary>
	public int UIPanelMinFOV = 38;
	#endregion // Global UI

	#region OTHERS
	public Sprite promptAddPlayerP2Sprite;

	public Sprite P1HandIcon;
	public Sprite PlayersHandIconCombined;
	public Sprite P1TooltipEquippedIcon;
	public Sprite P2TooltipEquippedIcon;
	public float inventoryPanelAllowOtherUserToggleDuration;

	public Sprite P1MagicMirrorEquipped;
	public Sprite P2MagicMirrorEquipped;
	#endregion // OTHERS

	/// <summary>
	/// Returns null when the emoji type has no entry in the table.
	/// </summary>
	public Sprite GetEmojiIcon(EmojiIconType iconType)
	{
		if (emojiIconTable.TryGetValue(iconType, out Sprite sprite))
			return sprite;		

		return null;
	}

	/// <summary>
	/// Both outputs are set to defaults first, so a missing entry yields a null sprite and a zero
	/// offset.
	/// </summary>
	public void GetWorldUIButtonIconInfo(WorldUIButton.ButtonIcon iconType, out Sprite sprite, out Vector2 offset)
	{
		sprite = null;
		offset = Vector2.zero;

		if (worldUIButtonIconTable.TryGetValue(iconType, out var info))
		{
			sprite = info.icon;
			offset = info.offset;
		}
	}

	public float worldUIButtonCameraScaleMinZThreshold = 10f;
	public float worldUIButtonCameraScaleMaxZThreshold = 100f;
	public float worldUIButtonCameraMaxScaleFactor = 2f;
	/// <summary>
	/// List.Find returns the first match, so with duplicate icon types the earliest entry wins; if
	/// there is none, null is returned.
	/// </summary>
	public Sprite GetStatsIconSprite(StatsIconType iconType)
	{
		var info = statsIconSpriteInfoTable.Find(item => item.iconType == iconType);
		if(info != null)
			return info.displaySprite;

		return null;
	}

	/// <summary>
	/// Returns the whole entry with the same first-match rule, or null.
	/// </summary>
	public StatsIconInfo GetStatsIconInfo(StatsIconType iconType)
	{
		var info = statsIconSpriteInfoTable.Find(item => item.iconType == iconType);
		if (info != null)
			return info;

		return null;
	}

	#region CUTSCENES
	public float skipVideoHoldButtonDuration = 2;
	public Color unlockedInventoryEquipmentExceedColor;
	#endregion // CUTSCENES

	public float focusDialoguePanelAboveCharacterHeightOffset = -0.2f;
	public float focusDialoguePanelBelowCharacterHeightOffset = 0.05f;

	public float playerHealthWarningLevelThreshold = 0.2f;

	#region ILocalizableData IMPLEMENTATION
	/// <summary>
	/// Only entries whose term is empty get a new one, so existing terms stay stable across runs.
	/// The prefix joins the category and this asset's name, followed by a per-table suffix.
	/// </summary>
	public void GenerateLocalizedTerm(string category)
	{
		for(int i = 0; i < weaponDetailsTable.Count; ++i)
		{
			var weaponInfo = weaponDetailsTable[i];
			if (string.IsNullOrEmpty(weaponInfo.weaponDetailsTerm))
			{
				// With category "UI" and an asset named "Config", the prefix passed to FreeTerm is
				// "UI/Config_WeaponDetails_", along with the table, the term selector and the
				// entry's index.
				weaponInfo.weaponDetailsTerm = LocalizationTools.FreeTerm(weaponDetailsTable, w => w.weaponDetailsTerm, string.Format("{0}/{1}_WeaponDetails_", category, name), i);
			}
		}

		for(int i = 0; i < gameOverGenericMessages.Count; ++i)
        {
			var info = gameOverGenericMessages[i];
			if(string.IsNullOrEmpty(info.translateID))
            {
				info.translateID = LocalizationTools.FreeTerm(gameOverGenericMessages, m => m.translateID, string.Format("{0}/{1}_GameOverGenericMessages_", category, name), i);
            }
        }

		for(int i = 0; i < gameOverSpecificMessages.Count; ++i)
        {
			var info = gameOverSpecificMessages[i];
			if(string.IsNullOrEmpty(info.content.translateID))
            {
				info.content.translateID = LocalizationTools.FreeTerm(gameOverSpecificMessages, m => m.content.translateID, string.Format("{0}/{1}_GameOverSpecificMessages_", category, name), i);
			}
        }

		if (string.IsNullOrEmpty(tooltipGridCellEquippedMSGTerm))
		{
			// Built directly without FreeTerm, for example "UI/Config_ToolTipGridCellEquipped".
			tooltipGridCellEquippedMSGTerm = category + '/' + name + "_ToolTipGridCellEquipped";
		}

		for (int i = 0; i < UIInventoryTabDescriptionInfoTable.Count; ++i)
		{
			var info = UIInventoryTabDescriptionInfoTable[i];
			if (string.IsNullOrEmpty(info.content.translateID))
			{
				info.content.translateID = LocalizationTools.FreeTerm(UIInventoryTabDescriptionInfoTable, t => t.content.translateID, string.Format("{0}/{1}_UIInventoryTabDescriptionInfo_", category, name), i);
			}
		}
	}
	/// <summary>
	/// Overwrites each entry's text when its term is found in the collection; entries whose term is
	/// absent keep their current text.
	/// </summary>
	public void UpdateLocalizedContents(IDictionary<string, string> collection)
	{
		for (int i = 0; i < weaponDetailsTable.Count; ++i)
		{
			var info = weaponDetailsTable[i];
			if (collection.TryGetValue(info.weaponDetailsTerm, out var translated))
			{
				info.weaponDetails = translated;
			}
		}

		for(int i = 0; i < gameOverGenericMessages.Count; ++i)
        {
			var info = gameOverGenericMessages[i];
			if(collection.TryGetValue(info.translateID, out var translatedContent))
            {
				info.content = translatedContent;
            }
        }

		for (int i = 0; i < gameOverSpecificMessages.Count; ++i)
		{
			// Here the term and text live on the nested content object, so that object is updated
			// rather than the list element.
			var info = gameOverSpecificMessages[i].content;
			if (collection.TryGetValue(info.translateID, out var translatedContent))
			{
				info.content = translatedContent;
			}
		}

		// A missing or empty key is skipped, so the current text is kept.
		if (!string.IsNullOrEmpty(tooltipGridCellEquippedMSGTerm) && collection.TryGetValue(tooltipGridCellEquippedMSGTerm, out var tooltipTranslated))
			tooltipGridCellEquippedMSG = tooltipTranslated;

		for(int i = 0; i < UIInventoryTabDescriptionInfoTable.Count; ++i)
        {
			var info = UIInventoryTabDescriptionInfoTable[i].content;
			if(collection.TryGetValue(info.translateID, out var translatedContent))
            {
				info.content = translatedContent;
			}
		}
	}
	/// <summary>
	/// Appends a pair for every entry in a fixed order, even when a term is still empty, so
	/// generate terms before exporting.
	/// </summary>
	public void GetLocalizedData(IList<LocalizedString> localizedStrings)
	{
		for (int i = 0; i < weaponDetailsTable.Count; ++i)
		{
			var weaponInfo = weaponDetailsTable[i];
			localizedStrings.Add(new LocalizedString(weaponInfo.weaponDetailsTerm, weaponInfo.weaponDetails));
		}

		for (int i = 0; i < gameOverGenericMessages.Count; ++i)
		{
			var info = gameOverGenericMessages[i];
			localizedStrings.Add(new LocalizedString(info.translateID, info.content));
		}

		for (int i = 0; i < gameOverSpecificMessages.Count; ++i)
		{
			var info = gameOverSpecificMessages[i].content;
			localizedStrings.Add(new LocalizedString(info.translateID, info.content));
		}

		localizedStrings.Add(new LocalizedString(tooltipGridCellEquippedMSGTerm, tooltipGridCellEquippedMSG));

		for (int i = 0; i < UIInventoryTabDescriptionInfoTable.Count; ++i)
		{
			var info = UIInventoryTabDescriptionInfoTable[i].content;
			localizedStrings.Add(new LocalizedString(info.translateID, info.content));
		}
	}
	/// <summary>
	/// Resets every term this asset generates to empty, so a later GenerateLocalizedTerm
	/// regenerates all of them.
	/// </summary>
	public void RemoveGeneratedTerm()
	{
		for (int i = 0; i < weaponDetailsTable.Count; ++i)
		{
			weaponDetailsTable[i].weaponDetailsTerm = string.Empty;
		}

		for (int i = 0; i < gameOverGenericMessages.Count; ++i)
		{
			gameOverGenericMessages[i].translateID = string.Empty;
		}

		for (int i = 0; i < gameOverSpecificMessages.Count; ++i)
		{
			gameOverSpecificMessages[i].content.translateID = string.Empty;
		}

		tooltipGridCellEquippedMSGTerm = string.Empty;

		for (int i = 0; i < UIInventoryTabDescriptionInfoTable.Count; ++i)
		{
			UIInventoryTabDescriptionInfoTable[i].content.translateID = string.Empty;
		}
	}
	#endregion // ILocalizableData IMPLEMENTATION
}
