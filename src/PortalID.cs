using System;
using ProjectStar.Localization;
using UnityEngine;
using UnityEngine.AddressableAssets;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Serializable]
[ExecuteInEditMode]
public class PortalID : GenericDatabaseEntry, ILocalizableData
{
    public enum SpawnState
    {
        Land,
        Water
    }

    public ScreenEffectPlayer customEnterTransition;
    public ScreenEffectPlayer customExitTransition;

    public string portalTitleName;
    public string portalTitleNameTerm;

    public SoundData transitionalSound;
    [Tooltip("Apply a delay to transitional sound, for cases where playing immediately does not match action.")]
    public float transitionalSoundDelay;

    [SerializeField]
    private SceneData sceneDataOwnerValue;

    public float spawnRadius;
    public int spawnAngle;
    public float spawnPivotAngle;
    public Vector3 origin;
    public bool adhereToSpawnPtSinglePlayerSpawn;

    public Facing P1FacingDir;
    public Facing P2FacingDir;

    public virtual SceneData GetSceneData() => sceneDataOwnerValue;

    public string GetPortalSceneName()
    {
        var sceneData = GetSceneData();
        if (sceneData)
            return sceneData.GetSceneName();
        return "Portal_Invalid";
    }

    public void SetSpawnInfo(InstancePortalBehaviour targetPortal)
    {
        spawnRadius = targetPortal.spawnRadius;
        spawnAngle = targetPortal.spawnAngle;
        spawnPivotAngle = targetPortal.spawnPivotAngle;
        origin = targetPortal.transform.position;
        adhereToSpawnPtSinglePlayerSpawn = targetPortal.adhereToSpawnPtSinglePlayerSpawn;
        P1FacingDir = targetPortal.P1FacingDir;
        P2FacingDir = targetPortal.P2FacingDir;
    }
}
