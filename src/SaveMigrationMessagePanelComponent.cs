/*
 * Holds the SaveMigrationMessagePanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class SaveMigrationMessagePanelComponent : IComponent
{
    public SaveMigrationMessagePanel value;
}
