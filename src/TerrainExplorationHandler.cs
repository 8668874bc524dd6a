/*
 * Records which tilemap cells the two players have stood on in the overworld, in a set stored on
 * the game context. Initialize installs an empty set, and each frame Execute adds the cell under
 * each player. Execute reads the set directly, so Initialize must have run before it.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

public class TerrainExplorationHandler : IExecuteSystem, IInitializeSystem
{
    public TerrainExplorationHandler(Contexts contexts)
    {
    }

    public void Initialize()
    {
        // The constructor's contexts argument is ignored; both methods read the shared instance
        // instead.
        var contexts = Contexts.sharedInstance;

        var game = contexts.game;

        // Replacing rather than adding means every initialization starts a fresh, empty record.
        game.ReplaceTerrainExploredCellsTable(new HashSet<Vector3Int>());
    }

    public void Execute()
    {
        var contexts = Contexts.sharedInstance;

        if (!contexts.world.hasSceneController)
        {
            return;
        }

        var sceneController = contexts.world.sceneController;

        if (sceneController == null || !sceneController.value.sceneData.isOverworld)
        {
            return;
        }

        var game = contexts.game;
        var world = contexts.world;

        // The set is changed in place, so no Replace call or component change is raised. Because
        // it is a HashSet, standing on one cell for many frames stores that cell once.
        HashSet<Vector3Int> exploredCells = game.terrainExploredCellsTable.value;

        if (world.hasTilemapGrid)
        {
            // Player ids 0 and 1 are looked up separately. A missing player, or one without a
            // transform, is skipped.
            var playerOne = game.GetEntityWithPlayerId(0);
            var playerTwo = game.GetEntityWithPlayerId(1);

            TilemapGridComponent tilemapGrid = world.tilemapGrid;
            if (tilemapGrid != null && tilemapGrid.value != null)
            {
                if (playerOne != null && playerOne.hasTransform)
                {
                    var oneCell = tilemapGrid.value.WorldToCell(playerOne.transform.value.position);
                    exploredCells.Add(oneCell);
                }
                if (playerTwo != null && playerTwo.hasTransform)
                {
                    var twoCell = tilemapGrid.value.WorldToCell(playerTwo.transform.value.position);
                    exploredCells.Add(twoCell);
                }
            }
        }

        
    }
}
