/*
 * Starts an autosave, passing this zone as the spawn point, when player 0's character enters the
 * trigger while alive and out of combat, before game over and outside demo mode.
 */
using UnityEngine;
using Gardaro;
using Gardaro.ProjectStar;

public class AutoSaveZoneBehaviour : SaveSpawnPointBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (UnityEntitasHelper.GetSpecificEntity(other.gameObject, out GameEntity gameEntity) == false)
        {
            return;
        }

        if (GameplayHelper.IsAnyPlayerInCombat())
        {
            return;
        }
        
        if (gameEntity.isKilled)
        {
            return;
        }
        
        if (Contexts.sharedInstance.game.hasGameOverEvent)
        {
            return;
        }

        if (AddressableSingletonScriptableObject<GameConfig>.Instance.build.demoMode)
        {
            return;
        }
        
        // Other players and non-player entities are ignored, so only player 0 causes a save.
        if (gameEntity.isPlayerCharacter && gameEntity.playerId.value == 0)
        {
            Gardaro.SingletonMonoBehaviour<SaveGameManager>.Instance.autoSaves.AutoSave(this);
        }
    }
}
