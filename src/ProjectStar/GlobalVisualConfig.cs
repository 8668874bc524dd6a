/*
 * Serializable global visual settings: interior and outdoor materials and reflection sprites for
 * players, enemies and the world, and camera zone blend timing. It also holds LOD draw distances
 * with a separate Switch set and a useSwitch flag, tilemap slicing, screen transitions for menu,
 * game start, end game and loading, skybox assets, and URP render scale values.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.U2D;

namespace ProjectStar {
    
    [Serializable]
    public class GlobalVisualConfig {
        public Material playerInterior;

        public Material playerOutdoor;

        public Material enemiesInterior;

        public Material enemiesOutdoor;

        public Sprite reflectionInterior;
        public Sprite reflectionOutdoor;

        public Material outdoor;
        public Material interior;
        public Material mapTextMat;
        public Material vfxMat;


        public float globalBlendDuration = 1.5f;

        public Ease cameraZoneBlendEaseType = Ease.InOutQuad;

        /// <summary>
        /// The near, normal and far LOD distances default to 30, 50 and 65, and the Switch defaults
        /// match them.
        /// </summary>
        public float LODDrawDistance = 50f;
        public float LODDrawDistanceNear = 30f;
        public float LODDrawDistanceFar = 65f;

        public float SwitchLODDrawDistance = 50f;
        public float SwitchLODDrawDistanceNear = 30f;
        public float SwitchLODDrawDistanceFar = 65f;
        
        public bool useSwitch;
        
        // MAP_TEXT use this for offsetting camera target position
        public const string mapTextCameraTargetOffSet = "_CameraTargetOffSet";

        public int tileMapSlicingGridSize = 20;
        public int visibleTileDepth = 1;

        [Space]
        public ScreenEffectBase letterBoxIntro;
        public ScreenEffectBase letterBoxOutro;

        public ScreenEffectPlayer mainMenuToStartGameIntroTransition;

        public ScreenEffectPlayer mainMenuToStartGameOutroTransition;

        public ScreenEffectPlayer mainMenuToStartGameNewGameIntroTransition;

        public ScreenEffectPlayer mainMenuToStartGameNewGameOutroTransition;

        public ScreenEffectPlayer endGameToMainMenuIntroTransition;
        public ScreenEffectPlayer endGameToMainMenuOutroTransition;
        public ScreenEffectPlayer endGameToSplashLogoOutroTransition;

        public ScreenEffectBase loadingScreenEffect;

        public ScreenEffectBase waitDurationForOverworldLoadEffect;

        public bool isOrthographicCam;
        public SceneZoneCameraSettings defaultCameraSettings;
        
        public Material skyBoxMaterial;

        public List<Texture> skyboxTextures = new List<Texture>();

        public UniversalRenderPipelineAsset urpAsset;
        /// <summary>
        /// Render scale for the Switch when docked; it has no default and must be set in the asset.
        /// </summary>
        public float switchRenderScaleWhenDocked;

        /// <summary>
        /// Screen size thresholds default to 1280 by 720 and pair with a render scale value of 0.7.
        /// </summary>
        public int renderScaleResolutionThresholdMinScreenWidth = 1280;
        public int renderScaleResolutionThresholdMinScreenHeight = 720;
        public float renderScaleResolutionThresholdValue = 0.7f;
    }
}
