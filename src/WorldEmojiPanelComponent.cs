/*
 * Links a WorldEmojiPanel to a GUI entity; many entities may hold one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

[GUI]
public class WorldEmojiPanelComponent : IComponent
{
    public WorldEmojiPanel value;
}
