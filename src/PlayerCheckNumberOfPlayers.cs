/*
 * Branches the FSM on how many entities currently have a player id, optionally storing that count
 * in an FSM int before sending the chosen event and finishing.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Entitas;

/// <summary>
/// Run different events depending if there is more than 1 player
/// </summary>
[ActionCategory("Custom - Players")]
public class PlayerCheckNumberOfPlayers : FsmStateAction
{
	[Tooltip("The event that runs if there is only 1 player in the game")]
	public FsmEvent onSinglePlayer;
	
	[Tooltip("The event that runs if there are multiple players in the game")]
	public FsmEvent onMultiplayer;

	[UIHint(UIHint.Variable)]
	public FsmInt storeNumOfPlayers;
	
	private IGroup<GameEntity> players;
	
	//===================== Start: FSM Methods =====================
	public override void OnEnter()
	{
		// The group is fetched on each entry, so the count reflects the players present at that
		// moment.
		players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
		int playerCount = players.count;

		if (storeNumOfPlayers != null)
		{
			storeNumOfPlayers.Value = playerCount;
		}
		
		FsmEvent toDo;
		
		// Only a count of exactly one sends onSinglePlayer; any other count, including zero, sends
		// onMultiplayer.
		if (playerCount == 1)
		{
			toDo = onSinglePlayer;
		}
		else
		{
			toDo = onMultiplayer;
		}

		Fsm.Event(toDo);

		Finish();
	}
	//===================== End: FSM Methods =====================
}
