/*
 * Entity members for a spawner override duration component: a getter, a has-flag, and Add, Replace
 * and Remove, where Add and Replace take one float.
 */
using Entitas;

public interface ISpawnerOverrideDurationEntity
{
	SpawnerOverrideDurationComponent spawnerOverrideDuration { get; }
	bool hasSpawnerOverrideDuration { get; }

	void AddSpawnerOverrideDuration( float newValue );
	void ReplaceSpawnerOverrideDuration( float newValue );
	void RemoveSpawnerOverrideDuration();
}
