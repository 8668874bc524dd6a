/*
 * Splits a tilemap into horizontal bands of child tilemaps, each tilesPerSlice rows tall, copying
 * tiles and their transform matrices into them. Each child copies the parent's layer, colour,
 * orientation, tag and renderer sorting settings. It is parented to the source tilemap at the
 * local origin and left inactive.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public static class TileSplitHelper {
    public static void Split(Tilemap tilemap, int tilesPerSlice) {
        Debug.Log(tilemap.size);
        Tilemap parentTilemap = tilemap.GetComponent<Tilemap>();
        TilemapRenderer parentTilemapRenderer = tilemap.GetComponent<TilemapRenderer>();
        Bounds bounds = tilemap.localBounds;
        int minX = Mathf.FloorToInt(bounds.center.x - bounds.extents.x);
        int minY = Mathf.FloorToInt(bounds.center.z - bounds.extents.z);

        Tilemap childTilemap = null;
        for (int y = minY; y < minY + tilemap.size.y; y++) {
            // A new child starts every tilesPerSlice rows from the bottom; for example, with minY
            // -10 and 4 rows per slice, children start at rows -10, -6 and -2.
            if ((y - minY) % tilesPerSlice == 0) {
                childTilemap = new GameObject("ChildTilemap " + y).AddComponent<Tilemap>();
                childTilemap.gameObject.layer = parentTilemap.gameObject.layer;
                childTilemap.color = parentTilemap.color;
                childTilemap.orientation = parentTilemap.orientation;
                childTilemap.tag = parentTilemap.tag;

                var childTilemapRenderer = childTilemap.gameObject.AddComponent<TilemapRenderer>();
                childTilemapRenderer.sharedMaterial = parentTilemapRenderer.sharedMaterial;
                childTilemapRenderer.sortingLayerName = parentTilemapRenderer.sortingLayerName;
                childTilemapRenderer.sortingOrder = parentTilemapRenderer.sortingOrder;
                childTilemap.transform.parent = tilemap.transform;
                childTilemap.transform.localPosition = Vector3.zero;
                childTilemap.gameObject.SetActive(false);
            }

            // Each row copies tilemap.size.x cells starting at minX into the current child,
            // keeping the source cell coordinates.
            for (int x = minX; x < minX + tilemap.size.x; x++) {
                tilemap.GetTile(new Vector3Int(x, y));
                Vector3Int location = new Vector3Int(x, y);
                childTilemap.SetTile(location, tilemap.GetTile(location));
                childTilemap.SetTransformMatrix(location, tilemap.GetTransformMatrix(location));
            }
            // These run after every copied row, not only when a slice is finished.
            childTilemap.RefreshAllTiles();
            childTilemap.CompressBounds();
            childTilemap.ResizeBounds();
        }
    }
}
