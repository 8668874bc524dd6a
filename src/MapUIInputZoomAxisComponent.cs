/*
 * Input component holding a player's map zoom axis value, with at most one entity per player id.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Rewired;

	[Input]
	public class MapUIInputZoomAxisComponent : IComponent
	{
		[PrimaryEntityIndex]
		public int playerId;

		public float value;
	}
