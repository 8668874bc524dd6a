/*
 * Game component storing one integer value for a burn counter.
 */
using UnityEngine;
using Entitas;
using ProjectStar;

[Game]
public class BurnCounterComponent : IComponent
{
	public int value;
}
