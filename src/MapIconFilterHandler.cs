/*
 * Builds a table of cumulative map icon filters from config in Initialize. When the map tab is
 * selected, it resets to the first filter and redraws the icons by hiding all of them and showing
 * only the types in that filter.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class MapIconFilterHandler : ReactiveSystem<GUIEntity>, IInitializeSystem
{
    private IGroup<GUIEntity> mapIconsEntities;
    List<MapIconType> mapIconSelectionModeTable = new List<MapIconType>();
    int currSelectionModeIndex = 0;
    
    public MapIconFilterHandler(Contexts contexts): base(contexts.gUI)
    {
        this.mapIconsEntities = contexts.gUI.GetGroup(GUIMatcher.MapIcon);
    }

    public void Initialize()
    {
        // Both builds start from Player1, so Player1 is in every filter.
        MapIconType allFlags = MapIconType.Player1;
        if (AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.showAllMapIconsInitialFilter)
        {
            foreach (MapIconType iconType in Enum.GetValues(typeof(MapIconType)))
            {
                allFlags |= iconType;
            }
            mapIconSelectionModeTable.Add(allFlags);
        }

        allFlags = MapIconType.Player1;
        // Each entry adds one type to the previous set: a sequence of A then B gives Player1|A
        // followed by Player1|A|B.
        foreach (MapIconType iconType in AddressableSingletonScriptableObject<GameConfig>.Instance.mapConfig.filterSequence)
        {
            allFlags |= iconType;
            mapIconSelectionModeTable.Add(allFlags);
        }
    }

    protected override void Execute(List<GUIEntity> entities)
    {
        foreach (var entity in entities)
        {
            if (entity.hasUIInventoryTabLink)
            {
                if (entity.uIInventoryTabLink.tabBtn.tabLink == GenericTabType.Map)
                {
                    // Selecting the map tab always restarts at entry 0, which is the all-icons
                    // filter when that option is on.
                    currSelectionModeIndex = 0;
                    UpdateMapIconsDisplay();
                }
            }
        }
    }

    void UpdateMapIconsDisplay()
    {
        // An empty table makes this index throw.
        MapIconType currentfilter = mapIconSelectionModeTable[currSelectionModeIndex];
        
        foreach (var iconEntity in mapIconsEntities)
        {
            iconEntity.mapIcon.value.HideIcon();
        }

        // Icons are found through the gUI index by type, and a type is shown when all of its bits
        // are set in the filter.
        foreach (MapIconType iconType in Enum.GetValues(typeof(MapIconType)))
        {
            if (currentfilter.HasFlag(iconType))
            {
                foreach (var iconEntity in Contexts.sharedInstance.gUI.GetEntitiesWithMapIconMapIconType(iconType))
                {
                    iconEntity.mapIcon.value.ShowIcon();
                }
            }
        }
    }

    protected override bool Filter(GUIEntity entity)
    {
        if (entity.hasUIInventoryTabLink&& entity.uIInventoryTabLink.tabBtn.tabLink == GenericTabType.Map)
        {
            return true;
        }

        if (entity.hasUICommand)
        {
            return true;
        }
        
        return false;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) =>
        context.CreateCollector(GUIMatcher.AnyOf(GUIMatcher.UIInventoryTabLink, GUIMatcher.UICommand));
}
