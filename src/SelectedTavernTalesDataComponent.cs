/*
 * Unique Game component holding one TavernTalesData value for the context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Unique]
public class SelectedTavernTalesDataComponent : IComponent
{
	public TavernTalesData value;
}
