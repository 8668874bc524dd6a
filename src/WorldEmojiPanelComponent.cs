using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Not unique: emoji bubbles can exist for many entities.
/// </summary>
[GUI]
public class WorldEmojiPanelComponent : IComponent
{
    public WorldEmojiPanel value;
}
