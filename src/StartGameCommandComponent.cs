/*
 * Unique flag component, set through isStartGameCommand by
 * SceneManagementHelper.TransitToStartGame.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class StartGameCommandComponent : IComponent
{
}
