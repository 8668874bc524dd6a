/*
 * Drops loot over time for entities that carry a loot drop event, a loot table, a timer and a
 * position. Each frame, the timer gains deltaTime. When it reaches the goal, the current item
 * spawns. The index then moves to the next item that passes its probability roll, and that item's
 * delay becomes the new goal. When the index runs past the list, the entity is marked destroyed
 * and the table's completion relay is dispatched.
 */
using UnityEngine;
using Entitas;
using System.Collections.Generic;

public class LootDropHandler : IExecuteSystem
{
    /// <summary>
    /// buffer is reused every frame to take a snapshot of the group.
    /// </summary>
    private GameContext context;
    private IGroup<GameEntity> entities;
    private List<GameEntity> buffer;

    public LootDropHandler(Contexts contexts)
    {
        context = contexts.game;
        buffer = new List<GameEntity>();
        // Only entities with all four components are handled.
        entities = context.GetGroup(GameMatcher.AllOf(
                GameMatcher.LootDropEvent,
                GameMatcher.LootTable,
                GameMatcher.LootTimer,
                GameMatcher.Position
            ));
    }

    //NOTE: This is for spawning sequentially.
    public void Execute()
    {
        if (entities.count == 0)
            return;

        // Copies the group into buffer, so marking entities destroyed inside the loop does not
        // change the list being walked.
        entities.GetEntities(buffer);

        for (int entityIdx = 0; entityIdx < buffer.Count; entityIdx++)
        {
            // Spawn an object, then wait for a set amount of time before next item is spawned

            GameEntity entity = buffer[entityIdx];

            Vector3 pos = entity.position.value;
            float dt = Time.deltaTime;

            LootTable lootTable = entity.lootTable.value;
            var timer = entity.lootTimer;
            var list = lootTable.list;
            float lootDropSpread = lootTable.lootDropSpread;

            // The timer is a reference, so these changes stay on the component across frames.
            timer.elapsed += dt;

            // This catches a table that was already used up, including an empty list.
            if (timer.currIndex >= list.Count)
            {
                entity.isDestroyed = true;
                lootTable.onLootDropCompleteCallback.Dispatch();
                continue;
            }

            // Subroutine spawn timer
            while (timer.elapsed >= timer.goal)
            {
                LootTableItem item = list[timer.currIndex];

                if (entity.hasLootMultiplier)
                {
                    // The drop level defaults to 1 when the entity has no LootDropLevel.
                    int dropLevel = 1;
                    if (entity.hasLootDropLevel)
                        dropLevel = entity.lootDropLevel.value;

                    LootDropHelper.SpawnLootTableItem(item, pos, lootDropSpread, entity.lootMultiplier, dropLevel);
                }
                else
                {
                    LootDropHelper.SpawnLootTableItem(item, pos, lootDropSpread);
                }

                // NOTE: This sets the delay on "next" item that will be dropped.
                while (++timer.currIndex < list.Count)
                {
                    LootTableItem nextItem = list[timer.currIndex];

                    if (Random.Range(0f, 1f) < nextItem.probability)
                    {
                        // This item has spawned, so reset the timer.elapsed, and ready for next item.
                        timer.elapsed = 0;
                        timer.goal = nextItem.delayAfterPrev;
                        break;
                    }
                }

                // No item after the one just spawned passed its roll, so the drop is complete.
                if (timer.currIndex >= list.Count)
                {
                    entity.isDestroyed = true;
                    lootTable.onLootDropCompleteCallback.Dispatch();
                    break;
                }
            }
        }
    }
}
