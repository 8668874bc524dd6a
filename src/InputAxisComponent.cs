/*
 * Input-context component holding a player's x and y axis values, with at most one entity per
 * player id.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

	[Input]
	public sealed class InputAxisComponent : IComponent
	{
        [PrimaryEntityIndex]
        public int playerId;
        public float x;
        public float y;
    }
