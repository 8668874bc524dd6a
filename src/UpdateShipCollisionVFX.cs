/*
 * Plays collision feedback when a player ship's capsule starts overlapping an enemy ship. Both
 * ships get the CollideShip animator trigger. If a raycast toward the other ship hits something, a
 * hit effect spawns at the hit point, every player on the ship gets the collision vibration, and
 * the collision sound plays. prevList remembers colliders already overlapping, so a sustained
 * contact does not retrigger every frame.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Entitas.Unity;
using Gardaro;
using ProjectStar;
using UnityEngine;

public class UpdateShipCollisionVFX : IExecuteSystem
{
    private GameContext context;
    private InputContext inputContext;
    private AudioContext audioContext;
    private IGroup<GameEntity> entities;
    private ShipConfig config;

    private readonly Collider[] _result = new Collider[10];
    /// <summary>
    /// Shared by every player ship this system processes, not kept per ship.
    /// </summary>
    private List<Collider> prevList = new();

    public UpdateShipCollisionVFX(Contexts contexts)
    {
        context = contexts.game;
        inputContext = contexts.input;
        audioContext = contexts.audio;
        entities = context.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerShip));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            if (e.hasCapsule)
            {
                var point0 = e.transform.value.TransformPoint(e.capsule.localPoint0);
                var point1 = e.transform.value.TransformPoint(e.capsule.localPoint1);

                // The capsule runs between the two local points moved into world space, with
                // radius 0.4; the buffer size limits results to 10 overlaps.
                int hitCount = Physics.OverlapCapsuleNonAlloc(point0, point1, 0.4f, _result, Constants.LayerMask.Enemy);

                if (hitCount > 0)
                {
                    for (var i = 0; i < hitCount; i++)
                    {
                        // Only null-free colliders whose entity link holds a GameEntity go on, and
                        // only ships among those trigger feedback.
                        if (_result[i] != null && _result[i].gameObject.GetEntityLink().entity is GameEntity entity)
                        {
                            if (entity.isShip)
                            {
                                // Feedback fires only for colliders absent from the last snapshot.
                                if (!prevList.Contains(_result[i]))
                                {
                                    // Play Animations
                                    entity.animator.value.SetTrigger(AnimatorHash.CollideShip);
                                    e.animator.value.SetTrigger(AnimatorHash.CollideShip);
                                    
                                    // Play VFX, vibration, SFX
                                    if (Physics.Raycast(e.transform.value.position,
                                            entity.transform.value.position - e.transform.value.position,
                                            out var hit))
                                    {
                                        var shipHitVFX =
                                            GameObjectManager.Instance.Spawn(AddressableSingletonScriptableObject<GameConfig>.Instance.player
                                                .shipHitVFX.name, false, false);
                                        shipHitVFX.transform.position = hit.point;
                                        var quat = Quaternion.LookRotation(entity.transform.value.position -
                                                                           e.transform.value.position, Vector3.up);
                                        // The effect is pitched -90° on X and yawed to match the
                                        // direction from this ship to the other.
                                        shipHitVFX.transform.eulerAngles = new Vector3(-90f, 0f, quat.eulerAngles.y);

                                        foreach (var player in e.playerReference.players)
                                        {
                                            inputContext.SetVibration(player.playerId.value,
                                                VibrationPresetReferences.ShipCollision,
                                                ProjectStar.Haptics.Motor.BothMotor);
                                        }

                                        audioContext.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig
                                            .shipCollision);
                                    }
                                }

                                // Snapshots the first hitCount slots of the buffer as the set
                                // of colliders already touching.
                                prevList = _result.Take(hitCount).ToList();
                            }
                        }
                    }
                }
                else
                {
                    // With no overlaps the memory is emptied, so the next touch of the same ship
                    // counts as new.
                    prevList.Clear();
                }
            }
        }
    }
}
