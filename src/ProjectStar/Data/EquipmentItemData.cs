/*
 * Describes an equipment item: its icon and skin, part and weapon type, stat growth, upgrade cost,
 * gun ammo settings, and abilities that unlock at item levels. The methods read this data by item
 * level. GetSkinData picks the skin for a level, which GetUIIconSprite then uses, and
 * GetDescription chooses the ability text and number for a level. GetAbilityThresholdLevels
 * reduces ability thresholds to sorted levels one below each unlock, and GetFirstThreshold and
 * TryGetNearestAbilityThresholdLevel build on that list. Nothing is cached, so every call
 * recomputes from the ability lists.
 */
using System.Collections.Generic;
using ProjectStar.Localization;
using UnityEngine;

namespace ProjectStar.Data
{
    [System.Serializable]
    public class EquipmentItemData : GenericDatabaseEntry, ILocalizableData
    {
        /// <summary>
        /// Pairs an item level with the skin used from that level on; GetSkinData walks a list of
        /// these.
        /// </summary>
        [System.Serializable]
        public class ItemLevelSkinOverrideInfo
        {
            public int levelThreshold;
            public EquipmentSkinData skinData;
        }

        public Sprite icon;
        public string setName;
        public string itemName;

        [SerializeField]
        private EquipmentSkinData skinData;
        public List<ItemLevelSkinOverrideInfo> itemLevelSkinDataOverrideTable;

        public EquipmentPartType partType;

        public WeaponType weaponType;
        public bool isLongWeapon;
        public WeaponConfig weaponConfig;
        [SerializeField]
        private EquipmentWeaponDamageStatGrowthInfo _damage;
        public ElementalType elementalDmgType;

        /// <summary>
        /// Gives null for any part type that is not a weapon, whatever is serialized in _damage.
        /// </summary>
        public EquipmentWeaponDamageStatGrowthInfo damage { get { return IsWeapon() ? _damage : null; } }
        public EquipmentHealthStatGrowthInfo health;
        public EquipmentAttackStatGrowthInfo attack;
        public EquipmentMagicStatGrowthInfo magic;
        public EquipmentDefStatGrowthInfo defence;

        public int baseUpgradeCost;
        public float incrementBaseUpgradeCostMultiplier;

        public int gunAmmoCapacity;
        public float gunReloadBulletDuration;
        public float gunReloadClipDuration;
        public int gunMaxAmmoBoost; // boost to max ammo, independent to capacity in a clip
        [Tooltip("Exclude the default special ammo count which is defaulted at 1, if boost is 2, u should expect total of 3 special ammo")]
        public int specialGunAmmoBoost; // boost to max ammo, independent to capacity in a clip

        [TextArea]
        public string passiveAbilityDescription;

        public EquipmentAbilities abilities;

        public string itemNameTerm;
        public string itemDescriptionTerm;

        /// <summary>
        /// Rebuilt on every read, because it calls GetAbilityThresholdLevels.
        /// </summary>
        private List<int> abilityThresholdLevels { get { return GetAbilityThresholdLevels(); } }

        protected virtual bool ShowInspectorAsEquipmentItem() { return true; }

        /// <summary>
        /// Starts from the base skin and walks the override table in order, taking every entry
        /// whose threshold the level reaches, so the last qualifying entry wins. Example: with a
        /// table of {5: A, 10: B}, level 3 gives the base skin, 7 gives A and 12 gives B. The table
        /// must be in ascending order for the highest reached threshold to win.
        /// </summary>
        public EquipmentSkinData GetSkinData(int itemLevel)
        {
            EquipmentSkinData res = skinData;
            if ((itemLevelSkinDataOverrideTable != null) && (itemLevelSkinDataOverrideTable.Count > 0))
            {
                foreach (ItemLevelSkinOverrideInfo itemLevelDataInfo in itemLevelSkinDataOverrideTable)
                {
                    if (itemLevel >= itemLevelDataInfo.levelThreshold)
                    {
                        res = itemLevelDataInfo.skinData;
                    }
                }
            }
            return res;
        }

        public bool IsWeapon()
        {
            return partType == EquipmentPartType.WEAPON_MELEE ||
                        partType == EquipmentPartType.WEAPON_RANGED;
        }

        /// <summary>
        /// Counts as ranged whenever a weapon part has the wands or guns weapon type, so even a
        /// WEAPON_MELEE part with GUNS qualifies.
        /// </summary>
        public bool IsRangedWeapon()
        {
            return IsWeapon() &&
                    (
                        weaponType == WeaponType.WANDS ||
                        weaponType == WeaponType.GUNS
                     );
        }

        /// <summary>
        /// For each ability, picks the level entry the item level reaches and formats its
        /// description with the number from that entry. Later abilities overwrite earlier ones, so
        /// the last ability with a reached entry decides the text, the term and parameterValue.
        /// </summary>
        public virtual (string nameTerm, string desc) GetDescription(int itemLevel, out int parameterValue)
        {
            string description = string.Empty;
            string nameTerm = string.Empty;
            parameterValue = 0;
            foreach (LevelableEquipmentAbility ability in abilities.abilityList)
            {
                LevelableEquipmentAbilityData levelableEquipmentAbilityData = null;
                // Each reached entry replaces the earlier pick, so the last entry in list order
                // whose threshold the level reaches is chosen. Example: with entries at levels 3
                // and 6, item level 4 picks the entry at 3.
                foreach (var value in ability.abilityLevels)
                {
                    if (itemLevel >= value.levelThreshold)
                    {
                        if ((levelableEquipmentAbilityData == null) ||
                                (itemLevel >= levelableEquipmentAbilityData.levelThreshold))
                        {
                            levelableEquipmentAbilityData = value;
                        }
                    }
                }
                // When an ability has no reached entry yet, the method returns at once with what
                // earlier abilities produced, which skips both fallbacks below.
                if (levelableEquipmentAbilityData != null)
                {
                    EquipmentAbility equipmentAbility = levelableEquipmentAbilityData.ability;
                    if (equipmentAbility != null)
                    {
                        string format = equipmentAbility.description;
                        int value = 0;
                        if (equipmentAbility.abilityType == EquipmentAbility.AbilityType.ADVANCED_STAT_ADJUSTMENT)
                        {
                            value = equipmentAbility.statAdjustment.value;
                        }
                        if (equipmentAbility.abilityType == EquipmentAbility.AbilityType.DAMAGE_PARAMETER_ADJUSTMENT)
                        {
                            value = equipmentAbility.parameter.value;
                        }
                        // A zero from either branch, or any other ability type, falls back to the
                        // parameter value.
                        if (value == 0)
                        {
                            value = equipmentAbility.parameter.value;
                        }
                        // Only the magnitude goes into the text, while parameterValue keeps the
                        // sign: -15 shows as 15 and is returned as -15.
                        description = string.Format(format, Mathf.Abs(value));
                        nameTerm = equipmentAbility.descriptionTerm;

                        parameterValue = value;
                    }
                }
                else
                {
                    // no description availabe (most prob less than then the first ability threshold level)
                    return (nameTerm, description);
                }
            }

            if (string.IsNullOrEmpty(description))
            {
                // if no description, it means the weapon has no threshold, and is a passive one.
                description = passiveAbilityDescription;
            }

            // Falls back to the item's own description term when no ability supplied a term.
            if (string.IsNullOrEmpty(nameTerm))
            {
                nameTerm = itemDescriptionTerm;
            }

            return (nameTerm, description);
        }

        /// <summary>
        /// Collects each threshold above 1, minus one, without repeats and sorted ascending:
        /// thresholds 1, 5, 10 and 5 give [4, 9]. Each value is the last level before an ability
        /// entry applies.
        /// </summary>
        public List<int> GetAbilityThresholdLevels()
        {
            List<int> abilityThresholdLevels = new List<int>();
            foreach (LevelableEquipmentAbility ability in abilities.abilityList)
            {
                foreach (var value in ability.abilityLevels)
                {
                    if (!abilityThresholdLevels.Contains((value.levelThreshold - 1)))
                    {
                        if (value.levelThreshold > 1)
                        {
                            abilityThresholdLevels.Add(value.levelThreshold - 1);
                        }
                    }
                }
            }
            abilityThresholdLevels.Sort();
            return abilityThresholdLevels;
        }

        /// <summary>
        /// Groups level entries by their actual threshold, unlike GetAbilityThresholdLevels, which
        /// subtracts one; thresholds of 1 or below are left out.
        /// </summary>
        public Dictionary<int, List<LevelableEquipmentAbilityData>> GetAbilityThresholds()
        {
            Dictionary<int, List<LevelableEquipmentAbilityData>> abilityThresholds = new Dictionary<int, List<LevelableEquipmentAbilityData>>();
            foreach (LevelableEquipmentAbility ability in abilities.abilityList)
            {
                foreach (LevelableEquipmentAbilityData levelData in ability.abilityLevels)
                {
                    if (levelData.levelThreshold > 1)
                    {
                        if (!abilityThresholds.ContainsKey(levelData.levelThreshold))
                        {
                            abilityThresholds[levelData.levelThreshold] =
                                            new List<LevelableEquipmentAbilityData>();
                        }
                        abilityThresholds[levelData.levelThreshold].Add(levelData);
                    }
                }
            }
            return abilityThresholds;
        }

        /// <summary>
        /// Gives the smallest value from GetAbilityThresholdLevels, or -1 when there is none.
        /// </summary>
        public int GetFirstThreshold()
        {
            List<int> abilityThresholds = GetAbilityThresholdLevels();

            if (abilityThresholds.Count == 0)
            {
                return -1;
            }

            return abilityThresholds[0];
        }

        /// <summary>
        /// Finds the smallest threshold value t with level.maxValue greater than 0, maxValue at
        /// most t, and currValue below t. Example: with values [4, 9], maxValue 4 and currValue 2,
        /// the result is 4; with maxValue 5, 4 fails and 9 is chosen if currValue is below 9.
        /// Returns false and leaves -1 when no value fits.
        /// </summary>
        public bool TryGetNearestAbilityThresholdLevel(LevelValueGauge level, out int nextThreshold)
        {
            nextThreshold = -1;
            List<int> abilityThresholds = GetAbilityThresholdLevels();

            if (abilityThresholds.Count == 0)
            {
                return false;
            }

            bool found = false;
            int ntv = int.MaxValue;
            foreach (int threshold in abilityThresholds)
            {
                if (level.maxValue > 0 &&
                            level.maxValue <= threshold)
                {
                    // can upgrade to threshold!
                    if (level.currValue < threshold)
                    {
                        if (threshold < ntv)
                        {
                            found = true;
                            ntv = threshold;
                        }
                    }
                }
            }

            if (found)
            {
                nextThreshold = ntv;
            }
            return found;
        }

        /// <summary>
        /// Copies the icon from the base skin, not from a level override; part types outside these
        /// cases leave icon unchanged.
        /// </summary>
        public void SetIcon()
        {
            if (skinData == null)
            { return; }

            switch (partType)
            {
                case EquipmentPartType.HEAD:
                    icon = skinData.headIcon;
                    break;
                case EquipmentPartType.BODY:
                    icon = skinData.bodyIcon;
                    break;
                case EquipmentPartType.WEAPON_MELEE:
                case EquipmentPartType.WEAPON_RANGED:
                    icon = skinData.weaponIcon;
                    break;
                case EquipmentPartType.TRINKET:
                    icon = skinData.trinketIcon;
                    break;
            }
        }

        /// <summary>
        /// Uses the skin resolved for the level, so overrides apply. Returns null when there is no
        /// skin or the part type has no icon case.
        /// </summary>
        public Sprite GetUIIconSprite(int itemLevel)
        {
            EquipmentSkinData equipmentSkinDataToUse = GetSkinData(itemLevel);
            if (equipmentSkinDataToUse == null)
            { return null; }

            switch (partType)
            {
                case EquipmentPartType.HEAD:
                    return equipmentSkinDataToUse.headIcon;
                case EquipmentPartType.BODY:
                    return equipmentSkinDataToUse.bodyIcon;
                case EquipmentPartType.WEAPON_MELEE:
                case EquipmentPartType.WEAPON_RANGED:
                    return equipmentSkinDataToUse.weaponIcon;
                case EquipmentPartType.TRINKET:
                    return equipmentSkinDataToUse.trinketIcon;
            }
            return null;
        }

        public Sprite GetItemSprite()
        {
            return null;
        }
    }
}
