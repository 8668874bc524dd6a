/*
 * Adds one acquired mana crystal to the current save slot, then recomputes max mana for every
 * player character entity.
 */
using Entitas;
using HutongGames.PlayMaker;
using Gardaro;

[ActionCategory("Custom - Quests")]
[Note("Take note & try to have this action be the final action in the state. If not, there's a possibility that this action could run twice when reloading & award players with 2x the mana.")]
public class GivePlayersManaCrystal : FsmStateAction
{
    public override void OnEnter()
    {
        IGroup<GameEntity> playerGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerCharacter);

        SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.savedAcquiredManaCrystals += 1;

        // The saved count is raised before this update, so the new maximum includes this crystal.
        GameStateHelper.UpdatePlayersMaxMana(playerGroup);
        Finish();
    }
}
