/*
 * Groups the world systems in run order: spawner init, then deactivation, then normal, quest and
 * infinity spawner updates, then portals, respawn and clear checks, handlers and cleanup. Since
 * systems run in the order added, deactivation always happens before spawning in each frame.
 */
using ProjectStar;
public class WorldSystems : Feature
{
	public WorldSystems(Contexts contexts)
	{
		//Init
		Add(new InitActiveSpawner(contexts));

		//Spawning
		Add(new DeactivateQuestSpawners(contexts));
		Add(new DeactivateInfinitySpawners(contexts));
		Add(new DeactivateSpawner(contexts));
		Add(new UpdateMonsterSpawners(contexts));
		Add(new UpdateQuestMonsterSpawners(contexts));
		Add(new UpdateInfinityMonsterSpawners(contexts));

		// Spawning Portals
		Add(new RespawnInternalPortal(contexts));

		Add(new SpawnerRespawn(contexts));
		Add(new CheckMonsterSpawnerCleared(contexts));
		Add(new PlayerDeathEventInvul(contexts));
		Add(new SpawnerHandler(contexts));

		Add(new SpawnUnitVisualDataOverrideHandler(contexts));

		//Destroy stuff
		Add(new WorldCleanupSystems(contexts));
	}
}
