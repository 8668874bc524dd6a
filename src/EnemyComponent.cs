/*
 * Fieldless Game flag component with an empty body; presence carries meaning.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class EnemyComponent : IComponent
{

}
