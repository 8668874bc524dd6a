/*
 * Removes melee attack tell views from the world. When Killed or AttackDoHit is added to a
 * monster, Execute looks up every game entity sharing that monster's id value through the
 * game-entity-id index. It then removes any attack tell view found on them. RemoveAllTellViews
 * does the same for every non-destroyed entity with an attack tell view, with no trigger involved.
 */
using Entitas;
using Gardaro;
using ProjectStar;
using System.Collections.Generic;
using UnityEngine;

public class DetachMeleeAttackTell : ReactiveSystem<GameEntity> {
    GUIContext gUIContext;

    public DetachMeleeAttackTell( Contexts contexts ) : base( contexts.game ) {
        this.gUIContext = contexts.gUI;
    }

    protected override void Execute( List<GameEntity> entities ) {
        foreach ( var e in entities ) {
            foreach ( var gameEntity in Contexts.sharedInstance.game.GetEntitiesWithGameEntityId(e.id.value ) ) {
                if ( gameEntity.hasAttackTellView ) {
                    RemoveTellView(gameEntity);
                }
            }
        }
    }

    /// <summary>
    /// Shared static buffer: GetEntities copies the group into it, so the loop runs over a snapshot
    /// while entities are being flagged destroyed.
    /// </summary>
    static List<GameEntity> workingSet = new List<GameEntity>();
    public static void RemoveAllTellViews() {
        workingSet.Clear();
        foreach ( GameEntity gameEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.AttackTellView).NoneOf(GameMatcher.Destroyed)).GetEntities(workingSet)) {
            RemoveTellView(gameEntity);
        }
    }

    /// <summary>
    /// Deactivates the tell's GameObject, unlinks it together with all its children, and flags the
    /// entity destroyed. Callers check for or filter on AttackTellView before calling.
    /// </summary>
    private static void RemoveTellView( GameEntity e ) {
        e.attackTellView.value.gameObject.SetActive(false);
        e.attackTellView.value.gameObject.SafeUnlink(includeAllChildren: true);
        e.isDestroyed = true;
    }

    protected override bool Filter( GameEntity entity ) {
        return entity.isMonster && ( entity.isKilled || entity.isAttackDoHit );
    }

    protected override ICollector<GameEntity> GetTrigger( IContext<GameEntity> context ) {
        return context.CreateCollector(
            GameMatcher.Killed.Added(),
            GameMatcher.AttackDoHit.Added()
        );
    }
}
