/*
 * Builds, places, shows and removes the map's icon UI objects when a GUI panel's display status
 * changes. While the panel is showing, UpdateMapIcons sets each existing icon's visibility from
 * its linked world entity and the explored-area table, and spawns new quest checkpoint icons. When
 * the panel hides, only those quest icons are vacated and flagged destroyed. CreateAllMapIcons and
 * DestroyAllMapIcons are static and share the allMapIconsCreated flag, so the full set is built
 * once per create/destroy cycle. Every icon goes through CreateMapIconHelper, which spawns the
 * prefab for its type, parents it and registers a GUI entity holding the icon and its
 * RectTransform. Draw order is kept through sibling indices: the center crosshair goes first and
 * the priority display root goes last.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Gardaro;
using ProjectStar;
using UnityEngine;

public class MapIconHandler : ReactiveSystem<GUIEntity>
{
    /// <summary>
    /// Quest checkpoint icon entities made by the latest UpdateMapIcons pass.
    /// DestroyAllQuestMapIcons vacates and destroys exactly these when the panel hides.
    /// </summary>
    List<GUIEntity> questMapIconEntities = new List<GUIEntity>();

    /// <summary>
    /// Static, so it is shared by all instances and by the static create and destroy methods. It is
    /// set once CreateAllMapIcons gets past its other guards and cleared by DestroyAllMapIcons, so
    /// repeated create calls do nothing until the next destroy.
    /// </summary>
    static bool allMapIconsCreated = false;

    public MapIconHandler(Contexts contexts) : base(contexts.gUI)
    {
    }

    /// <summary>
    /// Each collected entity carries a display status. Showing refreshes visibility and quest
    /// icons; hiding removes only the quest icons and leaves the rest in place.
    /// </summary>
    protected override void Execute(List<GUIEntity> entities)
    {
        foreach (GUIEntity guiEntity in entities)
        {
            bool isShowingMapPanel = guiEntity.uIPanelDisplayStatus.isShowing;

            if (isShowingMapPanel)
            {
                UpdateMapIcons();
            }
            else
            {
                DestroyAllQuestMapIcons();
            }
        }
    }

    /// <summary>
    /// Orders icons by descending world z, then applies their positions as sibling indices, so
    /// icons with lower z draw later and end up on top. Example: z values 2, 9 and 5 sort to 9, 5,
    /// 2 and get sibling indices 0, 1 and 2.
    /// </summary>
    static void SortMapIcons(List<MapIcon> targetMapIcons)
    {
        //sort map icons in z-axis
        targetMapIcons.Sort(delegate (MapIcon itemA, MapIcon itemB)
        {
            // Comparing B to A, rather than A to B, is what makes the order descending.
            return itemB.transform.position.z.CompareTo(itemA.transform.position.z);
        });

        for (int i = 0; i < targetMapIcons.Count; i++)
        {
            MapIcon targetMapIcon = targetMapIcons[i];
            MapUIWorldSceneController mapUIWorldSceneController = Contexts.sharedInstance.world.mapUIWorldSceneController.value;

            // Icons already moved under the priority display root keep their own order there and
            // are not given an index from this list.
            if (targetMapIcon.transform.parent != mapUIWorldSceneController.mapIconPriorityDisplayRoot.transform)
            {
                //set based off sorting index
                targetMapIcon.transform.SetSiblingIndex(i);
            }
        }
    }

    /// <summary>
    /// Returns without building outside the overworld or before the map icon canvas exists. Those
    /// two guards run before the flag is set, so a later call can still build. Once the flag is
    /// set, further calls do nothing.
    /// </summary>
    public static void CreateAllMapIcons()
    {
        bool isInOverworld = Contexts.sharedInstance.world.hasSceneController && Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld;

        if (!isInOverworld)
        {
            return;
        }

        UnityEngine.Debug.Log("[ MapIconHandler ] ------ Creating All Map Icons");

        // Ensure that the Map Icon Canvas has been setup first.
        if (!Contexts.sharedInstance.gUI.hasMapIconCanvas)
        {
            return;
        }

        if (allMapIconsCreated)
        {
            return;
        }

        allMapIconsCreated = true;

        // Initialize Map Marker and Search Results Icon lists.
        List<MapIcon> newlyCreatedMapIcons = new List<MapIcon>();

        // Generate Map Icons for Remaining Game Entities
        IGroup<GameEntity> entitiesWithMapIcon = Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.MapIconDisplayLink).NoneOf(GameMatcher.Destroyed));

        // Only entities with a display link that are not flagged destroyed are visited. An owner
        // without a live transform, or a link whose display type is None, gets no icon.
        foreach (GameEntity curMapIconEntity in entitiesWithMapIcon)
        {
            GameEntity ownerEntity = curMapIconEntity.mapIconDisplayLink.owner;

            if (ownerEntity != null && ownerEntity.hasTransform && ownerEntity.transform.value != null)
            {
                if (curMapIconEntity.mapIconDisplayLink.displayType != MapIconType.None)
                {
                    // Get the world position of the game entity associated with the mapb icon
                    Vector3 worldPos = ownerEntity.transform.value.position;

                    GUIEntity mapIconGUIEntity;
                    MapIcon curMapIcon;

                    //if it's a chest that is destroyed, skip it
                    if (ownerEntity.hasChest)
                    {
                        ChestBehaviour chestBehaviour = ownerEntity.chest.value;
                        // Chests whose ID is already in the current save slot's chest data get no
                        // icon. UpdateMapIcons applies the same test to hide the icons of chests
                        // opened later.
                        if (SaveGameManager.Instance.currSaveSlot.savedChestData.ContainsKey(chestBehaviour.GetChestID()))
                        {
                            continue;
                        }
                    }

                    // The icon is placed at the owner's current world position. The GUI entity
                    // output is not used here, because later passes find icons through the GUI
                    // context.
                    curMapIcon = CreateMapIconHelper<MapIcon>(curMapIconEntity.mapIconDisplayLink.displayType, worldPos, ownerEntity, out mapIconGUIEntity);

                    newlyCreatedMapIcons.Add(curMapIcon);
                }
            }
        }

        // Sorting runs once, after all new icons exist, so the indices cover the whole new set.
        SortMapIcons(newlyCreatedMapIcons);

        // The crosshair is forced to the first sibling so every icon draws over it. The priority
        // root is moved to the last sibling so prioritized icons draw over all others.
        Contexts.sharedInstance.gUI.mapUICenterCrosshair.value.transform.SetAsFirstSibling();

        var mapUIWorldSceneController = Contexts.sharedInstance.world.mapUIWorldSceneController.value;
        mapUIWorldSceneController.mapIconPriorityDisplayRoot.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Gives the second player's entity (player id 1) a map icon, or relinks an existing Player2
    /// icon to it. It acts only once a Player1 icon exists, because a newly created icon takes that
    /// icon's sibling index.
    /// </summary>
    void SafeCreateSecondPlayerMapIcon()
    {
        GameEntity player2MapMarkerGameEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        if (player2MapMarkerGameEntity == null)
        {
            return;
        }

        //check for map icon existing first
        GUIEntity player1MapIcon = Contexts.sharedInstance.gUI.GetEntitiesWithMapIconMapIconType(MapIconType.Player1).FirstOrDefault();

        if (player1MapIcon == null)
        {
            return;
        }

        GUIEntity currPlayer2MapIconGUIEntity = Contexts.sharedInstance.gUI.GetEntitiesWithMapIconMapIconType(MapIconType.Player2).FirstOrDefault();

        if (currPlayer2MapIconGUIEntity != null && currPlayer2MapIconGUIEntity.hasMapIcon)
        {
            // For an existing icon only the world link changes, so the visibility pass below
            // tracks the current entity.
            currPlayer2MapIconGUIEntity.mapIcon.worldEntityLink = player2MapMarkerGameEntity;
        }
        else if (player2MapMarkerGameEntity != null && player2MapMarkerGameEntity.hasMapIconDisplayLink)
        {
            GameEntity ownerEntity = player2MapMarkerGameEntity.mapIconDisplayLink.owner;

            if (ownerEntity != null)
            {
                Vector3 worldPos = ownerEntity.transform.value.position;
                GUIEntity mapIconGUIEntity;
                MapIcon curMapIcon;

                curMapIcon = CreateMapIconHelper<MapIcon>(MapIconType.Player2, worldPos, ownerEntity, out mapIconGUIEntity);

                // When both icons share a parent, inserting at Player1's index pushes Player1 one
                // place later, so Player1 draws above Player2.
                curMapIcon.transform.SetSiblingIndex(player1MapIcon.mapIcon.value.transform.GetSiblingIndex());
            }
        }
    }

    /// <summary>
    /// Runs only in the overworld. It first fixes up the second player's icon, then decides
    /// visibility for each existing icon, then rebuilds the quest checkpoint icons, and finally
    /// restores the crosshair and priority root ordering.
    /// </summary>
    void UpdateMapIcons()
    {
        bool isInOverworld = Contexts.sharedInstance.world.hasSceneController && Contexts.sharedInstance.world.sceneController.value.sceneData.isOverworld;

        if (!isInOverworld)
        {
            return;
        }

        SafeCreateSecondPlayerMapIcon();

        UnityEngine.Debug.Log("[ MapIconHandler ] ------ Updating Map Icons");

        var mapIconEntities = Contexts.sharedInstance.gUI.GetEntities(GUIMatcher.MapIcon);

        //disable the map icon; this way, we can easily enable only relevant ones
        foreach (GUIEntity guiEntity in mapIconEntities)
        {
            MapIcon mapIcon = guiEntity.mapIcon.value;
            // Icons whose world link is missing or has lost its transform are hidden and skipped,
            // so they keep their last position.
            if (guiEntity.mapIcon.worldEntityLink == null || !guiEntity.mapIcon.worldEntityLink.hasTransform || guiEntity.mapIcon.worldEntityLink.transform.value == null)
            {
                mapIcon.gameObject.SetActive(false);
                continue;
            }

            MapIconType mapIconType = guiEntity.mapIcon.mapIconType;
            GameEntity mapIconWorldEntity = guiEntity.mapIcon.worldEntityLink;
            Vector3 worldPos = mapIconWorldEntity.transform.value.position;

            // Dungeon icons refresh their completion display from the linked entity whether or not
            // they end up visible.
            DungeonMapIcon dungeonMapIcon = mapIcon as DungeonMapIcon;
            if (dungeonMapIcon != null)
            {
                dungeonMapIcon.UpdateCompletionProgress(mapIconWorldEntity);
            }

            if (mapIconWorldEntity.hasChest)
            {
                ChestBehaviour chestBehaviour = mapIconWorldEntity.chest.value;
                if (SaveGameManager.Instance.currSaveSlot.savedChestData.ContainsKey(chestBehaviour.GetChestID()))
                {
                    // A chest that has been opened has its icon hidden and is skipped.
                    mapIcon.gameObject.SetActive(false);
                    continue;
                }
            }

            // The icon is hidden first, so it stays hidden unless one of the checks below turns it
            // back on.
            mapIcon.gameObject.SetActive(false);

            bool isMapIconAlwaysVisible = false;
            // Types missing from the icon info table count as not always visible.
            if (GameConfig.Instance.mapConfig.mapIconInfoTable.TryGetValue(mapIconType, out MapConfig.MapIconInfo mapIconInfo))
            {
                isMapIconAlwaysVisible = mapIconInfo.alwaysVisible;
            }

            if (!isMapIconAlwaysVisible)
            {
                // An icon is shown when it lies within the hotspot radius of any explored point on
                // the XZ plane; height is ignored. Example: with radius 10 and an explored point
                // at x 0, z 0, an icon at x 3, z 4 (distance 5) is shown, while one at x 30, z 0
                // stays hidden. The development unlock flag is tested inside this loop, so it only
                // applies when the explored table has at least one entry.
                foreach (Vector3 exploredArea in Contexts.sharedInstance.world.mapIconWorldExploredTable.value)
                {
                    if (PhysicsUtility.PtInCircleXZ(exploredArea, worldPos, GameConfig.Instance.mapConfig.mapIconWorldHotSpotRadius) || GameConfig.Instance.development.unlockAllExploredMapIcons)
                    {
                        mapIcon.gameObject.SetActive(true);

                        RectTransform targetRectTransform = mapIcon.GetComponent<RectTransform>();
                        // Moving the RectTransform to the world position keeps the icon over its
                        // entity as the entity moves.
                        targetRectTransform.position = worldPos;
                        break;
                    }
                }
            }
            else
            {
                mapIcon.gameObject.SetActive(true);

                RectTransform targetRectTransform = mapIcon.GetComponent<RectTransform>();
                targetRectTransform.position = worldPos;
            }
        }

        // From here on, the list holds only the quest icons created in this pass.
        questMapIconEntities.Clear();

        // One icon is created per checkpoint of every quest in the table, using the main-quest
        // type or the side-quest type. These icons have no owner entity, so the visibility loop
        // above hides any that still exist on a later pass.
        foreach (var questEntry in QuestCheckpointDatabase.Instance.questCheckpointTable)
        {
            foreach (var checkpointInfo in questEntry.Value)
            {
                MapIcon curMapIcon = null;
                Vector3 worldPos = checkpointInfo.location;
                GUIEntity mapIconGUIEntity = null;

                if (questEntry.Key.isMainQuest)
                {
                    curMapIcon = CreateMapIconHelper<MapIcon>(MapIconType.MainQuestCheckpoint, worldPos, ownerEntity: null, out mapIconGUIEntity);
                }
                else
                {
                    curMapIcon = CreateMapIconHelper<MapIcon>(MapIconType.SideQuestCheckpoint, worldPos, ownerEntity: null, out mapIconGUIEntity);
                }

                questMapIconEntities.Add(mapIconGUIEntity);

                // Setting each quest icon as the last sibling puts it above the icons already on
                // the canvas.
                curMapIcon.transform.SetAsLastSibling();

                RectTransform curIconRect = curMapIcon.GetComponent<RectTransform>();

                //offset if clashing with dungeon icon
                foreach (GUIEntity guiEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.MapIcon))
                {
                    // Only dungeon icons other than this icon are tested. At the first overlap the
                    // quest icon is shifted once by the configured offset and the loop stops, so
                    // overlapping a second dungeon icon does not shift it again.
                    if (guiEntity.mapIcon.mapIconType == MapIconType.Dungeon && guiEntity.mapIcon.value != curMapIcon)
                    {
                        RectTransform dungeonRect = guiEntity.rectTransform.value;

                        if (MapHelper.RectTransformOverlaps(curIconRect, dungeonRect))
                        {
                            curIconRect.position += GameConfig.Instance.mapConfig.questMapIconOffset;
                            break;
                        }
                    }
                }

                if (curMapIcon != null)
                {
                    // The title comes from the quest and the description from the checkpoint, each
                    // passed with its term field.
                    curMapIcon.SetTitle(questEntry.Key.questName, questEntry.Key.questNameTerm);
                    curMapIcon.SetDescriptionContent(checkpointInfo.displayMessage, checkpointInfo.displayMessageTerm);
                }
            }
        }

        // Quest icons were just made last siblings, so the crosshair and priority root order is
        // restored here, each only when its component exists.
        if (Contexts.sharedInstance.gUI.hasMapUICenterCrosshair)
        {
            Contexts.sharedInstance.gUI.mapUICenterCrosshair.value.transform.SetAsFirstSibling();
        }

        if (Contexts.sharedInstance.world.hasMapUIWorldSceneController)
        {
            var mapUIWorldSceneController = Contexts.sharedInstance.world.mapUIWorldSceneController.value;
            mapUIWorldSceneController.mapIconPriorityDisplayRoot.transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// Spawns the prefab for the icon type and, if the object carries a T component, sets it up in
    /// this order: canvas parent, a new GUI entity holding the icon, type, owner and collider plus
    /// its RectTransform, interactivity from config, then world position and rotation. If the
    /// component is missing it returns null with a null GUIEntityRef and leaves the spawned object
    /// as it is.
    /// </summary>
    static T CreateMapIconHelper<T>(MapIconType mapIconType, Vector3 worldPos, GameEntity ownerEntity, out GUIEntity GUIEntityRef) where T : MapIcon
    {
        GUIEntityRef = null;
        T curMapIcon = null;

        Canvas mapIconCanvas = Contexts.sharedInstance.gUI.mapIconCanvas.canvas;

        GameObject spawnedMapIcon = SpawnRelevantMapIcon(mapIconType);

        if (spawnedMapIcon.TryGetComponent<T>(out curMapIcon))
        {
            curMapIcon.Populate(mapIconType, ownerEntity);

            //Before anything else, we define the MapIcon parent
            curMapIcon.transform.SetParent(mapIconCanvas.transform);

            // The GUI entity stores the icon's world collider, which is how mouse raycast hits are
            // mapped back to icons.
            GUIEntityRef = Contexts.sharedInstance.gUI.CreateEntity();
            GUIEntityRef.AddMapIcon(curMapIcon, mapIconType, ownerEntity, curMapIcon.worldCollider);
            GUIEntityRef.AddRectTransform(curMapIcon.GetComponent<RectTransform>());

            bool isMapIconSelectable = false;
            //Disable the MapIcon's UIButton functionality
            if (GameConfig.Instance.mapConfig.mapIconInfoTable.TryGetValue(mapIconType, out MapConfig.MapIconInfo curMapIconInfo))
            {
                // Types not in the info table stay non-selectable.
                isMapIconSelectable = curMapIconInfo.selectable;
            }
            curMapIcon.ToggleInteraction(isMapIconSelectable);

            //Set Position and Rotation
            RectTransform mapIconRectTransform = curMapIcon.GetComponent<RectTransform>();
            mapIconRectTransform.position = worldPos;
            // A 90 degree turn about X lays the icon flat in the horizontal plane, matching the XZ
            // distance checks used for visibility.
            mapIconRectTransform.rotation = Quaternion.Euler(90f, 0f, 0f);
            //So it doesn't break when it gets parented to Map World Scene Controller
            mapIconRectTransform.localScale = new Vector3(1f, 1f, 1f);

            //check if it's in priority list
            if (GameConfig.Instance.mapConfig.mapIconSpritePrioritizedDisplay.Contains(mapIconType))
            {
                //parent it to the MapUIWorldSceneController
                MapUIWorldSceneController targetMapUIWorldSceneController = Contexts.sharedInstance.world.mapUIWorldSceneController.value;
                // Prioritized types move under the priority root, which is kept as the last
                // sibling so they draw above the other icons.
                curMapIcon.transform.SetParent(targetMapUIWorldSceneController.mapIconPriorityDisplayRoot.transform);
            }
            else
            {
                // All other icons go to the front of their parent's children, beneath icons added
                // later.
                curMapIcon.transform.SetAsFirstSibling();
            }
        }

        return curMapIcon;
    }

    /// <summary>
    /// Chooses the spawn key from the type. Dungeon, MapRegionInfo and Marker have their own keys;
    /// every other type uses the generic key.
    /// </summary>
    static GameObject SpawnRelevantMapIcon(MapIconType mapIconType)
    {
        string keyName = "MapIcon";
        switch (mapIconType)
        {
            case MapIconType.Dungeon:
                keyName = "DungeonMapIcon";
                break;
            case MapIconType.MapRegionInfo:
                keyName = "MapRegionInfoMapIcon";
                break;
            case MapIconType.Marker:
                keyName = "MapMarkerMapIcon";
                break;
            default:
                break;
        }

        GameObject spawned = GameObjectManager.Instance.Spawn(keyName, true, false);
        return spawned;
    }

    /// <summary>
    /// Vacates every icon and flags its entity destroyed. It also clears the shared flag so the
    /// next CreateAllMapIcons call rebuilds the set.
    /// </summary>
    public static void DestroyAllMapIcons()
    {
        UnityEngine.Debug.Log("[ MapIconHandler ] ------  Destroying All Map Icons");

        allMapIconsCreated = false;

        foreach (GUIEntity guiEntity in Contexts.sharedInstance.gUI.GetEntities(GUIMatcher.MapIcon))
        {
            guiEntity.mapIcon.value.Vacate();
            guiEntity.isDestroyed = true;
        }
    }

    /// <summary>
    /// Instance counterpart for quest icons only, using the list filled by UpdateMapIcons. The list
    /// is cleared afterwards, so a second call finds nothing.
    /// </summary>
    void DestroyAllQuestMapIcons()
    {
        UnityEngine.Debug.Log("[ MapIconHandler ] ------  Destroying All Quest Map Icons");

        foreach (GUIEntity questMapIconEntity in questMapIconEntities)
        {
            questMapIconEntity.mapIcon.value.Vacate();
            questMapIconEntity.isDestroyed = true;
        }
        questMapIconEntities.Clear();
    }

    /// <summary>
    /// Only entities that also hold an inventory panel reach Execute.
    /// </summary>
    protected override bool Filter(GUIEntity entity)
    {
        return entity.hasInventoryPanel;
    }

    /// <summary>
    /// Collects GUI entities when their panel display status component is added or replaced.
    /// </summary>
    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context)
    {
        // Only care about entities that are paired with the Map panel and GUI entity. (To avoid needing to hardcode in a sortingOrder value to define behaviors)
        return context.CreateCollector(GUIMatcher.UIPanelDisplayStatus);
    }
}
