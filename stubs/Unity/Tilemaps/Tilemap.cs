// Stand-in for UnityEngine.Tilemaps and the grid: a tilemap stores its tiles and their matrices by cell on unit cells; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct BoundsInt
    {
        public Vector3Int position, size;
        public BoundsInt(Vector3Int position, Vector3Int size) { this.position = position; this.size = size; }
        public int x => position.x;
        public int y => position.y;
        public int xMax => position.x + size.x;
        public int yMax => position.y + size.y;
        public Vector3Int min => position;
        public Vector3Int max => position + size;
    }

    public class GridLayout : Behaviour
    {
        public Vector3 cellSize = Vector3.one;
        public Vector3 GetCellCenterWorld(Vector3Int position)
            => transform.TransformPoint(Vector3.Scale(new Vector3(position.x + 0.5f, position.y + 0.5f, position.z), cellSize));

        /// <summary>The cell that holds the world position.</summary>
        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            var local = transform.InverseTransformPoint(worldPosition);
            return new Vector3Int(Mathf.FloorToInt(local.x / cellSize.x), Mathf.FloorToInt(local.y / cellSize.y), Mathf.FloorToInt(local.z / cellSize.z));
        }
    }

    public class Grid : GridLayout { }
}

namespace UnityEngine.Tilemaps
{
    public struct TileData
    {
        public Sprite sprite;
        public Color color;
        public Matrix4x4 transform;
        public GameObject gameObject;
    }

    public class ITilemap
    {
        internal Tilemap tilemap;
        public T GetComponent<T>() => tilemap.GetComponent<T>();
    }

    public abstract class TileBase : ScriptableObject
    {
        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData) { }
    }

    public class Tile : TileBase
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Matrix4x4 transform = Matrix4x4.identity;
        public GameObject gameObject;

        public override void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
        {
            tileData.sprite = sprite;
            tileData.color = color;
            tileData.transform = transform;
            tileData.gameObject = gameObject;
        }
    }

    /// <summary>Tiles and their matrices by cell; its bounds enclose the cells that hold a tile.</summary>
    public class Tilemap : GridLayout
    {
        public enum Orientation { XY, XZ, YX, YZ, ZX, ZY, Custom }

        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();
        readonly Dictionary<Vector3Int, Matrix4x4> matrices = new Dictionary<Vector3Int, Matrix4x4>();
        readonly Dictionary<Vector3Int, TileData> tileData = new Dictionary<Vector3Int, TileData>();
        BoundsInt bounds;

        public Color color = Color.white;
        public Orientation orientation;

        public BoundsInt cellBounds => bounds;
        public Vector3Int size => bounds.size;
        public Bounds localBounds
        {
            get
            {
                var min = Vector3.Scale(bounds.position, cellSize);
                var max = Vector3.Scale(bounds.max, cellSize);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        public TileBase GetTile(Vector3Int position) => tiles.TryGetValue(position, out var tile) ? tile : null;

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) { tiles.Remove(position); tileData.Remove(position); }
            else { tiles[position] = tile; RefreshTile(position); }
            Grow(position);
        }

        public void SetTiles(Vector3Int[] positionArray, TileBase[] tileArray)
        {
            for (int i = 0; i < positionArray.Length; i++) SetTile(positionArray[i], tileArray[i]);
        }

        public void ClearAllTiles() { tiles.Clear(); matrices.Clear(); tileData.Clear(); bounds = default; }

        public Matrix4x4 GetTransformMatrix(Vector3Int position) => matrices.TryGetValue(position, out var m) ? m : Matrix4x4.identity;
        public void SetTransformMatrix(Vector3Int position, Matrix4x4 transform) { if (tiles.ContainsKey(position)) matrices[position] = transform; }

        /// <summary>Asks the tile for its data again (a tile's GetTileData may depend on this tilemap).</summary>
        public void RefreshTile(Vector3Int position)
        {
            if (!tiles.TryGetValue(position, out var tile)) return;
            var data = new TileData { color = Color.white, transform = Matrix4x4.identity };
            tile.GetTileData(position, new ITilemap { tilemap = this }, ref data);
            tileData[position] = data;
        }

        public void RefreshAllTiles() { foreach (var position in new List<Vector3Int>(tiles.Keys)) RefreshTile(position); }

        /// <summary>Shrinks the bounds to the cells that hold a tile.</summary>
        public void CompressBounds()
        {
            bounds = default;
            bool first = true;
            foreach (var p in tiles.Keys)
            {
                if (first) { bounds = new BoundsInt(p, Vector3Int.one); first = false; }
                else Grow(p);
            }
        }

        /// <summary>
        /// Does nothing here; in Unity it sets the bounds from the tilemap's origin and size.
        /// </summary>
        public void ResizeBounds() { }

        void Grow(Vector3Int p)
        {
            if (bounds.size.x == 0) { bounds = new BoundsInt(p, Vector3Int.one); return; }
            Vector3Int min = bounds.min, max = bounds.max;
            min = new Vector3Int(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
            max = new Vector3Int(Mathf.Max(max.x, p.x + 1), Mathf.Max(max.y, p.y + 1), Mathf.Max(max.z, p.z + 1));
            bounds = new BoundsInt(min, max - min);
        }
    }

    public class TilemapRenderer : Renderer { }
}
