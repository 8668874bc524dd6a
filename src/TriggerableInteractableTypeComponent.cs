/*
 * Game component storing a WorldUIButton.ButtonIcon in its value field.
 */
using UnityEngine;
using Entitas;

[Game]
public class TriggerableInteractableTypeComponent : IComponent
{
    public WorldUIButton.ButtonIcon value;
}
