/*
 * Moves player characters that have no nav mesh agent, position tween or inactive flag through
 * their CharacterController, along their direction at their move speed, and pins them to y = 0
 * afterwards.
 */
using Entitas;
using UnityEngine;
using UnityEngine.AI;

public class MovePlayerCharacterController : IExecuteSystem
{
    private readonly IGroup<GameEntity> entities;

    public MovePlayerCharacterController(Contexts contexts)
    {
        entities = contexts.game.GetGroup(GameMatcher.AllOf
            (
                GameMatcher
                    .CharacterController,
                GameMatcher.Direction,
                GameMatcher.MoveSpeed,
                GameMatcher.PlayerCharacter
            )
            .NoneOf
            (
                GameMatcher.PositionTween,
                GameMatcher.Inactive,
                GameMatcher.NavMeshAgent
            )
        );
    }

    public void Execute()
    {
        foreach (GameEntity entity in entities)
        {
            entity.characterController.value
                .Move((entity.direction.value + Vector3.down*0.01f) * (entity.moveSpeed.value * Time.deltaTime));

            // Always clamp to y = 0;
            entity.transform.value.position =
                new Vector3(entity.transform.value.position.x, 0, entity.transform.value.position.z);
        }
    }
}
