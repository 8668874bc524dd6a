/*
 * An Entitas component in the Game context that holds one GameObject reference.
 */
using Entitas;
using UnityEngine;

[Game]
public class NavAgentTarget : IComponent
{
    public GameObject value;
}
