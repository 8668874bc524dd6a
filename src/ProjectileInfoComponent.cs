/*
 * Holds ProjectileInfo, registered in both the Game and Combat contexts.
 */
using Entitas;

[Game]
[Combat]
public class ProjectileInfoComponent : IComponent {
    public ProjectileInfo value;
}
