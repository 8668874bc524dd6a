/*
 * Input-context component holding one player's camera pan pitch and yaw, with at most one entity
 * per player id.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

	[Input]
	public class CameraPanInputAxisComponent : IComponent
	{
        [PrimaryEntityIndex]
        public int playerId;
        public float pitch;
        public float yaw;
    }
