/*
 * Stores a GameObject reference on a Game entity; nothing here creates or destroys it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class FoamComponent : IComponent {
    public GameObject value;
}
