/*
 * Game component mapping string keys to GameObjects for one entity.
 */
using System.Collections.Generic;
using UnityEngine;

using Entitas;

[Game]
public class AttachedVfxTrackerComponent : IComponent
{
	public Dictionary<string, GameObject> value;
}
