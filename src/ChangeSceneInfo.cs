using System.Collections.Generic;
using ProjectStar;
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Describes one scene change: the portals, the scene data on both sides, the transitions and the
/// spawn overrides.
/// </summary>
public class ChangeSceneInfo
{
    public PortalID currPortal,    targetPortal;
    public SceneData currSceneData, targetSceneData;
    public List<Vector3> overrideSpawnPos = new List<Vector3>();
    public ScreenEffectPlayer             transitIntro, transitOutro;
    public bool forceReload = false;
    public InstancePortalBehaviour autoSaveInstancePortal;
    /// <summary>
    /// Set once the change has begun. There is no way to clear it.
    /// </summary>
    public void MarkProcessStarted()    => processStarted = true;
    public bool processStarted { get; private set; }

    /// <summary>
    /// IF The current scene is the same as the target scene
    /// AND We do NOT reload
    /// then that means we do not need to reinitialized the scene
    /// vice versa 
    /// </summary>
    public bool IsSceneReInitialized()
    {
        // Reinitialises unless the target is the current scene and no reload is forced. Different
        // scenes always reinitialise.
        return !(currSceneData == targetSceneData && !forceReload);
    }
}
