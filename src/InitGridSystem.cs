/*
 * Stores the Contexts given to its constructor; its Initialize and Execute bodies are empty.
 */
using UnityEngine;
using Entitas;

/// Check for existing entities when scene first loaded
public class InitGridSystem : IInitializeSystem {
    Contexts contexts;
    WorldGrid grid;
    IGroup<GameEntity> gridElements;
    /// <summary>
    /// A plane through the points right, up and the origin, which is the z = 0 plane.
    /// </summary>
    Plane worldPlane = new Plane(Vector3.right, Vector3.up, Vector3.zero);
    public InitGridSystem(Contexts contexts) {
        this.contexts = contexts;
    }
    public void Initialize() {
        
    }

    public void Execute() {
    }
}
