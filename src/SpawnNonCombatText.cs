/*
 * Shows one-off floating text for each spawn-text event, using the same "BaseCombatText" pool that
 * SpawnCombatText creates. Execute places each text and plays the event's animation. Cleanup,
 * which runs after all Execute calls in a frame, flags every event entity destroyed so that each
 * event shows its text only once.
 */
using Entitas;
using Gardaro;
using ProjectStar;
using TMPro;
using UnityEngine;

public class SpawnNonCombatText : IExecuteSystem, ICleanupSystem
{
    public GameContext context;
    IGroup<GameEntity> entities;

    public SpawnNonCombatText(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.SpawnTextEvent);
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var info = e.spawnTextEvent;
            var instance = SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn("BaseCombatText", true, false);
            instance.SetActive(true);

            var textBehaviour = instance.GetComponent<CombatTextBehaviour>();
            if (textBehaviour != null)
            {
                textBehaviour.transform.position = info.position;
                textBehaviour.textMesh.text = info.text;
                // The text despawns itself through SpawnCombatText's shared callback. No scale or
                // colour is passed.
                textBehaviour.Play(info.textAnimation, SpawnCombatText.CombatTextAnimationComplete);
            }
        }
    }

    public void Cleanup()
    {
        foreach (var info in entities)
        {
            // Every event in the group is flagged, whether or not its text was spawned.
            info.isDestroyed = true;
        }
    }
}
