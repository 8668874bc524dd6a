using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Extended UIButton component for "dungeon"-type of MapIcons - still generic - this is attached to UI-Button-MapIcon_XX
public class DungeonMapIcon : MapIcon
{
    [Header("[ Dungeon Map Icon Specifics ]")]
    public GameObject inProgressDisplayRoot;
    public GameObject CompletedDisplayRoot;
    public TextMeshProUGUI dungeonCompleteCounter;
    public GameObject difficultyRatingRoot;
    public GameObject completedTickIcon;

    public List<GameObject> difficultyRatingIconTable = new List<GameObject>();

    public override void Populate(MapIconType iconType, GameEntity displayOwnerEntity)
    {
        base.Populate(iconType, displayOwnerEntity);

        UpdateCompletionProgress(displayOwnerEntity);
    }

    // Updates the subcontroller info that displays the dungeon completion text and display
    public void UpdateCompletionProgress(GameEntity displayOwnerEntity)
    {
        // Both are hidden first so the early returns leave no stale rating or tick from a previous
        // populate.
        difficultyRatingRoot.SetActive(false);
        completedTickIcon.SetActive(false);

        if (displayOwnerEntity != null)
        {
            // Assumes the owner has an instancePortal component; a missing one is not guarded.
            InstancePortalBehaviour instanceBehav = displayOwnerEntity.instancePortal.value;

            if (instanceBehav.destinationPortal == null)
                return;

            if (instanceBehav.destinationPortal.GetSceneData() == null)
            {
                return;
            }

            // If it's the scene this UI Map Display refers in, update its completion progress and details - locked areas map icon will not activate its Complete Counter object
            SceneData destinationScene = instanceBehav.destinationPortal.GetSceneData();

            SceneData sceneData = instanceBehav.destinationPortal.GetSceneData();
            SetTitle(sceneData.sceneTitle, sceneData.sceneTitleTerm);

            // Grab scene completetion config and map completion amount in a "complete / incomplete" type of object
            bool dungeonComplete = sceneData.IsDungeonCompleted(out var roomTagCount, out var roomCompleteCount);
            completedTickIcon.SetActive(dungeonComplete);

            // Scenes with no tagged rooms show no counter at all, complete or not.
            if (roomTagCount == 0)
            {
                inProgressDisplayRoot.gameObject.SetActive(false);
                CompletedDisplayRoot.gameObject.SetActive(false);
            }
            else
            {
                // For example, 3 of 5 rooms reads "3/5".
                dungeonCompleteCounter.text = roomCompleteCount.ToString() + "/" + roomTagCount.ToString();
                inProgressDisplayRoot.gameObject.SetActive(!dungeonComplete);
                CompletedDisplayRoot.gameObject.SetActive(dungeonComplete);
            }

            // Get+Show difficulty rating, if any
            int difficultyRank = destinationScene.difficultyRating;

            difficultyRatingRoot.SetActive(true);
            for (int i = 0; i < difficultyRatingIconTable.Count; i++)
            {
                // The first difficultyRank icons are shown, so rank 2 lights icons 0 and 1; a rank
                // of 0 or below shows none, and ranks past the table length are capped by it.
                difficultyRatingIconTable[i].SetActive(i < difficultyRank);
            }

        }
    }
}
