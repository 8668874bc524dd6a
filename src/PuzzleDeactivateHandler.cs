/*
 * Moves completed puzzle answers to Deactivated once all their loot chests have been taken.
 * Initialize subscribes one listener for each chest ID in every answer's loot table. Whenever any
 * of those chest events fires, every answer entity is checked again.
 */
using Entitas;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;

public class PuzzleDeactivateHandler : IInitializeSystem, ISystem
{
    private readonly IGroup<GameEntity> puzzleAnswerEntities;

    public PuzzleDeactivateHandler(Contexts contexts)
    {
        this.puzzleAnswerEntities = contexts.game.GetGroup(GameMatcher.PuzzleAnswer);
    }

    public void Initialize()
    {
        foreach (var item in PuzzleAnswerDatabase.Instance.contentTable)
        {
            var lootTable = item.Value.GetLootChestIDTable();
            foreach (var chestID in lootTable)
            {
                Relays.chestEvents.GetChestIDEvent(chestID).AddListener(OnPuzzleAnswerChestObtained);
            }
        }
    }

    private void OnPuzzleAnswerChestObtained()
    {
        foreach (var entity in this.puzzleAnswerEntities)
        {
            // Only Completed answers change state; Idle or Activated answers stay as they are even
            // if their loot is gone.
            if (entity.puzzleAnswerState.value == PuzzleAnswerState.Completed && 
                PuzzleHelper.IsPuzzleAnswerLootedCompletely(entity.puzzleAnswer.puzzleAnswerData))
            {
                entity.puzzleAnswerState.value = PuzzleAnswerState.Deactivated;
            }
        }
    }
}
