/*
 * Chooses each AI entity's target among the game entities in its targetsInRange, from per-player
 * aggro counters, distance and whether players are killed. Counters for players 0 and 1 are
 * decayed over time and zeroed for killed players; the higher counter picks its player if that
 * player is in range, otherwise the nearer of the first two listed targets is used. The chosen
 * target is finally cleared unless it is listed in range and alive.
 */
using Entitas;

/// <summary>
/// Update the target of the AI to the nearest target
/// </summary>
public class UpdateAIState : IExecuteSystem
{
    private GameContext            gameContext;
    private AIContext               aIContext;
    private IGroup<AIEntity>        entities;
    private IGroup<GameEntity>      players;

    // Config
    private int                     threatDecay = 1;
    /// <summary>
    /// Aggro drops by threatDecay each time elapsedTime passes this interval, never below 0.
    /// </summary>
    private float                   threatDecayInterval = 0.5f;

    // Var
    private float                   elapsedTime;

    public UpdateAIState(Contexts contexts)
    {
        gameContext = contexts.game;
        aIContext = contexts.aI;

        entities = contexts.aI.GetGroup(AIMatcher.AllOf(AIMatcher.AIState)
                                        .NoneOf(AIMatcher.CulledVisuals));
        players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
    }

    public void Execute()
    {
        var player1Target = gameContext.GetEntityWithPlayerId(0);
        var player2Target = gameContext.GetEntityWithPlayerId(1);

        foreach (var e in entities) {
            var targets = e.targetsInRange.value;

            // If there are less then one targets, then we can ignore this
            if(targets.Length == 0 || targets[0] == null) 
            {
                e.targetGameEntity.value = null;
                continue;
            }
            // Shortcut if only one player is alive, then just pick that player regardless
            if (players.count <= 1) {
                e.targetGameEntity.value = player1Target;
                e.aggroCounter.p1AggroCounter = 2;
                continue;
            }

            float deltaTime = UnityEngine.Time.deltaTime;
            int aggroP1 = e.aggroCounter.p1AggroCounter;
            int aggroP2 = e.aggroCounter.p2AggroCounter;

            // Threat counters degrade over time before being increased
            if (elapsedTime > threatDecayInterval) {
                aggroP1 = UnityEngine.Mathf.Max(aggroP1 - threatDecay, 0);
                aggroP2 = UnityEngine.Mathf.Max(aggroP2 - threatDecay, 0);
                elapsedTime -= threatDecayInterval;
            }
            elapsedTime += deltaTime;

            // Grant Agro to the current players with more threats
            aggroP1 = player1Target.isKilled ? 0 : aggroP1;
            
            if (player2Target != null) {
                aggroP2 = player2Target.isKilled ? 0 : aggroP2;
            }

            // Save threat counters to components
            e.aggroCounter.p1AggroCounter = aggroP1;
            e.aggroCounter.p2AggroCounter = aggroP2;

            // Set agro target to the player with most threat
            if (aggroP1 > aggroP2) {
                var foundTarget = false;
                for (int i = 0; i < targets.Length; i++) {
                    if (targets[i] == player1Target) {
                        foundTarget = true;
                        break;
                    }
                }
                if (foundTarget) {
                    e.targetGameEntity.value = player1Target;
                }
                else {
                    e.targetGameEntity.value = null;
                }
            }
            if (aggroP2 > aggroP1) {
                var foundTarget = false;
                for(int i = 0; i < targets.Length; i++) {
                    if (targets[i] == player2Target) {
                        foundTarget = true;
                        break;
                    }
                }
                if (foundTarget) {
                    e.targetGameEntity.value = player2Target;
                }
                else {
                    e.targetGameEntity.value = null;
                }
            }

            // Set target to the player who is closest
            if (e.targetGameEntity.value == null && targets.Length != 0) {
                if(targets[1] == null) {
                    e.targetGameEntity.value = targets[0];
                }
                else {
                    if (!e.gameEntity.value.hasTransform || !targets[0].hasTransform || !targets[1].hasTransform)
                    {
                        e.targetGameEntity.value = null;
                        continue;
                    }
                    var enemyPosition = e.gameEntity.value.transform.value.position;
                    var distToPlayer1 = (targets[0].transform.value.position - enemyPosition).sqrMagnitude;
                    var distToPlayer2 = (targets[1].transform.value.position - enemyPosition).sqrMagnitude;
                    if (distToPlayer1 < distToPlayer2) {
                        e.targetGameEntity.value = targets[0];
                    }
                    else {
                        e.targetGameEntity.value = targets[1];
                    }
                }
            }

            // Overridden by death of agro target
            if (player1Target.isKilled) {
                e.targetGameEntity.value = player2Target;
            }
            if (player2Target != null && player2Target.isKilled) {
                e.targetGameEntity.value = player1Target;
            }

            var target = e.targetGameEntity.value;

            bool targetListed = false;
            for(int i = 0; i < targets.Length; i++) {
                if (targets[i] == target)
                {
                    targetListed = true;
                    break;
                }
            }
            // A target that is killed or not in targetsInRange ends up null.
            if (target != null && (target.isKilled || !targetListed)) {
                e.targetGameEntity.value = null;
            }
        }
    }
}
