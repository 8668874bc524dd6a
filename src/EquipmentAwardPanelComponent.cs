/*
 * Holds the EquipmentAwardPanel on the one GUI entity allowed to carry it.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

[GUI]
[Unique]
public class EquipmentAwardPanelComponent : IComponent
{
    public EquipmentAwardPanel value;
}
