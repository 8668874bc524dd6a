/*
 * Activates only the tilemap slices near the main camera's z position in the overworld. It also
 * switches the sunset between a full renderer and a low-resolution object. GetTilemaps splits each
 * parent tilemap into child slices with TileSplitHelper and records each slice's z range, in
 * order, for each parent. Start hides every slice and disables the parent tilemaps. Update
 * converts the camera z into a half-grid index and calls ToggleCurrentGrid only when that index
 * changes. prevRenderers carries the slices activated by the last toggle so they can be hidden
 * once they leave view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class TilemapZCullingCheck : Gardaro.SingletonMonoBehaviour<TilemapZCullingCheck>
{
    public List<Tilemap> tilemapParents = new List<Tilemap>();
    public List<ListWrapper> tilemapList = new List<ListWrapper>();
    private List<GameObject> prevRenderers = new List<GameObject>();
    private List<GameObject> currentRenderers = new List<GameObject>();

    /// <summary>
    /// This starting value means the first Update with any other grid index triggers a toggle.
    /// </summary>
    private int zPosition = -50;
    public int sunsetVisibleZ = 100;
    public TilemapRenderer sunsetRenderer;
    public GameObject sunsetLowRes;
    int gridSize = 20;
    int viewableGridDepth = 1;
    
    [System.Serializable]
    public struct TilemapRendererObj
    {
        [SerializeField] public GameObject tilemapObj;
        [SerializeField] public int min;
        [SerializeField] public int max;

        public TilemapRendererObj(GameObject _tilemapObj, int _min, int _max)
        {
            this.tilemapObj = _tilemapObj;
            this.min = _min;
            this.max = _max;
        }
        
        /// <summary>
        /// Both bounds are exclusive, so a position equal to min or max returns false.
        /// </summary>
        public bool Compare(int position) 
        {
            if (position > min && position < max)
                return true;
            return false;
        }
    }

    [System.Serializable]
    public class ListWrapper
    {
        public List<TilemapRendererObj> tilemapRendererList;
    }

    void Start()
    {
        // Values from config replace the serialized defaults before any toggling happens.
        gridSize = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.tileMapSlicingGridSize;
        viewableGridDepth = AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig
            .visibleTileDepth;
        
        Debug.Log("tilemapList " + tilemapList.Count);
        foreach (ListWrapper tilemap in tilemapList)
        {
            Debug.Log("tilemap " + tilemap.tilemapRendererList.Count);
            foreach (TilemapRendererObj tilemapRenderer in tilemap.tilemapRendererList)
            {
                tilemapRenderer.tilemapObj.SetActive(false);
            }
        }
        foreach (Tilemap tilemapParent in tilemapParents)
        {
            tilemapParent.gameObject.GetComponent<Tilemap>().enabled = false;
            tilemapParent.gameObject.GetComponent<TilemapRenderer>().enabled = false;
        }
    }

    void Update()
    {
        var sceneController = Contexts.sharedInstance.world.sceneController.value;
        // Culling runs only in the overworld, or when no scene controller is set.
        if(sceneController && !sceneController.sceneData.isOverworld) return;
        
        // The index counts half-grid steps; with gridSize 20, a camera z of 35 gives floor(35 /
        // 10) = 3.
        int currentGrid = Mathf.FloorToInt(Contexts.sharedInstance.view.cameraRoot.value.mainCam.transform.position.z / (gridSize * 0.5f));

        if (currentGrid != zPosition)
        {
            ToggleCurrentGrid(currentGrid);

            zPosition = currentGrid;
        }
    }

    void ToggleCurrentGrid(int currentGrid)
    {
        for (int i = 0; i < tilemapList.Count; i++)
        {
            // firstGrid is the first slice's min expressed in the same half-grid units, and
            // dividing the difference by 2 converts it to whole slices. Example: gridSize 20,
            // first min 0, currentGrid 3 gives gridVal 1. Integer division truncates toward zero,
            // so a difference of -3 gives -1 and is kept, while -4 gives -2 and skips this list.
            int firstGrid = Mathf.FloorToInt(tilemapList[i].tilemapRendererList[0].min / (gridSize * 0.5f));
            int gridVal = (currentGrid - firstGrid) / 2;
            
            if(gridVal < -1) continue;
            
            gridVal = Mathf.Clamp(gridVal, 0, tilemapList[i].tilemapRendererList.Count - 1);
            // The loop collects slices from gridVal - 1 up to gridVal + viewableGridDepth; with a
            // depth of 1 and gridVal 1, that is indices 2, 1 and 0. Indices outside the list are
            // skipped.
            for (int j = viewableGridDepth; j > -2; j--)
            {
                int currIndex = gridVal + j;
                if (currIndex >= 0 && currIndex <= tilemapList[i].tilemapRendererList.Count - 1)
                {
                    TilemapRendererObj rendererObj = tilemapList[i].tilemapRendererList[currIndex];
                    currentRenderers.Add(rendererObj.tilemapObj);
                }
            }
            foreach (var currentRenderer in currentRenderers)
            {
                currentRenderer.SetActive(true);
            }
        }
    
        // After current slices are removed from the previous set, only the slices that left view
        // remain, and those are deactivated.
        foreach (var currentRenderer in currentRenderers)
        {
            prevRenderers.Remove(currentRenderer);
        }

        foreach (var spriteRenderer in prevRenderers)
        {
            spriteRenderer.SetActive(false);
        }

        // The current set becomes the previous set for the next toggle, and currentRenderers is
        // emptied so it starts fresh next time.
        prevRenderers.Clear();
        foreach (var currentRenderer in currentRenderers)
        {
            prevRenderers.Add(currentRenderer);
        }
        currentRenderers.Clear();
            
        //Now handle sunset rendering
        Debug.Log("grid num " +currentGrid);
        // The full sunset renderer replaces the low-resolution object once currentGrid × gridSize
        // reaches sunsetVisibleZ; for example, grid 5 with size 20 gives 100.
        if (currentGrid * gridSize >= sunsetVisibleZ)
        {
            sunsetRenderer.enabled = true;
            sunsetLowRes.SetActive(false);
        }
        else
        {
            sunsetRenderer.enabled = false;
            sunsetLowRes.SetActive(true);
        }
        
    }

    /// <summary>
    /// Rebuilds the slice lists from scratch. Existing children are destroyed with DestroyImmediate
    /// before re-splitting, so older slices are not recorded again.
    /// </summary>
    public void GetTilemaps()
    {
        tilemapList.Clear();
        foreach (var tilemapParent in tilemapParents)
        {
            //First destroy all children
            while (tilemapParent.transform.childCount > 0)
            {
                DestroyImmediate(tilemapParent.transform.GetChild(0).gameObject);
            }
            
            TileSplitHelper.Split(tilemapParent, AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.tileMapSlicingGridSize);
            ListWrapper newList = new ListWrapper();
            newList.tilemapRendererList = new List<TilemapRendererObj>();
            for (int i = 0; i < tilemapParent.transform.childCount; i++)
            {
                var currObj = tilemapParent.transform.GetChild(i).gameObject;
                TilemapRendererObj tilemapRendererObj = new TilemapRendererObj(currObj, Mathf.RoundToInt(currObj.GetComponent<TilemapRenderer>().bounds.min.z), Mathf.RoundToInt(currObj.GetComponent<TilemapRenderer>().bounds.max.z));
                // A slice is kept only if its min is at or beyond the previous slice's max, which
                // keeps each list ordered and non-overlapping as ToggleCurrentGrid's index math
                // needs. Other slices are logged as errors and dropped.
                if(newList.tilemapRendererList.Count == 0 || tilemapRendererObj.min >= newList.tilemapRendererList[newList.tilemapRendererList.Count - 1].max)
                    newList.tilemapRendererList.Add(tilemapRendererObj);
                else
                    Debug.LogError("Not generated with tool" + currObj.gameObject.name + "  " + tilemapRendererObj.min + "  " + newList.tilemapRendererList[newList.tilemapRendererList.Count - 1].max);
                Debug.Log("tile list " + newList.tilemapRendererList.Count);
            }
            tilemapList.Add(newList);
        }
    }
}
