/*
 * Hides the player ship UI after a short delay. Each ShowPlayerShipUIEvent GUI entity restarts a
 * timer entity and is then destroyed. Once the timer's elapsed value reaches
 * shipUIShowBriefDuration from GameConfig, the UI is hidden and the timer destroyed. If the ship
 * is still in combat, the timer restarts and the check repeats after another full duration.
 */
using Entitas;
using UnityEngine;

public class PlayerShipUIHideHandler : IExecuteSystem {
    readonly IGroup<GUIEntity> eventEntities;
    /// <summary>
    /// The one timer this system tracks; null means no countdown is running. This class only reads
    /// its elapsed value.
    /// </summary>
    GameEntity timerEntity;
    
    public PlayerShipUIHideHandler(Contexts contexts) {
        eventEntities = contexts.gUI.GetGroup(GUIMatcher.ShowPlayerShipUIEvent);
    }

    public void Execute() {
        foreach (var e in eventEntities) {
            // always restart timer
            RestartTimer();
            e.isDestroyed = true;
        }

        if (timerEntity != null) {
            float shipUIShowBriefDuration = AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipConfig.shipUIShowBriefDuration;
            
            // when seconds has been passed
            if (timerEntity.timer.elapsed >= shipUIShowBriefDuration) {
                // check whether the ship UI can be hidden
                if (CanHidePlayerShipUI()) {
                    GameplayHelper.HideAllPlayerShipUI();
                    DestroyTimer();
                }
                else {
                    // if not, restart the timer
                    RestartTimer();
                }
            }
        }
    }

    bool CanHidePlayerShipUI() {
        if (GameplayHelper.IsPlayerShipInCombat()) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Destroying the old timer first keeps at most one timer entity alive. The new timer starts at
    /// 0.
    /// </summary>
    void RestartTimer() {
        DestroyTimer();
        
        timerEntity = Contexts.sharedInstance.game.CreateEntity();
        timerEntity.AddTimer(0);
    }

    void DestroyTimer() {
        if (timerEntity != null) {
            timerEntity.isDestroyed = true;
            timerEntity = null;
        }
    }
}
