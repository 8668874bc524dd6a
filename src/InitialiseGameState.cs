/*
 * Sets up the starting game state. The constructor creates the unlocked equipment list, gauges for
 * gold, experience and crystals, level 1, and empty containers for quest items, equipped ship
 * spells, explored map icons and equipped blueprints. It then hooks gold gains into the
 * achievement tracker. Initialize clears the pause flags, routes experience changes to
 * GameStateHelper.OnExpChanged with the player group, and in developer mode overrides the starting
 * gold and crystals.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using Gardaro;
using System;
using ProjectStar.Data;

public class InitialiseGameState : IInitializeSystem
{
    readonly GameContext gameContext;
    GameStateContext gameStateContext;
    IGroup<GameEntity> players;

    public InitialiseGameState(Contexts contexts)
    {
        this.gameContext = contexts.game;
        this.gameStateContext = contexts.gameState;
        // This group of player characters with a combat agent is handed to
        // GameStateHelper.OnExpChanged whenever experience changes.
        players = gameContext.GetGroup(GameMatcher
            .AllOf(GameMatcher.PlayerCharacter,
            GameMatcher.CombatAgent));

        gameContext.SetUnlockedEquipmentList(new List<Equipment>());

        gameStateContext.ReplaceGold(new ValueGauge(0, Constants.MAX_GOLD_AMOUNT));
        gameStateContext.ReplaceExperience(new ValueGauge(0, Int32.MaxValue, false));
        gameStateContext.ReplaceCrystal(new ValueGauge(0, Constants.MAX_CRYSTAL_AMOUNT));
        gameStateContext.ReplaceLevel(1);
        Contexts.sharedInstance.game.ReplaceAwardedQuestItems(new QuestItemContainer());
        Contexts.sharedInstance.game.ReplaceEquippedPlayerShipSpells(new EquippedSpells());
        Contexts.sharedInstance.world.ReplaceMapIconWorldExploredTable(new HashSet<Vector3>());
        Contexts.sharedInstance.game.ReplaceEquippedShipBlueprints(new ShipBlueprintCollection());

        // The gold hook must come after ReplaceGold above, because it subscribes to that gauge's
        // event.
        InitAchievementHooks();
    }

    public void Initialize()
    {
        gameStateContext.SetPause(PauseFlags.None);

        gameStateContext.experience.value.onValueChangedEvent.AddListener((int prevVal, int newVal) =>
        {
            GameStateHelper.OnExpChanged(gameStateContext, players);
        }, false);

        if (GameConfig.Instance.development.enableDeveloperMode)
        {
            gameStateContext.gold.value.currValue = GameConfig.Instance.development.startingGold;
            gameStateContext.crystal.value.currValue = GameConfig.Instance.development.startingCrystals;
        }
    }

    private void InitAchievementHooks()
    {
        gameStateContext.gold.value.onValueChangedEvent.AddListener((int oldVal, int newVal) =>
        {
            // Only increases are counted. For example, gold rising from 100 to 150 adds 50 to
            // OBTAIN_GOLD, while spending adds nothing.
            if (newVal > oldVal)
            {
                SaveGameManager.Instance.currSaveSlot.achievementTracker[AchievementCondition.OBTAIN_GOLD] += newVal - oldVal;
            }
        });
    }
}
