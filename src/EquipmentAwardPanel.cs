/*
 * Displays an award for a piece of equipment or a spell, with a level counter and stat counters
 * that roll from old to new values. OnDisplayDataSet fills in the image, name, description and
 * open-inventory prompt. Show then sets every rollup to its starting value and picks one stat
 * group. Non-weapon equipment gets health, strength, magic and defence. Weapons and ship spells
 * get damage, and other spells get one row per entry in spellStatsRollupInfoTable. When the intro
 * reaches OnPreShowCompleted, the rollups play toward the new level, and base completion waits for
 * the level rollup. From Show until HideOutro, the prompt pulses on a loop that ignores time
 * scale.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Gardaro;
using ProjectStar.Data;
using ProjectStar.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentAwardPanel : UIPanelDynamicData<EquipmentAwardUIInfo>
{
    public Image equipmentImage;
    public TextMeshProUGUI equipmentName;
    public TextMeshProUGUI levelHeader;
    public TextMeshProUGUI equipmentPassiveDescription;
    public TextMeshProUGUI pressToOpenInventory;
    public GameObject divider;

    [Header(" [ Rollup assets ]")]
    public SimpleRollup levelRollup;
    
    [Header(" [ Equipment Stats ]")]
    public SimpleRollup healthRollup;
    public SimpleRollup strengthRollup;
    public SimpleRollup magicRollup;
    public SimpleRollup defenceRollup;
    
    [Serializable]
    public class SpellStatsRollUpInfo
    {
        public SimpleRollup rollup;
        public AttackStatFlags attackStatFlagType;
        public DynamicStatsIconColor dynamicIcon;
        public GameObject displayRoot;
    }
    
    /// <summary>
    /// One row per spell attack stat flag, each with its own rollup, icon and root to hide when the
    /// value is zero.
    /// </summary>
    public List<SpellStatsRollUpInfo> spellStatsRollupInfoTable = new List<SpellStatsRollUpInfo>();

    public GameObject statsBonusRoot;
    public GameObject healthRollupRoot;
    public GameObject strengthRollupRoot;
    public GameObject magicRollupRoot;
    public GameObject defenceRollupRoot;
    
    [Header(" [ DMG Stats ]")]
    public GameObject dmgRollupRoot;
    public StatsUIDisplay dmgStatsUIDisplay;
    public SimpleRollup dmgRollup;

    [Header(" [ Spell Stats ]")]
    public GameObject spellsElementalStatsRoot;
    
    [Header("[ Misc ]")]
    public GameObject ShipStripBanner;
    public SoundData appearSfx;
    public SoundData disappearSfx;
    public PageArrow pageArrow;

    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);

        entity.AddEquipmentAwardPanel(this);
        // Stores the canvas's current local scale on the entity next to the panel link.
        entity.AddScaleCache(entity.canvas.value.transform.localScale);
    }

    protected override void OnDisplayDataSet()
    {
        equipmentImage.sprite = cachedDisplayData.displaySprite;
        // Starts from the sprite's native size. If the image has a LayoutElement, its preferred
        // size comes from config instead, and BODY parts use a separate override size.
        equipmentImage.SetNativeSize();
        if (equipmentImage.TryGetComponent(out LayoutElement layoutElement))
        {
            var uiConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig;
            layoutElement.preferredWidth = uiConfig.equipmentDefaultImageSize.x;
            layoutElement.preferredHeight = uiConfig.equipmentDefaultImageSize.y;

            var itemData = cachedDisplayData.targetEquipmentItemData;
            if (itemData != null && itemData.partType == EquipmentPartType.BODY)
            {
                layoutElement.preferredWidth = uiConfig.equipmentBodyImageSizeOverride.x;
                layoutElement.preferredHeight = uiConfig.equipmentBodyImageSizeOverride.y;
            }
        }

        equipmentName.text = cachedDisplayData.name.content;

        if (cachedDisplayData.levelHeader != null)
        {
            levelRollup.gameObject.SetActive(true);
            levelHeader.text = cachedDisplayData.levelHeader.content;
        }
        else
        {
            levelRollup.gameObject.SetActive(false);
        }

        equipmentPassiveDescription.text = cachedDisplayData.passiveAbilityDescription.content;
        // Sprite tags are resolved for the interactor ID, which is the chest interactor's player
        // when one exists (see GetInteractorID).
        equipmentPassiveDescription.text = RichTextSpriteHelper.ReplaceRichTextSpriteTags(equipmentPassiveDescription.text, GetInteractorID());

        // Falls back to the text already on the component when the prompt term has no translation.
        string basePressToOpenInventoryMessage = $"{LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.PROMPT_OPENINVENTORY, pressToOpenInventory.text)}";

        pressToOpenInventory.text = basePressToOpenInventoryMessage;
        
        // Runs after the levelHeader check, so it has the final say on whether the level rollup is
        // visible. Ship blueprints and ship spells hide it and show the ship banner instead.
        if (cachedDisplayData.targetEquipmentItemData is ShipBlueprintItemData 
            || (cachedDisplayData.targetSpellConfig != null && cachedDisplayData.targetSpellConfig is ShipSpellConfig))
        {
            levelRollup.gameObject.SetActive(false);
            ShipStripBanner.SetActive(true);
        }
        else
        {
            levelRollup.gameObject.SetActive(true);
            ShipStripBanner.SetActive(false);
        }

    }

    protected override void OnPreShowCompleted()
    {
        // No level change to animate: a current level of 0 means a first award, and an equal level
        // means nothing changed. Completion is signalled at once.
        if (cachedDisplayData.currLevel == 0 || cachedDisplayData.currLevel == cachedDisplayData.newLevel)
        {
            base.OnPreShowCompleted();
            return;
        }
        
        // Base completion is passed as the callback, so the panel finishes its pre-show only when
        // the level counter ends. The stat rollups below start alongside it and are not awaited.
        levelRollup.Play(cachedDisplayData.newLevel, cachedDisplayData.currLevel, true, () => base.OnPreShowCompleted(), cachedDisplayData.overrideLevelRollupSound);
        
        var prevLevel = cachedDisplayData.currLevel;
        var newLevel = cachedDisplayData.newLevel;

        if (cachedDisplayData.targetEquipmentItemData != null)
        {
            var equipmentData = cachedDisplayData.targetEquipmentItemData;
            if (!equipmentData.IsWeapon())
            {
                PlayStatRollupHelper(newLevel, prevLevel, healthRollup, equipmentData.health);
                PlayStatRollupHelper(newLevel, prevLevel, strengthRollup, equipmentData.attack);
                PlayStatRollupHelper(newLevel, prevLevel, magicRollup, equipmentData.magic);
                PlayStatRollupHelper(newLevel, prevLevel, defenceRollup, equipmentData.defence);
            }
            else
            {
                PlayStatRollupHelper(newLevel, prevLevel, dmgRollup, equipmentData.damage);
            }
        }
        else  if (cachedDisplayData.targetSpellConfig != null)
        {
            // Every table row plays, comparing the spell's config at the previous and new levels
            // for that row's attack stat flag.
            foreach (var spellStatsRollupInfo in spellStatsRollupInfoTable)
            {
                //_Spell Data_
                var spellConfig = cachedDisplayData.targetSpellConfig;
                PlaySpellStatRollupHelper(spellStatsRollupInfo.rollup, spellConfig.GetConfigAtLevel(prevLevel), spellConfig.GetConfigAtLevel(newLevel), spellStatsRollupInfo.attackStatFlagType);
            }
        }
    }

    public override void Show(EquipmentAwardUIInfo displayData, Action completionCallback = null)
    {
        // cachedDisplayData is read only after base.Show has run.
        base.Show(displayData, completionCallback);
        var newLevel = cachedDisplayData.newLevel;
        var prevLevel = cachedDisplayData.currLevel;
        // With no previous level, the counter starts at the new level. For example, 0→3 resets to
        // (3, 3) and does not move, while 2→3 resets to (3, 2).
        levelRollup.Reset(newLevel, prevLevel == 0 ? newLevel : prevLevel);
        // currLevel is the level the stats start from. It equals newLevel when nothing will roll,
        // so the starting values already match the final ones.
        var currLevel = prevLevel;
        if (prevLevel == 0 || newLevel == prevLevel)
            currLevel = newLevel;

        if (cachedDisplayData.targetEquipmentItemData != null)
        {
            var equipmentData = cachedDisplayData.targetEquipmentItemData;
            // All three groups are hidden first, and only the one for this equipment kind is
            // turned back on.
            spellsElementalStatsRoot.SetActive(false);
            statsBonusRoot.SetActive(false);
            dmgRollupRoot.SetActive(false);
                
            if (!equipmentData.IsWeapon())
            {
                // The bonus group appears only if at least one of the four stats is non-zero at
                // the new level.
                statsBonusRoot.SetActive(equipmentData.health.GetStatValue(newLevel) != 0 || equipmentData.attack.GetStatValue(newLevel) != 0
                    || equipmentData.magic.GetStatValue(newLevel) != 0 || equipmentData.defence.GetStatValue(newLevel) != 0);

                ResetStatRollupHelper(newLevel, currLevel, healthRollup, equipmentData.health, healthRollupRoot);
                ResetStatRollupHelper(newLevel, currLevel, strengthRollup, equipmentData.attack, strengthRollupRoot);
                ResetStatRollupHelper(newLevel, currLevel, magicRollup, equipmentData.magic, magicRollupRoot);
                ResetStatRollupHelper(newLevel, currLevel, defenceRollup, equipmentData.defence, defenceRollupRoot);
            }
            else
            {
                dmgRollupRoot.SetActive(true);
                // The damage display shows the starting-level damage along with the equipment's
                // elemental type.
                dmgStatsUIDisplay.Populate(equipmentData.damage.GetStatValue(currLevel), equipmentData.elementalDmgType);
                ResetStatRollupHelper(newLevel, currLevel, dmgRollup, equipmentData.damage, dmgRollupRoot);
            }
        }
        else if (cachedDisplayData.targetSpellConfig != null && cachedDisplayData.targetSpellConfig is SpellConfig)
        {
            var spellConfig = cachedDisplayData.targetSpellConfig;
            var spellConfigAtLevel = spellConfig.GetConfigAtLevel(currLevel);
            statsBonusRoot.SetActive(false);
            dmgRollupRoot.SetActive(false);
            spellsElementalStatsRoot.SetActive(true);

            foreach (var spellStatsRollupInfo in spellStatsRollupInfoTable)
            {
                ResetSpellStatRollupHelper(newLevel, currLevel, spellStatsRollupInfo.rollup, spellStatsRollupInfo.displayRoot, spellConfig, spellStatsRollupInfo.attackStatFlagType, spellStatsRollupInfo.dynamicIcon);
            }
        }
        else if (cachedDisplayData.targetSpellConfig != null && cachedDisplayData.targetSpellConfig is ShipSpellConfig)
        {
            var shipSpellConfig = cachedDisplayData.targetSpellConfig as ShipSpellConfig;
            spellsElementalStatsRoot.SetActive(false);
            statsBonusRoot.SetActive(false);
            dmgRollupRoot.SetActive(true);
            // Ship spell damage is ship strength at the new level times the spell's STR
            // multiplier, truncated by the int cast. For example, 50 × 1.25 = 62.5, which becomes
            // 62.
            var strength = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipStrength.GetStatValue(newLevel);
            var shipSpellBonusMultiplier = SpellFormula.GetSpellAttackStatMultiplier(cachedDisplayData.targetSpellConfig, AttackStatFlags.STR, newLevel);
            var value = (int)(strength * shipSpellBonusMultiplier);
            dmgStatsUIDisplay.Populate(value, cachedDisplayData.targetSpellConfig.GetConfigAtLevel(newLevel).elementalType);
            // Start and end values are the same, so the damage rollup shows a fixed number. The
            // damage root is hidden again if that number is 0.
            ResetStatRollupHelper(newLevel, currLevel, dmgRollup, value, value, dmgRollupRoot);
        }
        
        Contexts.sharedInstance.audio.PlaySound(appearSfx);

        // Restarted on every Show; the method kills any earlier pulse first.
        StartPressToOpenInventoryPulseTween();

        if (pageArrow != null)
        {
            pageArrow.Show();
        }
    }

    /// <summary>
    /// Call this function to run pulse tween
    /// </summary>
    public void StartPressToOpenInventoryPulseTween()
    {
        // Clearing first keeps repeated Show calls from stacking several infinite loops on the
        // same transform.
        ShutdownPressToOpenInventoryPulseTween();
        
        Sequence pulseSeq = DOTween.Sequence();
        // Tagged with the text component's ID so ShutdownPressToOpenInventoryPulseTween can find
        // and kill it. One cycle is 0.42 s up, 0.42 s back and a 0.22 s pause, 1.06 s in all.
        pulseSeq.SetId(pressToOpenInventory.GetInstanceID());
        
        // Use Sine In Out for a smooth breathing effect
        pulseSeq.Append(pressToOpenInventory.transform
            .DOScale(1.04f, 0.42f)
            .SetLoops(2, LoopType.Yoyo)
            .SetEase(Ease.InOutSine));
            
        // Add a pause at the bottom for a "heartbeat/focus" feel
        pulseSeq.AppendInterval(0.22f);
        
        // Independent of time scale so it keeps pulsing even if game is paused
        pulseSeq.SetUpdate(true);
        // A loop count of -1 repeats the sequence until it is killed by its ID.
        pulseSeq.SetLoops(-1);
    }

    protected override void HideOutro(Action onOutroComplete = null)
    {
        base.HideOutro(onOutroComplete);
        // The pulse and the arrow are stopped here, alongside the base outro.
        ShutdownPressToOpenInventoryPulseTween();
        Contexts.sharedInstance.audio.PlaySound(disappearSfx);
        if (pageArrow != null)
        {
            pageArrow.Hide();
        }
    }

    private void ShutdownPressToOpenInventoryPulseTween()
    {
        // Kills without completing, then puts the scale back to 1. Stopping mid-pulse would
        // otherwise leave the prompt up to 1.04× enlarged.
        pressToOpenInventory.transform.DOKill(false);
        pressToOpenInventory.transform.localScale = new Vector3(1, 1, 1);
        
        DOTween.Kill(pressToOpenInventory.GetInstanceID(), false);
    }
    
    protected override int GetInteractorID()
    {
        // Uses the chest interactor's player ID only when the component, its entity and that
        // entity's player ID all exist. Otherwise it falls back to the base result.
        if (Contexts.sharedInstance.game.hasChestInteractor)
        {
            var chestInteractorComp = Contexts.sharedInstance.game.chestInteractor;
            if (chestInteractorComp != null && chestInteractorComp.entity != null && chestInteractorComp.entity.hasPlayerId)
                return chestInteractorComp.entity.playerId.value;
        }

        return base.GetInteractorID();
    }

    protected override bool AdditionalAdvanceByInputCommandValidate(int inputTypeID)
    {
        // Returns true only for input type IDs 40 and 43.
        return inputTypeID == 40 || inputTypeID == 43;
    }

    /// <summary>
    /// Multipliers become percentages (×100). When both levels carry a buff config, the buff's
    /// percentageEffectiveness is used instead. Values are rounded before the rollup, so a
    /// multiplier of 1.234 becomes 123.
    /// </summary>
    private void PlaySpellStatRollupHelper(SimpleRollup rollup, SpellLevelConfigBase prevSpellConfig, SpellLevelConfigBase newSpellConfig, AttackStatFlags attackStatFlag)
    {
        var prevValue = SpellFormula.GetSpellAttackStatMultiplier(prevSpellConfig, attackStatFlag) * 100;
        var newValue = SpellFormula.GetSpellAttackStatMultiplier(newSpellConfig, attackStatFlag) * 100;
        var prevBuffConfig = prevSpellConfig.GetBuffConfig();
        var newBuffConfig = newSpellConfig.GetBuffConfig();

        if (prevBuffConfig && newBuffConfig)
        {
            prevValue = prevBuffConfig.buff.percentageEffectiveness;
            newValue = newBuffConfig.buff.percentageEffectiveness;
        }

        var oldValueRoundedInt = Mathf.RoundToInt(prevValue);
        var newValueRoundedInt = Mathf.RoundToInt(newValue);
        rollup.Play(newValueRoundedInt, oldValueRoundedInt);
    }

    private void PlayStatRollupHelper(int newLevel, int currLevel, SimpleRollup rollup, EquipmentStatGrowthInfo statInfo)
    {
        // prevValue holds the value at newLevel and newValue the value at currLevel. As in every
        // other Play and Reset call here, the new-level value is passed first.
        var prevValue = statInfo.GetStatValue(newLevel);
        var newValue = statInfo.GetStatValue(currLevel);
        rollup.Play(prevValue, newValue);
    }

    private void ResetStatRollupHelper(int newLevel, int currLevel, SimpleRollup rollup, EquipmentStatGrowthInfo statInfo, GameObject rollupControllerRoot)
    {
        var newValue = statInfo.GetStatValue(newLevel);
        var prevValue = statInfo.GetStatValue(currLevel);
        // A stat that is zero at the new level hides both its row and its root.
        var showStat = newValue != 0;
        
        rollupControllerRoot.SetActive(showStat);
        rollup.gameObject.SetActive(showStat);
        rollup.Reset(newValue, prevValue);
    }

    private void ResetStatRollupHelper(int newLevel, int currLevel, SimpleRollup rollup, int newValue, int currValue, GameObject rollupControllerRoot)
    {
        var showStat = newValue != 0;
        
        rollupControllerRoot.SetActive(showStat);
        rollup.gameObject.SetActive(showStat);
        rollup.Reset(newValue, currValue);
    }

    /// <summary>
    /// The icon defaults to Magic and becomes Heal if the spell heals at the starting level. Buff
    /// spells with buff configs at both levels use buff effectiveness and switch to ShieldBuff or
    /// DmgBuff. The row is hidden when the rounded new value is 0.
    /// </summary>
    private void ResetSpellStatRollupHelper(int newLevel, int currLevel, SimpleRollup rollup, GameObject rollupControllerRoot,
        SpellConfigBase spellConfig, AttackStatFlags attackStatFlag, DynamicStatsIconColor dynamicStatsIconColor)
    {
        var currSpellConfigAtCurrLevel = spellConfig.GetConfigAtLevel(currLevel);
        var prevValue = SpellFormula.GetSpellAttackStatMultiplier(spellConfig, attackStatFlag, currLevel) * 100;
        var newValue = SpellFormula.GetSpellAttackStatMultiplier(spellConfig, attackStatFlag, newLevel) * 100;
        
        dynamicStatsIconColor.UpdateSprite(StatsIconType.Magic);

        if (currSpellConfigAtCurrLevel.IsHealingSpell())
        {
            dynamicStatsIconColor.UpdateSprite(StatsIconType.Heal);
        }
        
        //__Buff Spell__
        var prevBuffConfig = spellConfig.GetConfigAtLevel(currLevel).GetBuffConfig();
        var newBuffConfig = spellConfig.GetConfigAtLevel(newLevel).GetBuffConfig();

        if (prevBuffConfig && newBuffConfig)
        {
            prevValue = prevBuffConfig.buff.percentageEffectiveness;
            newValue = newBuffConfig.buff.percentageEffectiveness;

            if (currSpellConfigAtCurrLevel.IsIncomingDamagePercentageReductionBuff())
            {
                dynamicStatsIconColor.UpdateSprite(StatsIconType.ShieldBuff);
            }
            else if (currSpellConfigAtCurrLevel.IsCombatModifierBuff())
            {
                dynamicStatsIconColor.UpdateSprite(StatsIconType.DmgBuff);
            }
        }
        
        //__Update Rollup Logic__
        var oldValueRoundedInt = Mathf.RoundToInt(prevValue);
        var newValueRoundedInt = Mathf.RoundToInt(newValue);
        var showStat = newValueRoundedInt != 0;
        rollupControllerRoot.SetActive(showStat);
        rollup.gameObject.SetActive(showStat);
        rollup.Reset(newValueRoundedInt, oldValueRoundedInt);
    }
}
