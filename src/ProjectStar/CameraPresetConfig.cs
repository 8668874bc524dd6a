/*
 * Serializable camera settings: the pan mode with its offset and rotation limits, plus one
 * CameraPreset per screen category and a currentlyTesting slot.
 */
using System;
using UnityEngine;

namespace ProjectStar {
    [Serializable]
    public class CameraPresetConfig {
        [Tooltip("Mode of the camera panning.")]
        public PanMode panMode;
        [Tooltip("The max amount of offset when panning camera around screen.")]
        public Vector2 maxPanOffset;
        [Tooltip("The max amount of rotation when panning camera around screen.")]
        public Vector2 maxPanRotation;
        
        public enum PanMode {
            Rotation,
            Offset
        }

        public CameraPreset currentlyTesting;

        public CameraPreset NintendoSwitch;
        public CameraPreset iPhoneXCameraPreset;
        public CameraPreset largeMobileCameraPreset;
        public CameraPreset smallMobileCameraPreset;
        public CameraPreset ultraWideCameraPreset;
        public CameraPreset defaultCameraPreset;

        /// <summary>
        /// Asks CameraHelper to reapply the preset first, then set the platform field of view.
        /// </summary>
        void UpdatePreset() {
            CameraHelper.UpdateCameraPreset();
            CameraHelper.SetNewPlatformFOV();
        }
    }
}
