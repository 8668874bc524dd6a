using Entitas;
using UnityEngine;
using UnityEngine.AI;

[Game]
public class NavPath : IComponent
{
    public NavMeshPath path;
    public int currPoint;
}
