/*
 * Restores and initialises what each player entity has equipped (equipment, active weapon, magic
 * mirror items, spells) and the shared ship blueprints and ship spells, all through the shared
 * game context. Two entry points call each other. EquipPlayerStartEquipment decides whether the
 * save is new and either equips the configured starting kit or hands off to
 * ReEquipPlayerFromSaveData. ReEquipPlayerFromSaveData rebuilds the loadout from the save-file
 * singletons and, for player 0 only, the ship loadout. Throughout, an item or spell is skipped
 * when any player already holds it. For equipment, the start kit then supplies a same-part
 * replacement, so two players never share one instance.
 */
using System.Collections.Generic;
using Gardaro;
using ProjectStar.Data;
using UnityEngine;
using System.Linq;
using Gardaro.ProjectStar;
using Random = UnityEngine.Random;

/// <summary>
/// Stateless helpers. All state they read or change lives in Contexts.sharedInstance.game and the
/// current save-file instances, so callers must have those loaded first.
/// </summary>
public static class EquipmentHelper
{
    public static bool EquipmentHasHealthClampAbility(Equipment item, out int healthClampvalue)
    {
        return EquipmentHasHealthClampAbility(item.itemData, out healthClampvalue);
    }

    /// <summary>
    /// Scans ability groups in list order, then their levels in list order, and reports the first
    /// ONE_HEALTH_CLAMP adjustment found. Returns false with healthClampvalue -1 when none exists.
    /// </summary>
    public static bool EquipmentHasHealthClampAbility(EquipmentItemData itemData, out int healthClampvalue)
    {
        bool hasHealthClampAbility = false;
        healthClampvalue = -1;
        
        foreach (var abilityGroup in itemData.abilities.abilityList)
        {
            foreach (var abilityLevel in abilityGroup.abilityLevels)
            {
                if (abilityLevel.ability.statAdjustment.statType == AdvancedStatType.ONE_HEALTH_CLAMP)
                {
                    //This ability allows for one health, check lowest level
                    hasHealthClampAbility = true;
                    healthClampvalue = abilityLevel.ability.statAdjustment.value;
                    // This break only leaves the level loop; the flag check below is what stops
                    // the outer group loop at the first match.
                    break;
                }
            }
            
            if (hasHealthClampAbility) break;
        }

        return hasHealthClampAbility;
    }
    
    /// <summary>
    /// When the equipment list is not yet unlocked, or the item is not in it, the out values stay
    /// at prevLevel 0 and newLevel equal to the awarded level, untouched by the formula.
    /// </summary>
    public static void ValidateAwardedEquipmentItemLevel(this EquipmentItemData targetItem, int awardedItemLevel, out int prevLevel, out int newLevel)
    {
        prevLevel = 0;
        newLevel = awardedItemLevel;
        if (!Contexts.sharedInstance.game.hasUnlockedEquipmentList) return;
        Equipment targetEquipment = Contexts.sharedInstance.game.unlockedEquipmentList.value.Find(item => item.itemData == targetItem);
        if (targetEquipment == null) return;
        prevLevel = targetEquipment.level;
        newLevel = CalculateNewItemLevel(targetEquipment.level, awardedItemLevel);
        // Clamp with the lower bound set to the value itself only caps it: the result is newLevel
        // unless it exceeds the level's maxValue, in which case maxValue is returned.
        newLevel = Mathf.Clamp(newLevel, newLevel, targetEquipment.level.maxValue);
    }

    /// <summary>
    /// Adds half the smaller level to the larger and rounds up. Example: previous 4, awarded 6
    /// gives 6 + 2 = 8. Previous 3, awarded 5 gives 5 + 1.5 = 6.5, ceiled to 7.
    /// </summary>
    public static int CalculateNewItemLevel(int previousLevel, int awardedLevel)
    {
        //piecewise function. Result should be no greater than Max(m, n) and no less than Min(m, n)
        int max = Mathf.Max(awardedLevel, previousLevel);
        int min = Mathf.Min(awardedLevel, previousLevel);
        
        float awardPowerReductionFactor = 0.5f;
        int newLevel =  Mathf.CeilToInt(max + min*awardPowerReductionFactor);
        return newLevel;
    }

    /// <summary>
    /// Restores every PlayerCharacter entity in group order. Because ship data is restored inside
    /// the player 0 pass, the ship loadout is rebuilt once per call.
    /// </summary>
    public static void ReEquipPlayersFromSaveData(bool includeSpells = true)
    {
        var players =  Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerCharacter);
        foreach (var player in players)
        {
            ReEquipPlayerFromSaveData(player, includeSpells);
        }
    }

    /// <summary>
    /// Both guards return before anything is cleared, so a missing ship spell component or missing
    /// ship spell save leaves blueprints and ship spells as they were.
    /// </summary>
    public static void ReEquipPlayerShipFromSaveData()
    {
        if (!Contexts.sharedInstance.game.hasEquippedPlayerShipSpells)
        {
            return;
        }

        if (SaveGameShipSpellData.currSaveFileInstance == null)
        {
            return;
        }

        //Equip equippable items
        var unlockedShipBlueprints = Contexts.sharedInstance.game.unlockedShipBlueprints;
        var equippedShipBlueprints = Contexts.sharedInstance.game.equippedShipBlueprints;
        // Equipped blueprints are rebuilt from scratch: each unlocked saved blueprint whose GUID
        // is also in the equipped set is looked up in the database, then matched in the unlocked
        // list by its Guid.
        equippedShipBlueprints.value.Clear();
        foreach (var blueprintPair in SaveGameShipBlueprintLevelData.currSaveFileInstance.unlockedShipBlueprintLevelData)
        {
            ShipBlueprintItemData targetBlueprintData = AddressableSingletonScriptableObject<ShipBlueprintDatabase>.Instance.GetEntry(blueprintPair.Key);
            string guid = blueprintPair.Key;

            if (SaveGameShipBlueprintLevelData.currSaveFileInstance.equippedShipBlueprintData.Contains(guid))
            {
                ShipBlueprint shipBlueprint = unlockedShipBlueprints.value.FindItem(targetBlueprintData.Guid);
                equippedShipBlueprints.value.Add(shipBlueprint);
            }
        }

        //Equip equippable spells
        var equippedPlayerShipSpells = Contexts.sharedInstance.game.equippedPlayerShipSpells;
        EquippedSpells equippedSpells = equippedPlayerShipSpells.value;
        
        // Clearing first means a spell not found in the save ends up unequipped rather than
        // keeping its old slot.
        equippedSpells.UnequipAllSpells();
        
        foreach (var spellPair in SaveGameShipSpellData.currSaveFileInstance.shipSpellSaveData)
        {
            string guid = spellPair.Key;
            SpellBase baseSpell = Contexts.sharedInstance.game.GetPlayerShipSpell(guid);
            if (baseSpell != null)
            {
                
                ShipSpell shipSpell = baseSpell as ShipSpell;
                if (shipSpell != null)
                {
                    ShipSpellConfig shipSpellConfig = shipSpell.spellConfig as ShipSpellConfig;
                    if (shipSpellConfig != null)
                    {
                        List<EquippedSpells.SpellSlotInfo> spellInfoTable = equippedSpells.equippedSpellInfoTable;
                        // shipSpellSlot is one-based: slot 1 maps to table index 0. A slot of 0 or
                        // one past the table size fails the range check, and the spell is left
                        // unequipped.
                        int slotIndex = shipSpellConfig.shipSpellSlot - 1;
                        if (slotIndex >= 0 && slotIndex < spellInfoTable.Count)
                        {
                            EquippedSpells.SpellSlotInfo spellInfo = spellInfoTable[slotIndex];
                            //Get saved data
                            if (SaveGameShipSpellData.currSaveFileInstance.equippedShipSpellSaveData != null)
                            {
                                bool equipSpell = SaveGameShipSpellData.currSaveFileInstance.equippedShipSpellSaveData.Contains(shipSpellConfig.Guid);
                                if (equipSpell)
                                {
                                    // The spell is bound to the input action of its configured
                                    // slot, not to the next free slot.
                                    equippedSpells.EquipSpell(baseSpell, spellInfo.inputActionID);
                                }
                            }
                        }
                    }
                }
            }
        }

        return;
    }

    /// <summary>
    /// Checks every entity with a PlayerId, including the player currently being equipped. Callers
    /// therefore run it after that player has been unequipped so the player's own old items do not
    /// count. A null equipment counts as not equipped.
    /// </summary>
    static bool IsEquipmentEquipped(Equipment equipment)
    {
        if (equipment == null) return false;
        foreach (var player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            if (player.equippedItems.value.Contains(equipment))
            {
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// Same search as IsEquipmentEquipped but over equipped spells, and it has no null check of its
    /// own.
    /// </summary>
    static bool IsSpellEquipped(SpellBase spell)
    {
        foreach (var player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
        {
            if (player.equippedSpells.value.Contains(spell))
            {
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// Reequip a player entity using the data saved to its entity id in the saved data
    /// </summary>
    /// <returns></returns>
    public static void ReEquipPlayerFromSaveData(GameEntity player, bool includeSpells = true)
    {
        //Get saved equipped data
        List<string> targetEquipmentGuids = SaveGameEquipmentData.currSaveFileInstance.equippedEquipmentData[player.playerId.value];
        //Unquip all items except unarmed
        player.equippedItems.value.UnequipAllItems(player, includeTrinkets: true);

        //Equip equippable items
        foreach (var guid in targetEquipmentGuids)
        {
            // A saved GUID may not resolve yet. The item is then added to the master list from the
            // database entry and looked up again before use.
            Equipment equipment = Contexts.sharedInstance.game.GetEquipment(guid);
            if (equipment == null)
            {
                //Validate if equipment is still null due to a weird bug where a new equipment is added
                AddEquipmentSystem.ValidateAddNewEquipmentToMasterListHelper(EquipmentDatabase.Instance.GetEntry(guid));
                equipment = Contexts.sharedInstance.game.GetEquipment(guid);
            }

            // If another player already holds this instance, the helper equips this player's own
            // start item of the same part instead, so an item is never worn twice.
            if (!IsEquipmentEquipped(equipment))
            {
                player.equippedItems.value.EquipItem(player, equipment, swapWeapons: true);
            }
            else
            {
                //Weapon is equipped by another player already, equip its pair
                EquipPlayerStartEquipmentsHelper(player, equipment);
            }
        }
        
        //Set player weapon
        Dictionary<int, string> playersActiveWeaponSaveData = SaveGameEquipmentData.currSaveFileInstance.playersActiveWeaponSaveData;
        // Without a saved active weapon for this player, the melee category becomes active. A
        // saved GUID that no longer resolves leaves the current active weapon unchanged.
        if (playersActiveWeaponSaveData != null && playersActiveWeaponSaveData.TryGetValue(player.playerId.value, out var playerActiveWeaponGuid))
        {
            Equipment targetWeapon = Contexts.sharedInstance.game.GetEquipment(playerActiveWeaponGuid);
            if (targetWeapon != null)
            {
                player.equippedItems.value.SetActiveWeapon(player, targetWeapon.itemData.partType, playChangeEquipAnim: false);                
            }
        }
        else
        {
            //Active default weapon
            player.equippedItems.value.SetActiveWeapon(player, WeaponCategory.MELEE, playChangeEquipAnim: false);
        }

        // The magic mirror save is one flat list for all players, so entries are filtered by
        // player ID here.
        foreach (var mmPair in SaveGameMagicMirrorEquipmentData.currSaveFileInstance.magicMirrorEquippedSaveData)
        {
            if (mmPair.playerID == player.playerId.value)
            {
                string guid = mmPair.GUID;
                Equipment targetMMEquipment = Contexts.sharedInstance.game.GetEquipment(guid);
                player.magicMirrorEquippedItems.value.EquipMagicMirrorEquipment(targetMMEquipment, mmPair.playerID, updateSkin: true);
            }
        }

        //Optional parameter to equip spells
        if (!includeSpells)
        {
            return;
        }
        
        player.equippedSpells.value.UnequipAllSpells();

        //Get saved spell data
        var targetSpellGuids = SaveGameSpellData.currSaveFileInstance.equippedSpellData[player.playerId.value];
        var targetSpellInputMap = SaveGameSpellData.currSaveFileInstance.equippedSpellDataInputMap[player.playerId.value];
        player.equippedSpells.value.UnequipAllSpells();
        // count advances even when a spell is skipped as taken, keeping the alignment: the third
        // GUID always uses targetSpellInputMap[2].
        int count = 0;
        //Equip equippable spells
        foreach (var guid in targetSpellGuids)
        {
            SpellBase spell = Contexts.sharedInstance.game.GetSpell(guid);
            int targetSlot = targetSpellInputMap[count];
            //Equip only if it's not already equipped by another player.
            if (!IsSpellEquipped(spell))
            {
                player.equippedSpells.value.EquipSpell(spell, targetSlot);
            }
            count++;
        }

        //Rare case where there are no equipped spells saved in player 2
        if (player.playerId.value == 1 && targetSpellGuids.Count == 0)
        {
            foreach (var spellConfig in AddressableSingletonScriptableObject<GameConfig>.Instance.player
                         .player2StartingSpells)
            {
                SpellBase spell = Contexts.sharedInstance.game.GetSpell(spellConfig.Guid);

                if (!IsSpellEquipped(spell))
                {
                    player.equippedSpells.value.EquipSpell(spell);
                }
            }

            
        }

        // Ship blueprints and spells are shared, so they are restored only while processing player
        // 0.
        if (player.playerId.value == 0)
        {
            ReEquipPlayerShipFromSaveData();
        }
        
        return;
    }

    /// <summary>
    /// Runs EquipPlayerStartEquipment for each PlayerCharacter. The ship starting spells are reset
    /// during every player's new-save pass, so they are replaced once per player.
    /// </summary>
    public static void EquipPlayersStartEquipment(bool includeSpells = true)
    {
        var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerCharacter);
        foreach (var player in players)
        {
            EquipPlayerStartEquipment(player, includeSpells);
        }
    }

    /// <summary>
    /// The fresh EquippedSpells is stored in the context before spells are added. Any previous ship
    /// loadout is discarded, and only configured starting spells that resolve to a ship spell are
    /// equipped.
    /// </summary>
    static void EquipShipStartingSpells()
    {
        //Create a new instance so that a new set of slots is created.
        EquippedSpells equippedSpells = new EquippedSpells();
        Contexts.sharedInstance.game.ReplaceEquippedPlayerShipSpells(equippedSpells);
        
        foreach (var spellConfig in AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.startingShipSpells)
        {
            SpellBase shipSpell = Contexts.sharedInstance.game.GetPlayerShipSpell(spellConfig.Guid);
            if (shipSpell != null)
            {
                equippedSpells.EquipSpell(shipSpell);
            }
        }
        
    }
    
    /// <summary>
    /// Helper function to equip a player's starting equipment that is perpendicular to the target equipment 
    /// E.g target - garment, player 1, start weapon player 2
    /// </summary>
    /// <param name="player"></param>
    /// <param name="targetEquipment"></param>
    static void EquipPlayerStartEquipmentsHelper(GameEntity player, Equipment targetEquipment)
    {
        // Player 0 uses startEquipments; every other ID uses p2StartEquipments.
        var startEquipmentData = player.playerId.value == 0
            ? AddressableSingletonScriptableObject<GameConfig>.Instance.player.startEquipments
            : AddressableSingletonScriptableObject<GameConfig>.Instance.player.p2StartEquipments;
        foreach (var itemData in startEquipmentData)
        {
            Equipment equipment = Contexts.sharedInstance.game.GetEquipment(itemData.Guid);
                
            //Validate if it doesn't exist in saved data
            if (!SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData.ContainsKey(itemData.Guid))
            {
                SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData.Add(itemData.Guid, 1);
            }

            if (equipment == null)
            {
                AddEquipmentSystem.ValidateAddNewEquipmentToMasterListHelper(itemData);
                equipment = Contexts.sharedInstance.game.GetEquipment(itemData.Guid);
            }

            //We want to equip the counterpart equipment, if a player already has the target
            if (itemData.partType == targetEquipment.itemData.partType)
            {
                bool weaponTypeMatch = true;
                if (targetEquipment.itemData.IsWeapon())
                {
                    weaponTypeMatch = itemData.weaponType == targetEquipment.itemData.weaponType;
                }
                if (weaponTypeMatch)
                {
                    //Final validation to check if player is already equipping this part
                    if (!HasPlayerEquippedSpecificEquipmentPart(player, targetEquipment.itemData)
                        && !IsEquipmentEquipped(equipment))
                    {
                        player.equippedItems.value.EquipItem(player, equipment, true);
                        return;
                    }
                    
                }
            }
            
        }
    }
    
    /// <summary>
    /// Equip the player with starting equipment when new to game.
    /// </summary>
    /// <param name="player"></param>
    public static void EquipPlayerStartEquipment(this GameEntity player, bool includeSpells = true)
    {
        if (!Contexts.sharedInstance.game.hasUnlockedEquipmentList) return;
        //Unquip all items except unarmed
        player.equippedItems.value.UnequipAllItems(player, includeTrinkets: true);
        if (includeSpells)
        {
            player.equippedSpells.value.UnequipAllSpells();
        }


        // A missing save slot counts as new. So does a slot whose saved equipment list for this
        // player is empty, which makes such a player get the start kit instead of an empty
        // restore.
        bool isNewSave = Gardaro.SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot == null
                         || Gardaro.SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.isNewSave;

        if (!isNewSave 
            && SaveGameEquipmentData.currSaveFileInstance.equippedEquipmentData != null
            && SaveGameEquipmentData.currSaveFileInstance.equippedEquipmentData[player.playerId.value].Count == 0)
        {
            isNewSave = true;
        }
        
        if (isNewSave)
        {
            var startEquipmentData = player.playerId.value == 0
                ? AddressableSingletonScriptableObject<GameConfig>.Instance.player.startEquipments
                : AddressableSingletonScriptableObject<GameConfig>.Instance.player.p2StartEquipments;
            //Ensure all start equipment exist in user data first
            foreach (var itemData in startEquipmentData)
            {
                //Validate if it doesn't exist in saved data
                if (!SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData.ContainsKey(itemData.Guid))
                {
                    SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData.Add(itemData.Guid, 1);
                }
                // Runs for every start item, not only those missing from the save, so the master
                // list holds them before GetEquipment below.
                AddEquipmentSystem.ValidateAddNewEquipmentToMasterListHelper(itemData);
            }

            //Unlock all start equipment using p1 start equipment list
            List<EquipmentItemData> startEquipments = new List<EquipmentItemData>();

            // A copy is built so that player 1's list can be extended with player 0's list without
            // changing the config asset's list.
            startEquipments.AddRange(startEquipmentData);

            //Add unarmed
            if (player.playerId.value == 1)
            {
                startEquipments.AddRange(AddressableSingletonScriptableObject<GameConfig>.Instance.player.startEquipments);    
            }
            
            foreach (var itemData in startEquipments)
            {
                //Guard clause
                if (!itemData) continue;
                
                //Validate if it doesn't exist in saved data
                if (!SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData.ContainsKey(itemData.Guid))
                {
                    SaveGameEquipmentData.currSaveFileInstance.equipmentSaveData.Add(itemData.Guid, 1);
                }
                
                Equipment equipment = Contexts.sharedInstance.game.GetEquipment(itemData.Guid);

                //Guard clause
                if (equipment == null) continue;
                
                // Equips directly only when no player holds the item and this player's slot for
                // that part is empty or holds a naked weapon. Otherwise the same-part fallback
                // from the start list is tried.
                if (!IsEquipmentEquipped(equipment) && !HasPlayerEquippedSpecificEquipmentPart(player, itemData))
                {
                    player.equippedItems.value.EquipItem(player, equipment, swapWeapons: true);
                }
                else
                {
                    EquipPlayerStartEquipmentsHelper(player, equipment);
                }
            }

            //Don't send in isNewSave == true, as we want to equip starting spells
            if (includeSpells)
            {
                foreach (var spellConfig in player.playerId.value == 0
                             ? AddressableSingletonScriptableObject<GameConfig>.Instance.player.startingSpells
                             : AddressableSingletonScriptableObject<GameConfig>.Instance.player.player2StartingSpells)
                {
                    // Spells missing from the master list are added first. Any that still cannot
                    // be resolved, or that another player holds, are skipped.
                    if (!spellConfig) continue;
                    
                    SpellBase spell = Contexts.sharedInstance.game.GetSpell(spellConfig.Guid);
                    
                    //Add spell if it doesn't exist in master list yet.
                    if (spell == null)
                    {
                        AddSpellSystem.AddSpellIfNotAddedYet(spellConfig);
                        spell = Contexts.sharedInstance.game.GetSpell(spellConfig.Guid);
                    }
                    
                    //Equip only if it's not already equipped by another player.
                    if (spell != null &&  !IsSpellEquipped(spell))
                    {
                        player.equippedSpells.value.EquipSpell(spell);
                    }
                }
            }

            // Runs whenever this branch is taken, whether or not includeSpells is set.
            EquipShipStartingSpells();
        }
        else
        {
            // The default includeSpells is used here, so saved spells are restored on this path.
            ReEquipPlayerFromSaveData(player);
        }
    }

 
    
    /// <summary>
    /// Returns false when the player has nothing in that part or holds a naked melee or ranged
    /// weapon there, which lets start items replace it. Returns true otherwise, including when
    /// GetEquipment reports success but yields null.
    /// </summary>
    static bool HasPlayerEquippedSpecificEquipmentPart(GameEntity player, EquipmentItemData targetEquipmentItemData)
    {
        if (!player.equippedItems.value.GetEquipment(targetEquipmentItemData.partType, out var targetEquipment)) return false;
        
        if (targetEquipment != null)
        {
            //Allow naked types to be replaced
            if (targetEquipment.itemData.weaponType == WeaponType.NAKED_RANGED 
                || targetEquipment.itemData.weaponType == WeaponType.NAKED_MELEE) return false;
        }
        
        return true;
    }
}
