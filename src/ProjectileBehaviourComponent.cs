/*
 * Links a Game entity to its ProjectileBehaviour reference.
 */
using Entitas;
using UnityEngine;

[Game]
public class ProjectileBehaviourComponent : IComponent {
    public ProjectileBehaviour value;
}
