/*
 * A tile asset that can show a separate sprite on tilemaps tagged MapTile, and that holds a
 * keyword filter matched against file names either by containment or by suffix.
 */
using UnityEngine;
using UnityEngine.Tilemaps;


namespace ProjectStar
{
    [CreateAssetMenu]
    public class CustomOverworldTile : Tile
    {
        [Header("[ Custom ]")] 
        public Sprite mapUISprite;
        public string folderPathName;

        public KeywordFilter filterType;
    
        [System.Serializable]
        public class KeywordFilter
        {
            public string keyword;
            public KeywordStringSlot slotType;
        }
        
        
        public enum KeywordStringSlot
        {
            Contain,
            EndWith
        }

        /// <summary>
        /// With keyword "_sea", Contain accepts both "tile_sea" and "sea_tile", while EndWith
        /// accepts only "tile_sea"; any other slot value rejects the name.
        /// </summary>
        bool ValidateFilter(string inputFileName)
        {
            if (filterType.slotType == KeywordStringSlot.Contain)
            {
                return inputFileName.Contains(filterType.keyword);
            }
            else if (filterType.slotType == KeywordStringSlot.EndWith)
            {
                return inputFileName.EndsWith(filterType.keyword);
            }

            return false;
        }
        
        public override void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
        {
            // The base tile data is filled first, and only the sprite is replaced. The same tile
            // therefore keeps its normal sprite on other tilemaps and uses mapUISprite only on
            // MapTile-tagged ones.
            base.GetTileData(position, tilemap, ref tileData);

            if(mapUISprite != null && tilemap.GetComponent<Tilemap>().CompareTag("MapTile"))
            {
                tileData.sprite = mapUISprite;
            }
        }
    }
}
