/*
 * Game component with a single bool for flipping the displayed icon.
 */
using UnityEngine;
using Entitas;

[Game]
public class WorldUIButtonAttachFlipSpriteComponent : IComponent
{
    public bool flipDisplayedIcon;
}
