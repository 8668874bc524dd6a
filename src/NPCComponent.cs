/*
 * Fieldless Game flag with no stored values.
 */
using Entitas;

[Game]
public class NPCComponent : IComponent { }
