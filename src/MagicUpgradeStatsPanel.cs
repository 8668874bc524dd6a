/*
 * Stats panel for spell upgrades. PreviewItem swaps in the preview level's description only when
 * the item can be upgraded to that level. UpdateStats works out a percentage for the current and
 * preview levels. Each starts from the spell's magic attack multiplier, and a level whose config
 * has a buff config uses that buff's percentageEffectiveness instead. The icon follows the kind of
 * the current level's config, and a change indicator is shown only when the rounded values differ
 * and the spell is not maxed.
 */
using TMPro;
using UnityEngine;

public class MagicUpgradeStatsPanel : UpgradeStatsPanelBase {
    public StatsUIDisplay magicMultiplierStatBonusInfo;

    public override void PreviewItem(InventoryItemBase item, int currLevel, int previewLevel) {
        base.PreviewItem(item, currLevel, previewLevel);
       
        if(item.CanBeUpgradedTo(previewLevel))
            this.passiveDescription.text = item.GetItemDescription(previewLevel);
    }

    public override void UpdateStats(InventoryItemBase item, int currLevel, int previewLevel) {
        // SPELL
        if (item is Spell spell) {
            var spellConfig = spell.spellConfig;
            bool showStatChange = !spell.level.valueIsMaxed;
            var iconType = StatsIconType.Magic;

            // PERCENTAGE EFFECTIVENESS
            float buffEffectiveness = SpellFormula.GetSpellAttackStatMultiplier(spellConfig, AttackStatFlags.MAGIC, currLevel) * 100f;
            float previewEffectiveness = SpellFormula.GetSpellAttackStatMultiplier(spellConfig, AttackStatFlags.MAGIC, previewLevel) * 100f;

            var originalSpellLevelConfigBase = spellConfig.GetConfigAtLevel(currLevel);
            var previewSpellLevelConfigBase = spellConfig.GetConfigAtLevel(previewLevel);

            if (originalSpellLevelConfigBase) {
                var buff = originalSpellLevelConfigBase.GetBuffConfig();

                if (buff) {
                    buffEffectiveness = buff.buff.percentageEffectiveness;
                }
            }

            if (previewSpellLevelConfigBase) {
                var buff = previewSpellLevelConfigBase.GetBuffConfig();

                if (buff) {
                    previewEffectiveness = buff.buff.percentageEffectiveness;
                }
            }

            int percentageEffectivenessVal = Mathf.RoundToInt(buffEffectiveness);
            int previewPercentageEffectivenessVal = Mathf.RoundToInt(previewEffectiveness);
            // Compared after rounding: 124.6 and 125.2 both give 125, so no change is shown.
            bool previewed = percentageEffectivenessVal != previewPercentageEffectivenessVal;

            // Checked in order, so healing wins over shield and shield over damage buff; if none
            // match, the Magic icon stays.
            if (originalSpellLevelConfigBase.IsHealingSpell()) {
                iconType = StatsIconType.Heal;
            }
            else if (originalSpellLevelConfigBase.IsIncomingDamagePercentageReductionBuff()) {
                iconType = StatsIconType.ShieldBuff;
            } 
            else if (originalSpellLevelConfigBase.IsCombatModifierBuff()) {
                iconType = StatsIconType.DmgBuff;
            } 

            var c = magicMultiplierStatBonusInfo.Populate(percentageEffectivenessVal, iconType, StatsUIDisplay.StatsDisplayType.Percentage, false);

            if (previewed && showStatChange) {
                c.ShowLevelStatChange(percentageEffectivenessVal, previewPercentageEffectivenessVal);
            }
        }
    }
}
