/*
 * Gathers the tunable settings of the world map as one asset: crosshair and description panel
 * scales, camera zoom tiers and movement, map icon look and filtering, region info and the quest
 * log title. Zoom limits come from the ordered tier table, with fixed fallbacks when it is empty.
 * The current tier is read from the shared view context's map camera zoom component. Icon labels,
 * region names and the quest log title take part in localization. Terms are generated where
 * missing, gathered as localized strings, filled back from a term-to-text collection, or cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using ProjectStar.Localization;
using PrimeTween;


[Serializable]
public class MapConfig : ScriptableObject, ILocalizableData
{
    // ------------------------
    // [Crosshair + MapIcon Description Pansl]
    [Header("[ Map Center Crosshair ]")]
    public float defocusScale;
    public float focusScale;
    public float mapIconDescriptionPanelGlobalMinScale;
    public float mapIconDescriptionPanelGlobalMaxScale;
    [Tooltip("how slow should be the camera be moving before we snap to nearest icon")]
    public float snapToMapIconMoveSpeedThreshold;
    [Obsolete]
    [Tooltip("circle that encapsulate neighbouring cells revealed per explored world cell")]
    public float fogOfWarRadiusSq;

    // ------------------------
    [Header("[ Map Camera Settings ]")]
    [Header("[ Map Zoom ]")]
    public float zoomSpeed = 40f;

    [Tooltip("clamp down to tiered FOV zooms")]
    public List<MapZoomTierInfo> mapZoomTierInfoTable = new List<MapZoomTierInfo>();

    /// <summary>
    /// With tiers set, the first tier's zoom counts as the minimum and the last as the maximum, so
    /// the table should run from lowest to highest zoom. With no tiers, the fixed 15 and 130 apply.
    /// </summary>
    public int GetMinZoom()
    {
        if (mapZoomTierInfoTable.Count > 0)
        {
            return mapZoomTierInfoTable[0].zoom;
        }

        return 15;
    }

    public int GetMaxZoom()
    {
        if (mapZoomTierInfoTable.Count > 0)
        {
            return mapZoomTierInfoTable[mapZoomTierInfoTable.Count - 1].zoom;
        }

        return 130;
    }

    public int GetDefaultZoom()
    {
        if (mapZoomTierInfoTable.Count > 0)
        {
            // defaultZoomTierIndex must be a valid index into the tier table. With the default of
            // 1, the table needs at least two tiers or the list indexer throws.
            return mapZoomTierInfoTable[defaultZoomTierIndex].zoom;
        }

        return 50;

    }

    [Tooltip("1 means controller axix input needs to be >= 1 for a zoom tier detection")]
    [Range(0.0f, 1.0f)]
    public float zoomControllerAxixInputDetectionThreshold = 0.1f;

    [Tooltip("Based on the tiered zoom, where do we start as the default")]
    public int defaultZoomTierIndex = 1;

    public MapZoomTierInfo GetMapZoomTierInfo()
    {
        // Returns null until the view context has a map camera zoom component. After that, the
        // stored tier index must lie within the table.
        if (Contexts.sharedInstance.view.hasMapCameraZoom)
        {
            return mapZoomTierInfoTable[Contexts.sharedInstance.view.mapCameraZoom.zoomTierIndex];
        }
        else
        {
            return null;
        }
    }

    public float GetMapZoomTierInfoCrosshairScaleMultiplier()
    {
        MapZoomTierInfo cachedTierInfo = GetMapZoomTierInfo();

        if (cachedTierInfo != null)
        {
            // Without a current tier the crosshair keeps its unscaled size, a multiplier of 1.
            return cachedTierInfo.crosshairScaleMultiplier;
        }

        return 1.0f;
    }

    public float refocusPostZoomDamping = 0.2f;

    [Tooltip("Factor of the follow target confiner, this will help prevent unnecessary scrolling")]
    [Range(0.0f, 1.0f)]
    public float touchConfinerBoundsParamX = 1.0f;

    [Tooltip("Factor of the follow target confiner, this will help prevent unnecessary scrolling")]
    [Range(0.0f, 1.0f)]
    public float touchConfinerBoundsParamZ = 1.0f;

    public float mapScaleTest = 2.0f;

    public float touchOutOfBoundaryDampFactor = 0.1f;

    [Range(0.0f, 1.0f)]
    public float mapCameraFrustumCornersSizeFactor = 0.7f;

    public float zoomSmoothTime = 0.1f;

    // ------------------------
    // [Map Icons + Filter]
    [Tooltip("those icons that we need to show above others")]
    public List<MapIconType> mapIconSpritePrioritizedDisplay = new List<MapIconType>();

    /// <summary>
    /// Holds per-icon-type settings, whose labels and terms are walked by the localization methods
    /// below.
    /// </summary>
    public MapIconInfoDict mapIconInfoTable = new MapIconInfoDict();
    [Header("[ Map Icons ]")]
    public float mapIconGlobalMinScale = 1.0f;
    public float mapIconGlobalMaxScale = 3.0f;
    public float mapIconSelectionScale = 1.3f;

    [Tooltip("fix issue where quest map icons overlap dungeon map icons")]
    public Vector3 questMapIconOffset = new Vector3(1.0f, 1.0f, 0.0f);

    // EDITOR: [Overworld Copying Assets]
    [Header("[ Editor Overworld Copying Assets ] ")]
    public GameObject mountainIconPrefab;
    public GameObject starGuidePrefab;
    public Material mapTileMaterial;
    public Color mapTileColor;

    public Material mapTextMaterial;
    public Color mapTextColor;

    // ------------------------
    [Header("[ Map Camera Confiner ]")]
    public float confinerTweenDuration = 0.5f;

    [Tooltip("how sensitive is the magnet snap to the mid point scrolling, bigger values means it will snap earlier")]
    public float mapIconColliderRadius = 0.3f;

    [Tooltip("size of camera collider radius")]
    public float mapCameraColliderRadius = 0.3f;

    // ------------------------
    [Tooltip("how many map markers do we allow players to plant on map")]
    public int maxNumMapMarkers = 2;

    [Tooltip("affects the exploration radius, bigger values means the map hot spots/icons are explored even at a further distance")]
    [HideInInspector]
    public float mapIconWorldHotSpotRadius = 2.0f;

    [Header("[ Map Icons Filter ]")]
    [Tooltip("If so we will show all map icons as the first filter")]
    public bool showAllMapIconsInitialFilter = true;

    public List<MapIconType> filterSequence = new List<MapIconType>();

    // ------------------------
    // [Map Region]
    [Header("[ Map Region ]")]
    [Tooltip("Mostly for localization and map icon display")]
    public MapRegionInfoDict mapRegionInfoTable = new MapRegionInfoDict();

    /// <summary>
    /// Holds the display settings for one map icon type. defaultLabel is the shown text, and
    /// defaultLabelTerm is its localization key, filled in by GenerateLocalizedTerm when empty.
    /// </summary>
    [Serializable]
    public class MapIconInfo
    {
        public Sprite displaySprite;
        public string defaultLabel;
        public string defaultLabelTerm;

        [Tooltip("Most icons will use a generic/global scale values specified in the map config")]
        public bool useGlobalScaleValues;

        [Tooltip("Based on noramlized zoom param how visible is this icon at which normalized parameter of the current zoom")]
        public float minZoomVisibility;

        public float minScale = 1.0f;
        public float maxScale = 2.0f;
        public float maxZoomVisibility = 1.0f;

        [Tooltip("if always visible, we don't need to explore it to see iton map")]
        public bool alwaysVisible;

        [Tooltip("For impt map icons, show pulse animation when idling")]
        public bool showPulseAnimIdle;

        [Tooltip("can we select it and preview it's description panel")]
        public bool selectable = true;

        [Tooltip("when selected, have an override for map icon scale to allow overall description + icon scale to be untouched, but allows quest icon to be smaller")]
        public float mapIconSelectedScale = 1.0f;
    }

    [Serializable]
    public class MapIconInfoDict : UnitySerializedDictionary<MapIconType, MapIconInfo> { }

    [Serializable]
    public class MapZoomTierInfo
    {
        public int zoom;

        public Vector3 confineBoundsScale = new Vector3(1.0f, 1.0f, 1.0f);

        [Tooltip("Below 1280")]
        public float lowResConfineBoundsScaleX;

        [Tooltip("Below 720")]
        public float lowResConfineBoundsScaleZ;

        public float touchMoveSpeed;
        public float moveAcceleration;
        public float moveDeceleration;
        public float moveTopSpeed;

        public float crosshairScaleMultiplier;

        public float gridLinesAlpha;
    }

    // [Quest Log]
    [Header("[ Quest Log ]")]
    public string questLogTitleDisplayMSG;
    public string questLogTitleDisplayMSGTerm;

    // -------------
    public void GenerateLocalizedTerm(string category)
    {
        // Only empty terms are filled, so terms already assigned survive regeneration. Category
        // "Map" on an asset named "MapConfig" with an icon type named X gives
        // "Map/MapConfig_MapIconInfo_X".
        foreach (var mapIconInfo in mapIconInfoTable)
        {
            if (string.IsNullOrEmpty(mapIconInfo.Value.defaultLabelTerm))
            {
                mapIconInfo.Value.defaultLabelTerm = string.Format("{0}/{1}_MapIconInfo_{2}", category, name, mapIconInfo.Key);
            }
        }

        foreach (var mapRegionInfo in mapRegionInfoTable)
        {
            if (string.IsNullOrEmpty(mapRegionInfo.Value.regionNameTerm))
            {
                mapRegionInfo.Value.regionNameTerm = string.Format("{0}/{1}_MapRegionInfo_{2}", category, name, mapRegionInfo.Key);
            }
        }

        if (string.IsNullOrEmpty(questLogTitleDisplayMSGTerm))
        {
            questLogTitleDisplayMSGTerm = $"{category}/{name}_QuestLogTitleDisplayMessage";
        }
    }

    public void UpdateLocalizedContents(IDictionary<string, string> collection)
    {
        System.String cache;

        // Entries whose term is not in the collection keep their current text.
        foreach (var mapIconInfo in mapIconInfoTable)
        {
            if (collection.TryGetValue(mapIconInfo.Value.defaultLabelTerm, out cache))
            {
                mapIconInfo.Value.defaultLabel = cache;
            }
        }

        foreach (var mapRegionInfo in mapRegionInfoTable)
        {
            if (collection.TryGetValue(mapRegionInfo.Value.regionNameTerm, out cache))
            {
                mapRegionInfo.Value.regionName = cache;
            }
        }

        // The quest log title is handled like the entries above and stays as it is when its term
        // is not found.
        if (collection.TryGetValue(questLogTitleDisplayMSGTerm, out cache))
        {
            questLogTitleDisplayMSG = cache;
        }
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings)
    {
        // Adds one string per icon, one per region, then the quest log title, each pairing the
        // term with the current text.
        foreach (var mapIconInfo in mapIconInfoTable)
        {
            localizedStrings.Add(new LocalizedString(mapIconInfo.Value.defaultLabelTerm, mapIconInfo.Value.defaultLabel));
        }

        foreach (var mapRegionInfo in mapRegionInfoTable)
        {
            localizedStrings.Add(new LocalizedString(mapRegionInfo.Value.regionNameTerm, mapRegionInfo.Value.regionName));
        }

        localizedStrings.Add(new LocalizedString(questLogTitleDisplayMSGTerm, questLogTitleDisplayMSG));
    }

    /// <summary>
    /// After clearing, GenerateLocalizedTerm rebuilds every term, since it only fills empty ones.
    /// </summary>
    public void RemoveGeneratedTerm()
    {
        foreach (var mapIconInfo in mapIconInfoTable)
        {
            mapIconInfo.Value.defaultLabelTerm = string.Empty;
        }

        foreach (var mapRegionInfo in mapRegionInfoTable)
        {
            mapRegionInfo.Value.regionNameTerm = string.Empty;
        }

        questLogTitleDisplayMSGTerm = string.Empty;
    }

    /// <summary>
    /// To display recommended level on map
    /// </summary>
    [Tooltip("To display recommended level on map")]
    public List<MapRegionRecommendedLevelInfo> mapRegionRecommendedLevelInfoTable = new List<MapRegionRecommendedLevelInfo>();

    [Serializable]
    public class MapRegionRecommendedLevelInfo
    {
        public MapRegion region;
        public int level;
    }
}
