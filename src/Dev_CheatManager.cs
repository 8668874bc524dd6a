/*
 * Static developer shortcuts that change game state directly through Contexts.sharedInstance. They
 * cover leveling, currency and experience, equipment, quest items, spells, ship ammo and
 * blueprints, damaging, healing or killing players and enemies, scene jumps, and logging the
 * input, camera stack and equipment state. Methods read and write the shared game, gameState, gUI,
 * world, framework, input and view contexts and the current save slot, so most expect a loaded
 * scene with the relevant entities present. Awards go through command creators on the game
 * context, and only some of them follow up with a UI panel. Players 1 and 2 are looked up by
 * player ids 0 and 1.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Gardaro;
using ProjectStar;
using ProjectStar.Data;
using ProjectStar.UI;
using UnityEngine;
using Gardaro.ProjectStar;
using Random = UnityEngine.Random;
using Gardaro.ProjectStar;

public class Dev_CheatManager
{
    public static void LevelUp()
    {
        // Hands the helper the whole group of PlayerCharacter entities rather than a single
        // player.
        GameStateHelper.LevelUp(Contexts.sharedInstance.gameState,
            Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerCharacter)));
    }

    public static void LevelUp10Times()
    {
        MultiLevelUp(10);
    }

    public static void LevelUp50Times()
    {
        MultiLevelUp(50);
    }

    public static void AwardExperience(int value)
    {
        // Adds straight to the stored experience value: negative input lowers it, and nothing here
        // checks any level threshold.
        Contexts.sharedInstance.gameState.experience.value.currValue += value;
    }

    private static void MultiLevelUp(int timesToLevelUp)
    {
        // Uses the same PlayerCharacter group as LevelUp and passes the count through to the
        // helper.
        GameStateHelper.LevelUpMultiple(Contexts.sharedInstance.gameState,
            Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerCharacter)), timesToLevelUp);
    }

    public static void PlayEndCutscene()
    {
        // The target portal is the final cutscene entry of GameConfig's scene portal config.
        PortalID endCutscenePortal = AddressableSingletonScriptableObject<GameConfig>.Instance.scenePortalConfig.finalCutscenePortal;

        // currSceneData reads the world context's scene controller, so this expects a scene to be
        // loaded.
        var changeSceneInfo = new ChangeSceneInfo
        {
            targetPortal = endCutscenePortal,
            targetSceneData = endCutscenePortal.GetSceneData(),
            currSceneData = Contexts.sharedInstance.world.sceneController.value.sceneData
        };

        // Replace overwrites any change-scene command already on the framework context instead of
        // adding a second one.
        Contexts.sharedInstance.framework.ReplaceChangeSceneCommand(changeSceneInfo);
    }

    public static void UnlockAllEquipment()
    {
        foreach (var keyValuePair in AddressableSingletonScriptableObject<EquipmentDatabase>.Instance.contentTable)
        {
            EquipmentItemData equipmentItemData = keyValuePair.Value;

            // Looks up by Guid, so items already owned are left alone and only missing ones get a
            // single copy.
            Equipment alreadyEquippedItem = Contexts.sharedInstance.game.GetEquipment(equipmentItemData.Guid);

            // if absent, create.
            if (alreadyEquippedItem == null)
            {
                // The added counts are discarded, and no award panel is shown for bulk unlocks.
                Contexts.sharedInstance.game.CreateAddEquipmentCommand(equipmentItemData, 1,
                    out int addedToPlayer, out int addedToTotalInventory);
            }
        }

        // also re-equip all the starting loadouts!
        for (int playerNumber = 0; playerNumber < ControllerManager.Instance.playerNum; playerNumber++)
        {
            // Player ids run from 0 to playerNum - 1, so two controllers give ids 0 and 1.
            Contexts.sharedInstance.game.GetEntityWithPlayerId(playerNumber)
                .EquipPlayerStartEquipment(true);
        }
    }

    public static void AwardEquipmentToPlayer(EquipmentItemData equipmentItem)
    {
        // skip if an equip panel is currently showing.
        if (Contexts.sharedInstance.gUI.equipmentAwardPanelEntity.uIPanelDisplayStatus.isShowing)
        {
            // Returning here drops the award entirely: equipment requested while the panel is
            // showing is not added.
            return;
        }

        // Add equipment to the player's reward.
        Contexts.sharedInstance.game.CreateAddEquipmentCommand(equipmentItem, 1,
            out int addedToPlayer, out int addedToTotalInventory);

        // The panel is fed the counts from the add command, so it has to come after the command.
        Contexts.sharedInstance.gUI.ShowEquipmentAwardedUIPanel(equipmentItem, addedToPlayer, addedToTotalInventory);
    }

    public static void AwardQuestItemToPlayerWithUISplash(QuestItem item)
    {
        // Awarding first means the panel shows an item that is already recorded as awarded.
        AwardQuestItemToPlayer(item);

        Contexts.sharedInstance.gUI.ShowQuestItemAwardUIPanel(item);
    }

    public static void AwardQuestItemToPlayer(QuestItem item)
    {
        // receive key.
        if (item.key != null)
        {
            // Only items that carry a key write to the current save slot's key data, but every
            // item still lands in the awarded table.
            SaveGameManager.Instance.currSaveSlot.savedKeyData.AddKey(item.key);
        }

        Contexts.sharedInstance.game.awardedQuestItems.value.AddToAwardedTable(item);
    }

    public static void AwardAllQuestItemsToPlayer()
    {
        foreach (var keyValuePair in AddressableSingletonScriptableObject<QuestItemDatabase>.Instance.contentTable)
        {
            // Takes the same path as a single award, so keyed items also update the save slot, and
            // no UI is shown.
            AwardQuestItemToPlayer(keyValuePair.Value);
        }
    }

    public static void UseQuestItem(QuestItem item)
    {
        Contexts.sharedInstance.game.awardedQuestItems.value.AddToUsedTable(item);
    }

    public static void UseAllQuestItem()
    {
        List<QuestItem> itemList = new List<QuestItem>();
        // The loop runs over a copy, so it is unaffected if marking an item used changes what
        // GetAwardedQuestItems returns.
        itemList.AddRange(Contexts.sharedInstance.game.awardedQuestItems.value.GetAwardedQuestItems());

        // use the items one by one.
        foreach (var awardedQuestItem in itemList)
        {
            Contexts.sharedInstance.game.awardedQuestItems.value.AddToUsedTable(awardedQuestItem);
        }
    }

    public static void AwardOrLevelUpSpell(SpellConfig spellConfig)
    {
        // The panel appears only when a command was created and it leveled an existing spell, so a
        // first-time award shows nothing here.
        if (Contexts.sharedInstance.game.CreateAddOrLevelUpSpellCommand(spellConfig, out int addedToPlayer, out int addedToTotalInventory, out var newSpellLevelConfig, out bool isLevelUp) != null && isLevelUp)
        {
            Contexts.sharedInstance.gUI.ShowSpellAwardedUIPanel(spellConfig, addedToPlayer,
                addedToTotalInventory);
        }
    }

    public static void AwardAllSpells()
    {
        foreach (var keyValuePair in AddressableSingletonScriptableObject<SpellConfigDatabase>.Instance
                     .contentTable)
        {
            // Every database entry goes through the command, ship spells included, and all results
            // are ignored.
            Contexts.sharedInstance.game.CreateAddOrLevelUpSpellCommand(keyValuePair.Value, out int addedToPlayer, out int addedToTotalInventory, out var newSpellLevelConfig, out bool isLevelUp);
        }
    }

    public static void AwardOrLevelUpPlayerShipSpecialAmmo(ShipSpellConfig spellConfig)
    {
        // The basic ship attack is never awarded as special ammo.
        if (spellConfig == AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.basicShipAttack) return;

        // Unlike AwardOrLevelUpSpell, the panel shows for both new awards and level-ups whenever a
        // command is created.
        if (Contexts.sharedInstance.game.CreateAddOrLevelUpSpellCommand(spellConfig, out int addedToPlayer, out int addedToTotalInventory, out var newSpellLevelConfig, out bool isLevelUp) != null)
        {
            Contexts.sharedInstance.gUI.ShowSpellAwardedUIPanel(spellConfig, addedToPlayer,
                addedToTotalInventory);
        }
    }

    public static void AwardOrLevelUpAllPlayerShipSpecialAmmo()
    {
        foreach (var keyValuePair in AddressableSingletonScriptableObject<SpellConfigDatabase>.Instance
                     .contentTable)
        {
            // Only ShipSpellConfig entries are considered, and other spell configs in the database
            // are skipped.
            if (keyValuePair.Value is ShipSpellConfig shipSpellConfig)
            {
                // do not continue if the incoming item is the basic ship attack.
                if (shipSpellConfig == AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.basicShipAttack) continue;

                Contexts.sharedInstance.game.CreateAddOrLevelUpSpellCommand(shipSpellConfig, out int addedToPlayer, out int addedToTotalInventory, out var newSpellLevelConfig, out bool isLevelUp);
            }
        }
    }

    public static void UnlockShipBlueprint(ShipBlueprintItemData shipBlueprintItemData)
    {
        // The blueprint is added inside the callback, so it reaches the game state only when the
        // panel invokes it.
        Contexts.sharedInstance.gUI.ShowShipBlueprintAwardedUIPanel(shipBlueprintItemData,
            () =>
            {
                // add to blueprint for display at crafting menu.
                Contexts.sharedInstance.game.CreateAddShipBlueprintCommand(shipBlueprintItemData,
                    out bool addedToPlayerList);
            });
    }

    public static void UnlockAllShipBlueprints()
    {
        // remove all ship blueprints.
        AddShipBlueprintSystem.RemoveAllShipBlueprints();

        // Blueprints were cleared just before this, so each database blueprint is added once,
        // starting from an empty list.
        foreach (var keyValuePair in
                 AddressableSingletonScriptableObject<ShipBlueprintDatabase>.Instance.contentTable)
        {
            Contexts.sharedInstance.game.CreateAddShipBlueprintCommand(keyValuePair.Value, out bool added);
        }
    }

    public static void AwardGold(int goldValue)
    {
        // Raw addition to the gold value; negative input subtracts.
        Contexts.sharedInstance.gameState.gold.value.currValue += goldValue;
    }

    public static void AwardCrystal(int value)
    {
        // Raw addition to the crystal value; negative input subtracts.
        Contexts.sharedInstance.gameState.crystal.value.currValue += value;
    }

    public static void DamagePlayerShip(float normalizedParamterOfMaxHealth = 0.1f)
    {
        GameEntity shipEntity = Contexts.sharedInstance.game.playerShipEntity;
        // Does nothing when there is no player ship entity.
        if (shipEntity != null)
        {
            CombatAgent combatAgentValue = shipEntity.combatAgent.value;
            // Damage is a fraction of max health truncated to int: max 150 at 0.1 gives 15, and
            // max 95 at 0.1 gives 9.5, which becomes 9.
            int damage = (int)(combatAgentValue.health.maxValue * normalizedParamterOfMaxHealth);
            combatAgentValue.TakeDamage(damage);
        }
    }

    public static void DamageP1(float normalizedParamterOfMaxHealth = 0.1f)
    {
        // Player 1 is player id 0, and a missing entity is skipped.
        GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

        if (p1 != null)
        {
            CombatAgent combatAgentValue = p1.combatAgent.value;
            int damage = (int)(combatAgentValue.health.maxValue * normalizedParamterOfMaxHealth);
            combatAgentValue.TakeDamage(damage);
        }
    }
    
    public static void ApplyHealToPlayer(int healAmount, int timesToHeal = 1)
    {
        GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

        if (p1 != null)
        {
            // Heals apply as separate calls, so heal 5 with timesToHeal 3 runs CombatSelfHeal
            // three times; zero or negative counts do nothing.
            for (int i = 0; i < timesToHeal; i++)
            {
                p1.CombatSelfHeal(healAmount);
            }
        }
    }

    public static void KillPlayerShip()
    {
        // A fraction of 1 deals damage equal to the ship's full max health.
        DamagePlayerShip(1f);
    }

    public static void KillAllPlayers()
    {
        // The ship is damaged only when GameplayHelper reports it is present; both player kills
        // are guarded inside their own methods.
        if (!GameplayHelper.IsPlayerShipEmpty())
        {
            KillPlayerShip();
        }

        KillP1();
        KillP2();
    }

    public static void KillAllPlayersAndEnemiesInCombat()
    {
        KillAllPlayers();
        KillPlayerShip();

        var combatAgentEntityGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.CombatAgent);

        foreach (var combatAgentEntity in combatAgentEntityGroup)
        {
            // Any combat agent flagged as in combat mode is hit, marked killed and sent the die
            // trigger, with no check on isKilled.
            if (combatAgentEntity.isInCombatMode)
            {
                combatAgentEntity.combatAgent.value.TakeDamage(999999);
                combatAgentEntity.isKilled = true;
                combatAgentEntity.animator.value.SetTrigger(AnimatorHash.DieTrigger);
            }
        }
    }

    public static void KillP1()
    {
        GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

        // Skips a player already killed and requires a scene controller in the world context, so
        // repeated calls do not trigger death again.
        if (p1 != null && !p1.isKilled && Contexts.sharedInstance.world.hasSceneController)
        {
            p1.combatAgent.value.TakeDamage(999999);
            p1.isKilled = true;
            p1.animator.value.SetTrigger(AnimatorHash.DieTrigger);
        }
    }

    public static void KillP2()
    {
        GameEntity p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        if (p2 != null && !p2.isKilled && Contexts.sharedInstance.world.hasSceneController)
        {
            p2.combatAgent.value.TakeDamage(999999);
            p2.isKilled = true;
            // Unlike KillP1's trigger, this jumps player 2's animator straight into the die state
            // on layer 0 at normalized time 0.
            p2.animator.value.Play(AnimatorHash.DieState, 0, 0f);
        }
    }

    public static void AllowSaveConversionToNGPlus()
    {
        if (SaveGameManager.Instance.currSaveSlot != null)
        {
            // Both the main save path and the auto-save path are flagged; nothing happens without
            // a current save slot.
            SaveGameManager.Instance.currSaveSlot.SavePath.AllowNewGamePlusConversion();
            SaveGameManager.Instance.currSaveSlot.autoSavePath.AllowNewGamePlusConversion();
        }
    }

    public static void SetCurrentBatch(int batch)
    {
        // FindObjectsOfType returns every active loaded InfinityTowerSpawnerManager, and each one
        // gets the same batch.
        var infinityTowerSpawnerManagerArray = UnityEngine.Object.FindObjectsOfType<InfinityTowerSpawnerManager>();

        foreach (var infinityTowerSpawnerManager in infinityTowerSpawnerManagerArray)
        {
            infinityTowerSpawnerManager.currBatch = batch;
        }
    }

    public static void TavernTalesSelectEncounterAndStart(TavernTalesEncounterDataAsset encounterDataAsset, int difficultyLevel)
    {
        // Difficulty is finalized before the scene change, so it is already set when the target
        // scene is entered.
        TavernTalesUtility.FinalizeDifficulty(encounterDataAsset, difficultyLevel);
        TavernTalesUtility.GoToTargetScene(encounterDataAsset.targetScenePortal);
    }

    /// <summary>
    /// Prints the internal list of the input stack.
    /// The dev can use this to debug what's in the stack.
    /// </summary>
    public static void PrintInputAndCameraStacks()
    {
        // print input.
        LinkedList<InputState> inputStack = Contexts.sharedInstance.input.inputStack.value.GetInternalList();

        // Each stack builds one string and logs it as a single entry, in the order its internal
        // list enumerates.
        string info =
            "Printing Input Stack Status, top of the stack is printed first:";

        foreach (InputState stackStat in inputStack)
        {
            info += $"\n{stackStat}";
        }

        Debug.Log(info);

        // print FOV.
        LinkedList<CameraFovStackInfo> fovStack = Contexts.sharedInstance.view.cameraStacks.fovStack.GetInternalList();

        info =
            "Printing FOV Stack Status, top of the stack is printed first:";

        foreach (CameraFovStackInfo fov in fovStack)
        {
            info += $"\nInfoType: {fov.infoType}, FOV multiplier: {fov.fovMultiplier}, Persistent: {fov.persistent}";
        }

        Debug.Log(info);

        // print offsets.
        LinkedList<CameraOffsetStackInfo> offsetStack = Contexts.sharedInstance.view.cameraStacks.offsetStack.GetInternalList();

        info =
            "Printing Offset Stack Status, top of the stack is printed first:";

        foreach (CameraOffsetStackInfo offset in offsetStack)
        {
            info += $"\nInfoType: {offset.infoType}, Offset Type: {offset.offsetType}, Offset: {offset.offset}, Offset Distance: {offset.offsetDistance}, Persistent: {offset.persistent}";
        }

        Debug.Log(info);

        // print rotations.
        LinkedList<CameraRotationStackInfo> rotationStack = Contexts.sharedInstance.view.cameraStacks.rotationStack.GetInternalList();

        info =
            "Printing Rotation Stack Status, top of the stack is printed first:";

        foreach (CameraRotationStackInfo rotation in rotationStack)
        {
            info += $"\nInfoType: {rotation.infoType}, Rotation: {rotation.rotation}, Persistent: {rotation.persistent}";
        }

        Debug.Log(info);
    }

    public static void PrintPlayerEquips()
    {
        var playerCharacters = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerCharacter);

        string info = "Printing player equip information...\n\n";
        foreach (var gameEntity in playerCharacters)
        {
            // playerId is zero-based, so id 0 prints as P1.
            info += $"~~P{gameEntity.playerId.value + 1} equip info~~\n";

            info += "Equips: \n";
            // Equipment and trinkets come from two separate lists on the same equippedItems value.
            foreach (Equipment equip in gameEntity.equippedItems.value.GetEquipmentList())
            {
                info += equip.GetItemName() + "\n";
            }

            info += "\nTrinkets: \n";
            foreach (Equipment trinket in gameEntity.equippedItems.value.GetTrinketList())
            {
                info += trinket.GetItemName() + "\n";
            }

            info += "\n\n";
        }

        Debug.Log(info);
    }

    public static void StartInfinityGameOverCutscene()
    {
        // If the lookup table has no respawn FSM object, the method does nothing.
        if (AddressableSingletonScriptableObject<RuntimeLookupTable>.Instance.TryGet(RuntimeLookupTable.Constants
                .infinityTowerRespawnFsm, out GameObject respawnFsmGo))
        {
            PlayMakerFSM respawnFsm = respawnFsmGo.GetComponent<PlayMakerFSM>();
            // The component is enabled before Start is called on its Fsm.
            respawnFsm.enabled = true;
            respawnFsm.Fsm.Start();
        }
    }
}
