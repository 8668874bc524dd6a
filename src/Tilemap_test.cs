/*
 * Picks one of five camera presets from the screen's aspect ratio and, on mobile, also from its
 * physical diagonal size.
 */
using Cinemachine;

using ProjectStar;

using UnityEngine;

public class Tilemap_test : MonoBehaviour
{
    public CinemachineVirtualCamera virtualCamera;

    public CameraPreset iPhoneXCameraPreset;
    public CameraPreset largeMobileCameraPreset;
    public CameraPreset smallMobileCameraPreset;
    public CameraPreset ultraWideCameraPreset;
    public CameraPreset standardCameraPreset;

    void Start()
    {

    }

    private CameraPreset SelectCameraPreset()
    {
        // Width over height, for example 2436x1125 gives about 2.17, which reaches the 2.1
        // threshold below.
        float _currentAspectRatio = (float)Screen.width / (float)Screen.height;
        if (Application.isMobilePlatform)
        {
            // iPhone X  - 18.5:9  @ 2.055
            if (_currentAspectRatio >= 2.1f)
            {
                return iPhoneXCameraPreset;
            }
            // Pixel diagonal over dpi, rounded to one decimal: 1920x1080 at 400 dpi gives about
            // 2202.9/400, so 5.5 inches and the small preset.
            float _screenInches = Mathf.Round((Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi) * 10.0f) / 10.0f;
            // Mobile Aspect Ratio is 18.5:9
            //      iPhone 13 Pro Max   = 6.7 inches
            //      iPad                = 7.9 inches
            if (_screenInches >= 7.9)
            {
                return largeMobileCameraPreset;
            }
            return smallMobileCameraPreset;
        }
        if (_currentAspectRatio >= 2.3f)
        {
            return ultraWideCameraPreset;
        }
        // Standard Desktop Resolution 16:9
        return standardCameraPreset;
    }
}
