/*
 * Stats panel for one player, matched by playerDisplayIndex, that previews the spell under
 * selection. Populate builds that player's spell slots and hooks mouse hover, exit and confirm on
 * each slot, and Vacate cleans them up. A preview fills in the localized name and description, the
 * level, the icon and a set of stat rows. The stat rows are drawn from a pool of StatsUIDisplay,
 * taking the first whose root is inactive.
 */
using System.Collections.Generic;
using ProjectStar.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MagicStatsPanel : UIInventoryStatsPanelBase
{
	public MagicGridController gridController;
	public List<StatsUIDisplay> genericBonusStatsTable = new List<StatsUIDisplay>();

	public Image spellItemIcon;
	public UIInventorySpellSlotsController spellSlotsController;

	protected override void Awake()
	{
		base.Awake();

		// Grid selection sets previewItem and ignores the level argument.
		gridController.onItemSelection.AddListener((spell, level) => previewItem = spell);
	}

	protected override void Populate(GameEntity playerEntity)
	{
		base.Populate(playerEntity);

		List<UIInventorySpellSlotElement> spellSlotElements = spellSlotsController.PopulateSpellSlots(playerEntity);
		spellSlotElements.ForEach(element =>
		{
			element.onMouseSelection.AddListener(PreviewCachedSpell);
			element.onMouseSelectionExit.AddListener(ShowNoSelectionBufferDisplay);
			element.onMouseSelectionConfirm.AddListener(MouseDeselectConfirmCachedSpell);
		});

	}

	protected override void Vacate()
	{
		base.Vacate();

		spellSlotsController.Cleanup();
	}

	public override void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
	{
		// Selection events from other players are ignored.
		if (playerID != playerDisplayIndex)
		{
			return;
		}
		base.OnPlayerUIButtonSelection(entity, playerID, button, isMouseInput);

		if (button != null && button.TryGetComponent<MagicGridCell>(out MagicGridCell magicCell))
		{
			PreviewCachedSpell(magicCell.cachedSpell);
		}
	}

	/// <summary>
	/// A null spell leaves the fields unchanged but still shows the selection root.
	/// </summary>
	private void PreviewCachedSpell(Spell cachedSpell)
	{
		if (cachedSpell != null)
		{
			SpellLevelConfigBase config = cachedSpell.spellLevelConfig;

			title.text = LocalizationTools.TranslateOrDefault(config.spellNameTerm, config.spellName);
			passiveDescription.text = LocalizationTools.TranslateOrDefault(config.spellDescriptionTerm, config.spellDescription);
			level.text = cachedSpell.level.currValue.ToString();

			// Preview itemIcon
			spellItemIcon.gameObject.SetActive(true);
			spellItemIcon.sprite = config.UISprite;

			UpdateSpellStatsBonus(cachedSpell);

			previewItem = cachedSpell;
		}

		ShowSelectionContentDisplayRoot();
	}

	/// <summary>
	/// A mouse confirm on a slot deselects the spell for the keyboard-and-mouse player's ID.
	/// </summary>
	private void MouseDeselectConfirmCachedSpell(Spell cachedSpell)
	{
		int kbmPlayerID = ControllerManager.Instance.GetKBMPlayerID();
		DeselectConfirmCachedItem(gridController, cachedSpell, kbmPlayerID);
	}

	/// <summary>
	/// Vacates every pooled row, then fills rows in order. MAGIC, DEF and STR rows always use the
	/// spell's elemental type, while heal and buff rows are added only when they apply.
	/// </summary>
	private void UpdateSpellStatsBonus(Spell spell)
	{
		// Reset current active stats
		genericBonusStatsTable.ForEach(item => item.Vacate());

		// Stat bonus effects
		int statBonus = GetStatMultiplier(spell, AttackStatFlags.MAGIC);
		GetAvailableStatDisplay().Populate(statBonus, spell.spellLevelConfig.elementalType, StatsUIDisplay.StatsDisplayType.Percentage, false, true);

		statBonus = GetStatMultiplier(spell, AttackStatFlags.DEF);
		GetAvailableStatDisplay().Populate(statBonus, spell.spellLevelConfig.elementalType, StatsUIDisplay.StatsDisplayType.Percentage, false, true);

		statBonus = GetStatMultiplier(spell, AttackStatFlags.STR);
		GetAvailableStatDisplay().Populate(statBonus, spell.spellLevelConfig.elementalType, StatsUIDisplay.StatsDisplayType.Percentage, false, true);


		// Healing
		if (spell.spellLevelConfig.IsHealingSpell())
		{
			statBonus = GetStatMultiplier(spell, AttackStatFlags.MAGIC);
			// The healing row reuses the MAGIC multiplier with a heal icon.
			GetAvailableStatDisplay().Populate(statBonus, StatsIconType.Heal, StatsUIDisplay.StatsDisplayType.Percentage, true);
		}

		// Buff stats effects
		BuffConfig buffConfig = spell.spellLevelConfig.GetBuffConfig();
		if (buffConfig)
		{
			// Both buff rows show the buff's percentageEffectiveness as given, not a level
			// multiplier.
			statBonus = buffConfig.buff.percentageEffectiveness;
			if (spell.spellLevelConfig.IsIncomingDamagePercentageReductionBuff())
			{
				GetAvailableStatDisplay().Populate(statBonus, StatsIconType.ShieldBuff, StatsUIDisplay.StatsDisplayType.Percentage, true);
			}
			if (spell.spellLevelConfig.IsCombatModifierBuff())
			{
				GetAvailableStatDisplay().Populate(statBonus, StatsIconType.DmgBuff, StatsUIDisplay.StatsDisplayType.Percentage, true);
			}
		}
	}

	private int GetStatMultiplier(Spell spell, AttackStatFlags attackStatFlag)
	{
		float spellAttackMultiplier = spell.GetCurrLevelAttackStatMultiplier(attackStatFlag);
		// Turns a multiplier into a rounded percentage. For example, 1.25 gives 125 and 0.333
		// gives 33.
		return Mathf.RoundToInt(spellAttackMultiplier * 100);
	}

	private StatsUIDisplay GetAvailableStatDisplay()
	{
		// List.Find returns null when every pooled row is already in use.
		return genericBonusStatsTable.Find(item => !item.displayRoot.activeInHierarchy);
	}

	protected override bool IsInvalidValidGridCellSelection(UIButton button)
	{
		return button == null || button.GetComponent<MagicGridCell>() == null;
	}

	protected override void PopulateSecondaryDetails()
	{
		if (isShowingSecondaryDetails && CanShowSecondaryDetailsPanel())
		{
			// The cast relies on previewItem being a Spell; CanShowSecondaryDetailsPanel only
			// checks that it is not null.
			SpellConfig spellConfig = (previewItem as Spell).spellConfig as SpellConfig;
			secondaryDetailsInfoDescription.text = LocalizationTools.TranslateOrDefault(spellConfig.secondarySpellDetails.translateID, spellConfig.secondarySpellDetails.content);
		}
	}

	protected override bool CanShowSecondaryDetailsPanel()
	{
		return previewItem != null;
	}
}
