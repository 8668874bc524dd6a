/*
 * PlayMaker state action that gets either one enemy or an array of enemies ready for play. For
 * each GameObject it initializes the behavior tree on its BaseEnemyBehaviour and sets the
 * NavMeshAgent stopping distance to half the agent radius. targetType decides which of the two
 * fields is read, and the HideIf attributes hide the unused field in the inspector. OnEnter runs
 * Activate and finishes at once, and OnFastForward runs Activate only when the selected variable
 * is set.
 */
using HutongGames.PlayMaker;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.AI;

[ActionCategory("Custom - Spawner")]
public class ActivateEnemies : FsmStateAction, IActionFastForwardable
{
    public TargetType targetType;

    [HideIf(nameof(IsNotArrayTargetType))]
    [UIHint(UIHint.Variable)]
    public FsmArray enemies;

    [HideIf(nameof(IsNotSingleEnemyTargetType))]
    [UIHint(UIHint.Variable)]
    public FsmGameObject enemy;

    public bool IsSingleEnemyTargetType() => targetType == TargetType.SingleEnemy;
    public bool IsArrayTargetType() => targetType == TargetType.ArrayOfEnemies;

    public bool IsNotSingleEnemyTargetType() => targetType != TargetType.SingleEnemy;
    public bool IsNotArrayTargetType() => targetType != TargetType.ArrayOfEnemies;

    public override void OnEnter()
    {
        Activate();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        // Fast-forward skips Activate unless the chosen variable is usable. In the array case only
        // IsNone is checked here, and null entries are skipped inside the loop.
        if ((IsSingleEnemyTargetType() && !enemy.IsNone && enemy.Value != null) 
            || (IsArrayTargetType() && !enemies.IsNone))
        {
            Activate();
        }
    }

    void Activate()
    {
        if (IsSingleEnemyTargetType())
        {
            if (enemy?.Value == null)
            {
                return;
            }
            enemy.Value.GetComponent<BaseEnemyBehaviour>().InitializeBehaviorTreeType();
            var navMeshAgent = enemy.Value.GetComponent<NavMeshAgent>();
            // Example: an agent radius of 0.6 gives a stopping distance of 0.3.
            navMeshAgent.stoppingDistance = navMeshAgent.radius * 0.5f;
        }
        else if (IsArrayTargetType())
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                var enemyGo = enemies.Get(i) as GameObject;
                // Entries that are empty or are not GameObjects become null through the as cast
                // and are skipped.
                if (enemyGo == null)
                {
                    continue;
                }
                enemyGo.GetComponent<BaseEnemyBehaviour>().InitializeBehaviorTreeType();
                var navMeshAgent = enemyGo.GetComponent<NavMeshAgent>();
                navMeshAgent.stoppingDistance = navMeshAgent.radius * 0.5f;
            }
        }
    }

    public enum TargetType
    {
        SingleEnemy,
        ArrayOfEnemies
    }
}
