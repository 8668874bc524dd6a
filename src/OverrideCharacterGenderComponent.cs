/*
 * Unique Game component holding a gender, with playerId marked as a primary index.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

[Game, Unique]
public class OverrideCharacterGenderComponent : IComponent
{
	[PrimaryEntityIndex]
	public int playerId;
	public CharacterGender value;
}
