/*
 * Shows a localized title for a scene or portal and, where it applies, a treasure line built from
 * a name and an opened/total chest count. The portal-aware Show picks the title and switches the
 * chest detail roots on or off. It then either passes the title to the string Show or, when there
 * is no title, runs the completion callback right away. ShowInProgressCounter builds the counter
 * from a collected chest's map region or dungeon scene data. Linking registers the panel on its
 * GUI entity, and OnDisplayDataSet copies the cached string into the title text.
 */
using System;
using System.Text;
using DG.Tweening;
using ProjectStar.Localization;
using TMPro;
using UnityEngine;

namespace ProjectStar
{
    public class InstanceTitlePanel : UIPanelDynamicData<string>
    {
        public enum AnchorPresets
        {
            Top,
            Middle,
            Bottom,
        }

        public TextMeshProUGUI title;
        // For the anchor of this object to be changed during runtime
        public RectTransform displayRoot;

        // Dungeon In Progress related properties
        public GameObject dungeonDetailsRoot;
        public GameObject dungeonInProgressRoot;
        public TextMeshProUGUI dungeonInProgressText;

        // put this here as instance title can either be used for fight zones, etc.
        // using the below functions.
        public void ShowInProgressCounter(ChestID collectedChest)
        {
            // A chest with neither a usage nor a region has nothing to count, so the panel stays
            // as it is.
            if (collectedChest.chestUsage == ChestID.ChestUsage.None && collectedChest.mapRegion == MapRegion.None)
            {
                return;
            }
            int totalChests = 0;
            int openedChests = 0;
            string regionName = string.Empty;
            // A chest tied only to a region takes its counts from that region's completion info;
            // the name stays empty if the region has no entry in the info table.
            if (collectedChest.chestUsage == ChestID.ChestUsage.None
            && collectedChest.mapRegion != MapRegion.None)
            {
                GameConfig.Instance.mapConfig.mapRegionInfoTable
                 .TryGetValue(collectedChest.mapRegion, out MapRegionNameInfo regionNameInfo);
                GameplayHelper.GetMapRegionChestCompletionInfo(collectedChest.mapRegion,
                out openedChests, out totalChests);
                if (regionNameInfo != null)
                {
                    regionName = LocalizationTools.TranslateOrDefault(regionNameInfo.regionNameTerm, regionNameInfo.regionName);
                }
            }
            else if (collectedChest.chestUsage == ChestID.ChestUsage.Dungeon
            && collectedChest.dungeonSceneData != null)
            {
                // A dungeon chest uses the scene title as its name. Any other usage, or a dungeon
                // chest with no scene data, falls through with an empty name and a 0/0 count.
                regionName = LocalizationTools.TranslateOrDefault(collectedChest.dungeonSceneData.sceneTitleTerm, collectedChest.dungeonSceneData.sceneTitle);
                if (collectedChest.dungeonSceneData.IsDungeonCompleted(out totalChests, out openedChests))
                {
                    // no reason to show in progress counter if everything is completed
                    return;
                }
            }
            // The base Show is called on purpose, because this class's override drops empty
            // strings; the panel therefore appears with no title text, only the counter.
            base.Show("");
            dungeonDetailsRoot.SetActive(true);
            dungeonInProgressRoot.SetActive(true);
            dungeonInProgressText.text = PopulateInProgressContentHelper(regionName, openedChests, totalChests);
        }

        public void Show(bool internalPortal, SceneData sceneData, PortalID portalID, System.Action completionCallback = null)
        {
            string displayedTitle = LocalizationTools.TranslateOrDefault(sceneData.sceneTitleTerm, sceneData.sceneTitle);
            // When a portal is given, its own title replaces the scene title, and a portal without
            // a title name clears it, so no title is shown.
            if (portalID != null)
            {
                // only display internal portal names,
                // e.g. "Exit Dungeon", portals to switch between sweet station and sour station.
                // Do not show zone traveling portals, e.g. traveling between stations
                if (!string.IsNullOrEmpty(portalID.portalTitleName))
                {
                    displayedTitle = LocalizationTools.TranslateOrDefault(portalID.portalTitleNameTerm, portalID.portalTitleName);
                }
                else
                {
                    displayedTitle = string.Empty;
                }
            }


            bool isZoneCompleted;
            // Only totalChests is set here; openedChests is always assigned by the out call before
            // it is read.
            int openedChests, totalChests = 0;
            if (sceneData != null)
            {
                isZoneCompleted = sceneData.IsDungeonCompleted(out totalChests, out openedChests);
                // Chest details appear only for transitions that are not internal and only in
                // scenes that hold chests. A completed scene hands off to the dungeon complete
                // panel, which is shown silently.
                if (!internalPortal && totalChests > 0)
                {
                    dungeonDetailsRoot.SetActive(true);
                    if (isZoneCompleted)
                    {
                        Contexts.sharedInstance.gUI.dungeonCompletePanel.value.ShowDungeonCompleteSilent(sceneData);
                        dungeonInProgressRoot.SetActive(false);
                    }
                    else
                    {
                        dungeonInProgressRoot.SetActive(true);
                        // The name is left empty here, so the line reads only the treasure term
                        // and the count.
                        dungeonInProgressText.text = PopulateInProgressContentHelper("", openedChests, totalChests);
                    }
                }
                else
                {
                    dungeonDetailsRoot.SetActive(false);
                }
            }

            // When there is no title, the callback still runs, so callers waiting on the title
            // finishing can continue.
            if (!string.IsNullOrEmpty(displayedTitle))
            {
                Show(displayedTitle, completionCallback);
            }
            else
            {
                completionCallback?.Invoke();
            }
        }

        public override void Show(string displayData, System.Action completionCallback = null)
        {
            // A null or empty title returns without calling base, and in that case the completion
            // callback is not invoked.
            if (displayData != null && !string.IsNullOrEmpty(displayData))
            {
                base.Show(displayData, completionCallback);
            }
        }

        public void AdjustDisplayAnchor(AnchorPresets anchorPreset)
        {
            // Each preset pins both anchors to the horizontal centre of the parent, at its top
            // edge (y 1), middle (0.5) or bottom (0).
            switch (anchorPreset)
            {
                case AnchorPresets.Top:
                    displayRoot.anchorMin = new Vector2(0.5f, 1);
                    displayRoot.anchorMax = new Vector2(0.5f, 1);
                    break;
                case AnchorPresets.Middle:
                    displayRoot.anchorMin = new Vector2(0.5f, 0.5f);
                    displayRoot.anchorMax = new Vector2(0.5f, 0.5f);
                    break;
                case AnchorPresets.Bottom:
                    displayRoot.anchorMin = new Vector2(0.5f, 0);
                    displayRoot.anchorMax = new Vector2(0.5f, 0);
                    break;
            }
            // Zeroing the position puts the root exactly on the new anchor point, whatever offset
            // it had before.
            displayRoot.anchoredPosition = new Vector2(0, 0);
        }

        protected override void Link(GUIEntity entity)
        {
            base.Link(entity);
            GetLinkedEntity().AddInstanceTitlePanel(this);
        }

        protected override void OnDisplayDataSet()
        {
            title.text = cachedDisplayData;
        }

        private string PopulateInProgressContentHelper(string treasureLocationContextName, int completedChestCount, int totalChestCount)
        {
            // A name, if given, comes first with a space, then the localized treasure term (empty
            // if not translated), a space and completed/total; for example, an empty name with 2
            // and 7 gives the term followed by "2/7".
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Clear();
            if (!string.IsNullOrEmpty(treasureLocationContextName))
            {
                strBuilder.Append(treasureLocationContextName);
                strBuilder.Append(" ");
            }
            strBuilder.Append(LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.TREASURE, ""));
            strBuilder.Append(" ");
            strBuilder.Append(completedChestCount);
            strBuilder.Append("/");
            strBuilder.Append(totalChestCount);
            return strBuilder.ToString();
        }
    }
}
