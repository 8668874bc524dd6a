/*
 * Holds the SaveNotifierHUDBehaviour on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class SaveNotifierHUDComponent : IComponent
{
    public SaveNotifierHUDBehaviour value;
}
