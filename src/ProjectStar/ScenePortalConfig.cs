/*
 * Serializable scene loading settings: overworld, title and splash scene data, and the loading
 * buffer and map UI scene references. It also holds portal IDs for game start, infinity tower
 * respawn and the final cutscene, plus the screen transitions played before and after loads, on
 * game over, and with fade to black. A frame count, 10 by default, is waited before ending a
 * transition.
 */
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace ProjectStar
{
    [Serializable]
    public class ScenePortalConfig
    {
        public SceneData overworldSceneData;

        public AssetReference loadingBufferScene;

        public SceneData titleSceneSceneData;

        public PortalID defaultGameStartPortal;

        public PortalID infinityTowerGameOverRespawnPortal;

        public PortalID finalCutscenePortal;

        public ScreenEffectPlayer defaultPreLoadTransition;

        public ScreenEffectPlayer defaultPostLoadTransition;

        public ScreenEffectPlayer gameOverPostLoadTransition;
        public ScreenEffectPlayer infinityTowerGameOverTransitionIntro;
        public ScreenEffectPlayer infinityTowerGameOverTransitionOutro;

        public ScreenEffectPlayer defaultPostLoadTransitionFadeBlack;

        public ScreenEffectPlayer defaultPreLoadTransitionFadeBlack;

        public AssetReference mapUIScene;

        public SceneData splashScreenSceneData;
        
        [Tooltip("wait number of frames of update before ending transition")]
        public int frameBufferFirstUpdateCounter = 10;
    }
}
