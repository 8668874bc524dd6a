/*
 * Holds the MessagePanel on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class MessagePanelComponent : IComponent
{
    public MessagePanel value;
}
