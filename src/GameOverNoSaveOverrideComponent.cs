/*
 * Unique Game component pairing a target PortalID with GameOverOverrideFlags; at most one entity
 * holds it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
public class GameOverNoSaveOverrideComponent : Entitas.IComponent {
    public PortalID targetPortal;
    public GameOverOverrideFlags gameOverOverrideFlags;
}
