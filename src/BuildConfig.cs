/*
 * Singleton asset holding the build's version string, build number and a bundle version number.
 */
using System;
using UnityEngine;

[Serializable]
public class BuildConfig : SingletonScriptableObject<BuildConfig>
{
    public string Version;
    public int BuildNumber;
    public int CFBundleVersionOSX;
}
