/*
 * Links a WorldDialoguePanel to a GUI entity; many entities may hold one.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using ProjectStar;

[GUI]
public class WorldDialoguePanelComponent : IComponent
{
    public WorldDialoguePanel value;
}
