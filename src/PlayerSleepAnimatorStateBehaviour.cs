/*
 * Drives the player's sleep animation state. Entering it locks moving, attacking, rolling and
 * spellcasting. It creates a sleeping save-stone entity for the player when none exists, and it
 * marks the player as sleeping, interact-blocked and not aggroable. The events on the playing clip
 * are copied as named phases with normalized times, and each update advances past at most one
 * phase; reaching a phase named "DoRest" calls StartRest. Exit clears the relay's listeners and
 * lifts only the sleeping and interact-blocked flags, while the action locks stay until
 * PlayerSleepExitAnimatorStateBehaviour.CleanUpSleepExitAnimator clears them.
 */
using Entitas.Unity;
using Sigtrap.Relays;
using UnityEngine;


public class PlayerSleepAnimatorStateBehaviour : StateMachineBehaviour {
    public Relay onRestEvent = new Relay();
    /// <summary>
    /// Holds up to eight phases, so the sleep clip must carry no more than eight animation events.
    /// </summary>
    string[] phaseNames = new string[8];
    float[] normalizedPhaseTimes = new float[8];

    int currentAnimationPhase;
    int numberOfPhases;
    public bool runRestEvent;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        GameEntity playerEntity = animator.gameObject.GetEntityLink().entity as GameEntity;
        playerEntity.animationFlags.value |= AnimationFlags.CannotMove |
                                             AnimationFlags.CannotAttack |
                                             AnimationFlags.CannotRoll |
                                             AnimationFlags.CannotCastSpell;

        // Only one save stone is kept per player; re-entering the state while one exists reuses
        // it.
        GameEntity playerSleepingSaveStone = Contexts.sharedInstance.game.GetEntityWithPlayerSleepingSaveStone(playerEntity);
        if (playerSleepingSaveStone == null) {
            Contexts.sharedInstance.game.CreateEntity().ReplacePlayerSleepingSaveStone(playerEntity);
        }
        playerEntity.isInteractBlocked = true;
        playerEntity.isPlayerCannotBeAggroed = true;
        playerEntity.isPlayerSleeping = true;

        AnimationClip currentAnimClip = animator.GetCurrentAnimatorClipInfo(layerIndex)[0].clip;
        AnimationEvent[] animationEvents = currentAnimClip.events;
        numberOfPhases = animationEvents.Length;
        for (int i = 0; i < numberOfPhases; i++) {
            phaseNames[i] = animationEvents[i].functionName;
            // Event time is converted to the state's normalized scale, e.g. an event at 1.5 s in a
            // 3 s clip gives 0.5.
            normalizedPhaseTimes[i] = animationEvents[i].time / currentAnimClip.length;
        }

        // Starting at -1 makes index 0 the first phase checked in OnStateUpdate.
        currentAnimationPhase = -1;
        playerEntity.isJustSpawned = false;
        animator.ResetTrigger(AnimatorHash.JustSpawned);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!animator.gameObject.GetSpecificEntity(out GameEntity playerEntity)) {
            return;
        }
        int nextAnimationPhase = currentAnimationPhase + 1;
        // One phase per update: if a single frame passes two phase times, the second fires on the
        // next update. The index is reset only on enter, so each phase fires once per entry even
        // if the clip loops.
        if (nextAnimationPhase < numberOfPhases && stateInfo.normalizedTime > normalizedPhaseTimes[nextAnimationPhase]) {
            if (phaseNames[nextAnimationPhase] == "DoRest") {
                StartRest(playerEntity);
            }
            currentAnimationPhase = nextAnimationPhase;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Listeners are cleared on every exit, even when the entity lookup below fails.
        onRestEvent.RemoveAll(false, true);
        if (!animator.gameObject.GetSpecificEntity(out GameEntity playerEntity)) {
            return;
        }
        playerEntity.isPlayerSleeping = false;
        playerEntity.isInteractBlocked = false;
    }

    private void StartRest(GameEntity e) {
        // runRestEvent gates both the relay dispatch and the rest VFX.
        if (!runRestEvent) {
            return;
        }
        onRestEvent?.Dispatch();

        SpawnSourceVfxEffect vfx = GameConfig.Instance.player.onRestVfx;
        if (vfx != null) {
            Vector3 pos = GameplayHelper.GetSpawnPosition(vfx, e, out Transform overrideTransform);
            vfx.Spawn(pos, e, VFXSpawnPosition.ObjectOrigin);
        }    
    }
}
