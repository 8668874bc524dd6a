using System.Collections.Generic;
using ProjectStar;
using UnityEngine;

/// <summary>
/// Spawns areas of effect at a position for an attack. Each area gets a pooled copy of its
/// AoeInfo, owned by the attack's source, with this caster's attack stat. It hits when its
/// animation sends the cast hit event, or at once when it has no such event, then on every tick.
/// </summary>
public class AoeCaster : SpawningEffectConfigBase
{
    [System.Serializable]
    public class AoeCastInfo
    {
        public GameObject aoePrefab;
        public AoeInfo aoeInfo;
    }

    public AttackStat attackStat;
    public List<AoeCastInfo> aoes = new List<AoeCastInfo>();

    public override int spawnCount => aoes.Count;

    public override IEnumerable<GameObject> Spawn(Vector3 pos, AttackEventInfo attack)
    {
        var spawnedObjects = new List<GameObject>();

        foreach (var aoe in aoes)
        {
            var aoeGameObject = GameObjectManager.Instance.Spawn(aoe.aoePrefab.name, pos, Quaternion.identity, false, false, true);
            var aoeEntity = aoeGameObject.GetSpecificEntity<GameEntity>();

            var aoeInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AoeInfo>();
            aoeInfo.Init(aoe.aoeInfo);
            Contexts.sharedInstance.game.PopulateAoeEntity(aoeEntity, attack.source, aoeInfo);
            aoeInfo.onTickInfo.attackStat = attackStat;
            aoeInfo.onTickInfo.modifiers.CombineParameters(attack.attackInfo.modifiers);

            if (attack.source.isPlayerControlled)
            {
                aoeEntity.isPlayerOwnedProxy = true;
            }
            else if (attack.source.isEnemy)
            {
                aoeEntity.isEnemyOwnedProxy = true;
            }

            aoeEntity.AddLifetime(aoeInfo.lifetime, 0);
            aoeEntity.isAoeTick = aoeInfo.tickTime > 0;

            // The animation event's listeners are dropped whenever the area is disabled, so they
            // are added again on every spawn.
            var animationEvents = aoeGameObject.GetComponentInChildren<AoeAnimationEventBehaviour>();
            if (animationEvents != null)
            {
                animationEvents.AddListener(aoeGameObject.GetComponent<AoeBehaviour>().CastAoeHit);
            }
            else
            {
                aoeEntity.isAoeCastingHit = true;
            }

            spawnedObjects.Add(aoeGameObject);
        }

        return spawnedObjects;
    }
}
