/*
 * Input component holding a player's map UI x and y axis values, with at most one entity per
 * player id.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

	[Input]
	public class MapUIInputAxisComponent : IComponent
	{
        [PrimaryEntityIndex]
        public int playerId;
        public float x;
        public float y;
    }
