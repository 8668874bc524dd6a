/*
 * Feature that registers startup systems in a fixed order. Scene handling comes first, then
 * framework events and input setup, then services such as physics, audio, pools and tweening.
 */
using Entitas;

public class InitializationSystemGroup : Feature
{
    public InitializationSystemGroup(Contexts contexts)
    {
        Add(new SceneManagementServiceSystem(contexts));
        Add(new SceneChangeSystem(contexts));
        Add(new StartGameHandler(contexts));

        Add(new FrameworkEventSystems(contexts));

        Add(new InitializeRewiredInputManager(contexts));
        Add(new InitializeRewiredEventSystem(contexts));
        Add(new InputSystems(contexts));

        Add(new InitializePhysics(contexts));
        Add(new InitializeAudioSystem(contexts));
        Add(new InitializeSingletonInstances(contexts));
        Add(new InitializeGameObjectPool(contexts));
        Add(new InitializeStaticFields(contexts));
        Add(new InitializeDotween(contexts));
        Add(new InitPlayerSpirit(contexts));
        Add(new InitializeGenericPool(contexts));
        Add(new InitializeMapMarkerWorld(contexts));
        Add(new ParticleSystemHandler(contexts));

        // Added last so this cleanup runs after every other system in the group.
        Add(new FrameworkCleanupSystems(contexts));
    }
}
