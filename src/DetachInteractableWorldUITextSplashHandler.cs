/*
 * Each frame, finishes world text splash panels that have an owner game entity, excluding level-up
 * splashes, once that owner stops being interactable. A panel whose owner reference is null is
 * told to complete its presentation. A panel whose owner meets SatisfyUnlinkConditions is
 * completed and then has its owner reference cleared, so later frames take the null branch.
 */
using Entitas;
using UnityEngine;

public class DetachInteractableWorldUITextSplashHandler : IExecuteSystem {
    GameContext gameContext;
    GUIContext gUIContext;
    Contexts sharedContext;
    IGroup<GUIEntity> entities;

    public DetachInteractableWorldUITextSplashHandler( Contexts contexts ) {
        this.gameContext = contexts.game;
        this.gUIContext = contexts.gUI;
        this.sharedContext = contexts;

        entities = gUIContext.GetGroup(GUIMatcher
                                   .AllOf(GUIMatcher.WorldTextSplashPanel, GUIMatcher.AttachOwnerEntity)
                                   .NoneOf(GUIMatcher.LevelUpWorldUISplash)
                                   );
    }

    public void Execute() {
        foreach ( var guiEntity in entities ) {
            if ( guiEntity.attachOwnerEntity.value == null ) {
                guiEntity.worldTextSplashPanel.value.CompletePresentation(true);
            }

            var gameEntity = guiEntity.attachOwnerEntity.value;
            if ( gameEntity != null && SatisfyUnlinkConditions(gameEntity) ) {
                guiEntity.worldTextSplashPanel.value.CompletePresentation(true);
                guiEntity.attachOwnerEntity.value = null;
            }
        }
    }

    /// <summary>
    /// True when the entity has no interactable status, its interactable is disabled, the
    /// interaction succeeded, it is killed, or its status state is Accept. The first test
    /// short-circuits before interactableStatus is read.
    /// </summary>
    private bool SatisfyUnlinkConditions( GameEntity gameEntity ) {
        return ( !gameEntity.hasInteractableStatus ) ||
               ( !gameEntity.interactable.enabledState ) ||
               gameEntity.interactableStatus.successfulInteraction ||
               gameEntity.isKilled ||
               gameEntity.interactableStatus.state == InteractableAcceptDenyState.Accept;
    }
}
