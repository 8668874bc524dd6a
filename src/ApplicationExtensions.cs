/*
 * Maps Unity's runtime platform to the project's DevicePlatform enum. Editor and player builds on
 * macOS or Windows map to the same value, and any platform not listed yields None.
 */
using UnityEngine;

public static class ApplicationExtensions
{
    public static DevicePlatform devicePlatform
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer: return DevicePlatform.iOS;
                case RuntimePlatform.tvOS: return DevicePlatform.tvOS;

                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXEditor: return DevicePlatform.macOS;

                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer: return DevicePlatform.Windows;

                case RuntimePlatform.Switch: return DevicePlatform.Switch;

                case RuntimePlatform.XboxOne: return DevicePlatform.XboxOne;

                case RuntimePlatform.Android: return DevicePlatform.Android;

                case RuntimePlatform.PS4: return DevicePlatform.PS4;

                case RuntimePlatform.PS5: return DevicePlatform.PS5;

                // Unlisted platforms, such as Linux or WebGL, end up here. The file system
                // selection then falls back to its no-op implementation.
                default: return DevicePlatform.None;
            }
        }
    }
}
