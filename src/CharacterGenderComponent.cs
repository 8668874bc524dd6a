/*
 * Game component storing a CharacterGender; StartGameHandler writes player 0's value.
 */
using UnityEngine;
using Entitas;
using ProjectStar;

[Game]
public class CharacterGenderComponent : IComponent
{
	public CharacterGender value;
}
