/*
 * Contract for setting up an enemy's behaviour: configuring it from unit config and prefabs,
 * linking it to an entity and animator, fading it in and out, setting its facing and refreshing
 * its material.
 */
using UnityEngine;

public interface IEnemyBehaviourConfig
{
    bool isSpawned { get; set; }

    void AdditionalBehaviour();
    void SetConfigsBehaviour( UnitConfig config, GameObject prefabRef, ArtPrefabReference artRef );
    void LinkUp( Entitas.IEntity ent, Animator animator, float fadeDuration );
    void RefreshMaterial( string scene );
    void FadeIn( float duration = 0.5f );
    void FadeOut( float duration, bool destroy, bool isTriggerSpawn );
    void SetFacingDirection( Facing direction );
    void UpdateFoamSize();
    void OnDisable();
}
