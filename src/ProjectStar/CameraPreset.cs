/*
 * Asset that describes a camera preset as changes from the original camera: an added rotation, a
 * field of view increase given in percent, an added follow offset and a table of scale multipliers
 * for UI panels.
 */
using UnityEngine;

namespace ProjectStar
{
    [CreateAssetMenu(menuName = "Project Star/Data/Camera/Preset", fileName = "Assets/_ProjectStar/Data/Camera/Presets/NewCameraPreset")]
    [System.Serializable]
    public class CameraPreset : ScriptableObject
    {
        [System.Serializable]
        public class UIScaleMultiplier
        {
            /// <summary>
            /// Every multiplier starts at 1 in a new preset, and the group is serialized as one
            /// table under uiScaleMultiplierTable.
            /// </summary>
            public float worldDialoguePanel = 1,
            worldDialogueFocusPanel = 1,
            messagePanel = 1,
            tutorialPanel = 1,
            equipmentAwardPanel = 1,
            questItemAwardPanel = 1,
            gameOverPanel = 1,
            fastLootPanel = 1,
            gameSavingIcon = 1,
            playerHealthHUD = 1,
            playerPromptHUD = 1,
            collectibleUI = 1;
        }

        [Header("[ Transform ]")]
        public Vector3 rotationOffsetFromOriginal;

        [Header("FOV increase %")]
        public int fieldOfView;

        [Header("[ Body - Transposer ]")]

        public Vector3 followOffsetFromOriginal;

        public UIScaleMultiplier uiScaleMultiplierTable;
    }
}
