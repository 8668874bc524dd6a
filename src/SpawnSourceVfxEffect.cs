/*
 * Spawns one VFX instance, with optional sound, scaling, forward offset and parenting, at a
 * position taken from the attack's source, its proxy or its firing point. Play and the on-cast
 * hook both go through ProcessOnCastEffect, which picks the position and calls the attack overload
 * of Spawn. That overload picks the entity and hands off to the entity overload, which creates the
 * effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnSourceVfxEffect : SpawningEffectConfigBase, IOnCastEffect, IPlayableEffect
{
    [HideInInspector] public bool offsetByHeight = true;
    public bool fireFromProxy = false;
    public bool spawnFromFiringPoint = false;
    public bool offsetByLocalForward = false;
    public float localDirectionOffsetDistance = 0f;
    public GameObject vfx = default;
    public float scaleMultiplier = 1;
    public bool attachAsChild = default;
    public bool SpawnAtVFXDefaultYPosition = false;
    public float interval = default;
    public VFXSpawnPosition VFXSpawnPoint;
    public SoundData sfx = default;

    public override int spawnCount => 1;

    bool VFXSpawnPointIsMainSprite => VFXSpawnPoint == VFXSpawnPosition.SpriteMain;

    // MARK: IPlayableEffect functions
    public void Play(AttackEventInfo attackEventInfo)
    {
        ProcessOnCastEffect(attackEventInfo);
    }

    // MARK: IOnCastEffect functions
    public void ProcessOnCastEffect(AttackEventInfo attack)
    {
        GameEntity sourceEntity = attack.source;
        // With FireFromProxy the proxy supplies the position here and, in Spawn, the entity the
        // effect belongs to; the FiringPoint case still uses attack.source.
        if (VFXSpawnPoint == VFXSpawnPosition.FireFromProxy)
        {
            sourceEntity = attack.GetSourceOrProxy();
        }
        Vector3 pos = sourceEntity.transform.value.position;
        if (VFXSpawnPoint == VFXSpawnPosition.FiringPoint)
        {
            pos = CombatHelper.GetFiringPoint(attack.source);
        }
        // Keeps x and z but takes the prefab's own y, so a source at (4, 1, 7) and a prefab y of
        // 0.5 give (4, 0.5, 7).
        if (SpawnAtVFXDefaultYPosition)
        {
            pos = new Vector3(pos.x, vfx.transform.position.y, pos.z);
        }
        Spawn(pos, attack);
    }

    public override IEnumerable<GameObject> Spawn(Vector3 pos, AttackEventInfo attack)
    {
        GameEntity sourceEntity = attack.source;
        if (VFXSpawnPoint == VFXSpawnPosition.FireFromProxy)
        {
            sourceEntity = attack.GetSourceOrProxy();
        }
        // refPoint stays at its default ObjectOrigin on this path, whatever VFXSpawnPoint is.
        return Spawn(pos, sourceEntity);
    }

    public IEnumerable<GameObject> Spawn(Vector3 pos, GameEntity source, VFXSpawnPosition refPoint = VFXSpawnPosition.ObjectOrigin)
    {
        var created = VFXFactory.CreateVFX(vfx.name, pos);
        created.transform.localScale *= scaleMultiplier;

        // The direction is used as it is, so a direction of (1, 0, 0) and a distance of 2 shift
        // the effect 2 units along x.
        if (source.hasDirection && offsetByLocalForward)
        {
            created.transform.position += source.direction.value * localDirectionOffsetDistance;
        }

        // The sound plays at the position after the offset.
        if (sfx != null)
        {
            Contexts.sharedInstance.audio.PlaySound(sfx, created.transform.position);
        }

        if (attachAsChild)
        {
            Contexts.sharedInstance.game.CreateVFXFollowParent(created, created.GetComponentInChildren<ProjectStar.VFXBehaviour>(), refPoint, source, offsetByLocalForward, localDirectionOffsetDistance);
        }
        // Returns an array rather than an iterator, so the effect is created when Spawn is called
        // even if the caller ignores the result.
        return new GameObject[] { created };
    }
}
