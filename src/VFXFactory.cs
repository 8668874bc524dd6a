/*
 * Spawns visual effects by identifier through GameObjectManager and applies each effect's VFXData
 * rotation, scale and offset. It then plays the effect with a callback that restores the rotation
 * and despawns the object. The overloads build on the basic CreateVFX and then override the
 * rotation or set a parent. CreateSelfContainedVFX only spawns, positions and parents.
 */
using System;
using Cinemachine;
using Gardaro;
using ProjectStar;
using UnityEngine;

public static class VFXFactory
{
    /// <summary>
    /// Only one axis is randomized, checked in the order X, Z, Y, so X wins when several flags are
    /// set. The other two Euler angles come from the default rotation, and the integer Range gives
    /// whole degrees from 0 to 359.
    /// </summary>
    public static Quaternion GetRotation(VFXData vfxData, GameObject go)
    {
        Quaternion defaultRot = vfxData.usePrefabRotation ? go.transform.rotation : Quaternion.identity;
        Vector3 defaultEuler = defaultRot.eulerAngles;
        Quaternion rotation = defaultRot;

        if (vfxData.randomizeRotationX)
        {
            rotation = Quaternion.Euler(UnityEngine.Random.Range(0, 360), defaultEuler.y, defaultEuler.z);
        }
        else if (vfxData.randomizeRotationZ)
        {
            rotation = Quaternion.Euler(defaultEuler.x, defaultEuler.y, UnityEngine.Random.Range(0, 360));
        }
        else if (vfxData.randomizeRotationY)
        {
            rotation = Quaternion.Euler(defaultEuler.x, UnityEngine.Random.Range(0, 360), defaultEuler.z);
        }

        return rotation;
    }

    /// <summary>
    /// Gets the scale for <paramref name="go"/>.
    /// </summary>
    /// <param name="vfxData"></param>
    /// <param name="go"></param>
    public static Vector3 GetScale(VFXData vfxData, GameObject go)
    {
        Vector3 defaultScale = go.transform.localScale;

        if (vfxData.randomFlipX)
        {
            // The flip works on the object's current local scale with a 50% chance, so (2,1,1)
            // either becomes (-2,1,1) or stays.
            if (UnityEngine.Random.value < 0.5f)
            {
                defaultScale.x *= -1;
            }
        }

        return defaultScale;
    }

    public static GameObject CreateVFX(string identifier, Vector3 position)
    {
        GameObject go = GameObjectManager.Instance.Spawn(identifier);
        go.SetActive(true);

        var vfxBehaviour = go.GetComponent<VFXBehaviour>();

        // Captured before randomizing so the completion callback can restore it before the object
        // is despawned.
        Quaternion originalRot = vfxBehaviour.data.usePrefabRotation ? go.transform.rotation : Quaternion.identity;
        Quaternion rotation = GetRotation(vfxBehaviour.data, go);
        Vector3 scale = GetScale(vfxBehaviour.data, go);

        go.transform.localScale = scale;
        go.transform.rotation = rotation;
        

        vfxBehaviour.Play(() =>
        {
            go.transform.rotation = originalRot;
            GameObjectManager.Instance.DespawnNonEntity(go);

        });

        // Position is set after Play starts and includes the data offset: position (1,0,0) with
        // offset (0,2,0) lands at (1,2,0).
        go.transform.position = position + vfxBehaviour.data.offset;

        return go;
    }

    public static GameObject CreateVFX(string identifier, Vector3 position, Quaternion rotation)
    {
        GameObject go = CreateVFX(identifier, position);

        // Overwrites the randomized rotation from the base overload, while the completion callback
        // still restores the rotation captured there.
        go.transform.rotation = rotation;

        return go;
    }

    public static GameObject CreateVFX(string identifier, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject go = CreateVFX(identifier, position, rotation);

        // SetParent keeps the world position already set, so the offset position survives
        // reparenting.
        go.transform.SetParent(parent);

        return go;
    }
    

    public static GameObject CreateVFX(string identifier, Vector3 position, Transform parent)
    {
        GameObject go = CreateVFX(identifier, position);
        
        go.transform.SetParent(parent);

        return go;
    }

    /// <summary>
    /// Never touches VFXBehaviour, so there is no data offset, no random rotation or scale, and no
    /// automatic despawn.
    /// </summary>
    public static GameObject CreateSelfContainedVFX(string identifier, Vector3 position, Transform parent)
    {
        GameObject go = GameObjectManager.Instance.Spawn(identifier);
        go.SetActive(true);

        go.transform.position = position;
        go.transform.SetParent(parent);
        
        return go;
    }
}
