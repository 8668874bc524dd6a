/*
 * Registers itself as the StarGuide component on its linked entity and, when disabled, marks that
 * entity destroyed and unlinks its GameObject.
 */
using UnityEngine;

public class StarGuideBehaviour : EntitasMono<GameEntity, GameContext> {

	public Transform arrow;

	protected override void Link(GameEntity e)
	{
		e.AddStarGuide(this);
	}

    private void OnDisable()
    {
		if (gameObject.GetSpecificEntity(out GameEntity e))
		{
			e.isDestroyed = true;
		}
		gameObject.SafeUnlink(true);
	}
}
