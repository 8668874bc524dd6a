/*
 * Fills a size.x by size.y tilemap with randomly chosen fog tiles. Refresh then walks the map's
 * cell bounds and clears each cell whose world center lies within the configured radius of any
 * explored cell, while every other cell gets a new random fog tile.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using System.Collections.Generic;
using System;

public class FogOfWarTileMap : MonoBehaviour
{
    [SerializeField] public Tilemap fogOfWarTileMap;
    [SerializeField] public List<TileBase> fogOfWarTileVariations = new List<TileBase>();
    [SerializeField] public Vector2Int size;

    public void PopulateFogOfWar()
    {
        // Clear previous map
        fogOfWarTileMap.ClearAllTiles();

        // Generate bulk arrays
        Vector3Int[] positionArr = new Vector3Int[size.x * size.y];
        // One array of positions and one of tiles, matched by index, for a single bulk SetTiles
        // call.
        TileBase[] tileArr = new TileBase[positionArr.Length];

        // Fill arrays
        for (int index = 0; index < positionArr.Length; ++index)
        {
            // Row-major layout: with size.x = 4, index 6 maps to (2, 1).
            positionArr[index] = new Vector3Int(index % size.x, index / size.x, 0);
            // Random terrain
            tileArr[index] = GetRandomFogOfWarTile();
        }

        // With all of the grid spaces populated, bulk set the tiles in the tilemap
        fogOfWarTileMap.SetTiles(positionArr, tileArr);

        // Refresh bounds for correct rendering
        fogOfWarTileMap.RefreshAllTiles();
    }

    TileBase GetRandomFogOfWarTile()
    {
        // The integer Range excludes its upper bound, so every index is valid, but an empty
        // variation list fails on lookup.
        return fogOfWarTileVariations[UnityEngine.Random.Range(0, fogOfWarTileVariations.Count)];
    }

    public void Refresh()
    {
        BoundsInt bounds = fogOfWarTileMap.cellBounds;
        for (int x = bounds.x; x < bounds.xMax; ++x)
        {
            for (int y = bounds.y; y < bounds.yMax; ++y)
            {
                Vector3Int tilePos = new Vector3Int(x, y, 0);
                Vector3 tileWorldPos = fogOfWarTileMap.GetCellCenterWorld(tilePos);
                // A null tile removes the fog from that cell.
                TileBase targetTile = IsInExploredCellRadius(tileWorldPos) ? null : GetRandomFogOfWarTile();

                fogOfWarTileMap.SetTile(tilePos, targetTile);
            }
        }
    }

    bool IsInExploredCellRadius(Vector3 cellWorldPos)
    {
        if (Contexts.sharedInstance.game.hasTerrainExploredCellsTable)
        {
            foreach(Vector3Int exploredWorldPos in Contexts.sharedInstance.game.terrainExploredCellsTable.value)
            {
                // Compares the cell's world x and z against the explored entry's x and y, so
                // explored cells are stored on the ground plane.
                float distanceSq = (cellWorldPos.x - exploredWorldPos.x) * (cellWorldPos.x - exploredWorldPos.x)
                                  + (cellWorldPos.z - exploredWorldPos.y) * (cellWorldPos.z - exploredWorldPos.y);

                // Comparing squared distances avoids a square root: dx 3 and dz 4 give 25, which
                // passes when radiusSq is 25.
                if (distanceSq <= AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.fogOfWarRadiusSq)
                    return true;
            }
        }
        return false;
    }
}
