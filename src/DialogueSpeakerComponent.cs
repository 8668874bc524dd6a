/*
 * Game component pairing a speaker with its panel; PrimaryEntityIndex makes owner a unique lookup
 * key.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class DialogueSpeakerComponent : IComponent
{
    [PrimaryEntityIndex]
    public IDialogueSpeaker owner;
    public UIPanelBase speechPanel;
}
