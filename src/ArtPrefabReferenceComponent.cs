/*
 * Game component holding an ArtPrefabReference value for an entity.
 */
using Entitas;

[Game]
public class ArtPrefabReferenceComponent : IComponent
{
	public ArtPrefabReference value;
}
