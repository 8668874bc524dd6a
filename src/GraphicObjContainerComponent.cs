/*
 * Holds a reference to a graphic GameObject on a Game entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class GraphicObjContainerComponent : IComponent { 
     public GameObject graphic;
}
