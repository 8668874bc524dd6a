/*
 * Applies each player ship's buffered velocity through its CharacterController once per frame,
 * then clears the buffer.
 */
using Entitas;
using UnityEngine;
using ProjectStar;

public class ResolvePlayerShipMovement : IExecuteSystem, ISystem
{
    private readonly GameContext context;
    private readonly IGroup<GameEntity> entities;

    public ResolvePlayerShipMovement(Contexts contexts)
    {
        this.context = contexts.game;
        this.entities = context.GetGroup(GameMatcher.AllOf(
            GameMatcher.PlayerShip,
            GameMatcher.CharacterController,
            GameMatcher.VelocityBuffer));
    }

    public void Execute()
    {
        foreach (var e in this.entities)
        {
            var delta = e.velocityBuffer.value;
            // A small downward push of 0.01 is added to the move, and the y position is then
            // forced to 0, keeping the ship on the plane.
            var desiredDelta = delta + Vector3.down * 0.01f;
            // A zero buffer skips the move entirely, so the downward push alone never moves a ship
            // at rest.
            if (delta != Vector3.zero)
            {
                e.characterController.value.Move(desiredDelta);
                e.transform.value.position = new Vector3(e.transform.value.position.x, 0, e.transform.value.position.z);
            }
            // The buffer is cleared every frame, so the next frame's movement comes only from
            // velocity buffered after this point.
            e.velocityBuffer.value = Vector3.zero;
        }
    }
}
