/*
 * Listener that is told when an AIEntity is destroyed.
 */
using Entitas;

public interface IAIDestroyedListener
{
	void OnDestroyed( AIEntity entity );
}
