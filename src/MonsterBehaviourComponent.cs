using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

 //This will be used typically instead of tag components for eplorign bag states by MVP deadline. 
[Game]
public class MonsterBehaviourComponent : IComponent {
    /// <summary>
    /// Behaviour state kept as one value instead of tag components.
    /// </summary>
    public MonsterBehaviour value;
}
