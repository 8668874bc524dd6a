/*
 * Game-context flag component; only its presence carries meaning.
 */
using Entitas;

[Game]
public class ShieldReflectiveComponent : IComponent {}
