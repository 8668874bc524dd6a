/*
 * Unique holder of two Relay events, one for loading and one for unloading.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Sigtrap.Relays;

[Framework]
[Unique]
public class SceneManagementServiceOwner : IComponent
{
    public Relay allLoadingCompleted;
    public Relay allUnloadingCompleted;
}
