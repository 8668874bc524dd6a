/*
 * Links a hittable, destructible scene object to a game entity and drives its hit feedback and
 * culling fades. Awake records each child sprite's starting alpha in spriteRendererAlphaTable and
 * subscribes TintSprites and ShakeObject to OnHit, so every OnHit dispatch both flashes and shakes
 * the object. Link copies the loot table, effects, transform, collider and hp onto the entity, and
 * PopulateData can overwrite hp and loot afterwards. The culling and pool callbacks all hand the
 * same alpha table to GameplayHelper, so every fade works from the alphas recorded at Awake.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;

public class DestructibleBehaviour : EntitasMono<GameEntity, GameContext>, IPoolableOnAlive, IPoolableOnDead, IGenericSpawnerTarget,
                                     IDisableInPool
{
    public Collider coll;

	[Header("[ FX ]")]
	public DestructibleEffectConfig effectsConfig;

	[Header("[ Gameplay Related ]")]
    public DestructibleInfo destructibleInfo;
    public bool             immuneToEnemyAttacks;

    // if marked true, only damages delivered by ships can hurt this object
    // use for specialized combat-related triggerables
    public bool onlyTakeDamageFromShipCannon;

    // other gameplay references
    public SpriteRendererTinter spriteRendererTinter;

    // events
    private Relay<GameObject>                 _onDead                  = new Relay<GameObject>();
    public  Relay<GameObject>                 OnDead { get { return _onDead; } }
    public  Relay<DestructibleOnHitInfo>      OnHit                    = new Relay<DestructibleOnHitInfo>();
    /// <summary>
    /// Maps each child sprite renderer to its alpha at Awake time; it is filled only there, so
    /// renderers added later are missing from it.
    /// </summary>
    public  Dictionary<SpriteRenderer, float> spriteRendererAlphaTable = new Dictionary<SpriteRenderer, float>();

    private Relay _onReturnToPoolRelay = new Relay();
    public  Relay onReturnToPoolRelay  { get { return _onReturnToPoolRelay; } }

    private void Awake()
    {
        // populate list of renderers
        spriteRendererAlphaTable.Clear();
        SpriteRenderer[] rendererList = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r in rendererList)
        {
            spriteRendererAlphaTable.Add(r, (r.color.a));
        }

        // Tint runs before shake, and both run on every OnHit dispatch.
        OnHit.AddListener(TintSprites);
        OnHit.AddListener(ShakeObject);

        // Starts at full hp; Link copies this value into the entity's Health component.
        destructibleInfo.hp = destructibleInfo.maxHp;
    }

    public void TintSprites(DestructibleOnHitInfo onHitData)
    {
        if (spriteRendererTinter == null)
            return;

        // On ship-only objects, hits without SOURCE_IS_PLAYER_SHIP get no flash and only the weak
        // shake from ShakeObject.
        if (onlyTakeDamageFromShipCannon && !onHitData.combatEventFlags.HasFlag(CombatEventFlags.SOURCE_IS_PLAYER_SHIP))
            return;

        spriteRendererTinter.FlashHit(Color.white, Color.white, 1, 0.06f);
    }

    public void ShakeObject(DestructibleOnHitInfo onHitData)
    {
        // Completing any running tween first snaps the transform to that tween's end, so shakes
        // don't stack on top of each other.
        transform.DOKill(true);
        // A hit that leaves the target at zero or less health gets no shake.
        if(onHitData.target.hasHealth && onHitData.target.health.value <= 0)
        {
            return;
        }
        bool weakHit = false;
        if (onlyTakeDamageFromShipCannon && !onHitData.combatEventFlags.HasFlag(CombatEventFlags.SOURCE_IS_PLAYER_SHIP))
        {
            weakHit = true;
        }
        DevelopmentConfig conf = GameConfig.Instance.development;
        // Only ship-only objects hit by something other than the player ship take the weak values;
        // every other hit, including hits on objects without the flag, uses the regular hit
        // values.
        float duration = weakHit? conf.shipOnlyDestructibleWeakShakeDuration : conf.shipOnlyDestructibleHitShakeDuration;
        float strength = weakHit? conf.shipOnlyDestructibleWeakShakeStrength : conf.shipOnlyDestructibleHitShakeStrength;
        // Uses vibrato 30 and randomness 90, with no snapping, and fades out over the duration.
        transform.DOShakePosition (duration, strength, 30, 90, false, true);
    }

    protected override void Link(GameEntity entity)
    {
        // Null loot and 0 hp stay in place unless destructibleInfo supplies values.
        LootTable lootTable = null;
        int hp              = 0;

        if (destructibleInfo != null)
        {
            if (destructibleInfo.lootTable != null)
                lootTable = destructibleInfo.lootTable;
            hp = destructibleInfo.hp;
        }

        entity.AddLootTable(lootTable);
        if(effectsConfig != null)
            entity.AddDestructibleFX(effectsConfig);
        
		entity.AddTransform(transform);
        entity.AddCollider(coll);
        entity.AddHealth(hp);

        entity.isDestructible = true;
        entity.isSaveParrotDestructibleCollider = destructibleInfo.isParrot;

        // endlessHits turns the entity into a self-healing one.
        if(destructibleInfo != null && destructibleInfo.endlessHits)
        {
            entity.isSelfHealing = true;
        }

        coll.enabled = true;
    }

    /// <summary>
    /// Does nothing if no entity is linked yet; hp always replaces the current value, while a null
    /// loot table keeps the existing one.
    /// </summary>
    public void PopulateData(int hp, LootTable lootTable)
    {
        var entity = GetLinkedEntity();
        if (entity != null)
        {
            entity.ReplaceHealth(hp);
            if (lootTable != null)
                entity.ReplaceLootTable(lootTable);
        }
    }

    public void MarkForCullDespawn(Action readyCallback)
    {
        GameplayHelper.CullingFadeOut(gameObject, spriteRendererAlphaTable, 0.35f, readyCallback);
    }

    public void MarkForCullSpawn(Action readyCallback)
    {
        GameplayHelper.CullingFadeIn(gameObject, spriteRendererAlphaTable, 0.35f, readyCallback);
    }

    public void MarkForImmediateDespawn()
    {
        GameplayHelper.ShutdownCullingFade(spriteRendererAlphaTable);
    }

    public void OnPoolDead()
    {
        GameplayHelper.ResetCullingFade(spriteRendererAlphaTable);
    }

    public void OnPoolAlive()
    {
        // Changes only destructibleInfo.hp, not the entity's Health component.
        OnEnable();

        // reset hp
        destructibleInfo.hp = destructibleInfo.maxHp;
    }
}
