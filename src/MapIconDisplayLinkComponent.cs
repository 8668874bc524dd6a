/*
 * A map icon type linked to an owner entity, indexed so each owner has one link.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class MapIconDisplayLinkComponent : IComponent {
    public MapIconType displayType;
    [PrimaryEntityIndex]
    public GameEntity owner;
} 
