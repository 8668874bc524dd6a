/*
 * Spawns the world anchor canvas and registers it as a flagged gUI entity with its Canvas and a
 * cache of its spawned local scale, and teardown marks that canvas for destruction.
 */
using Entitas;
using Gardaro;
using Rewired;
using UnityEngine;

public class InitializeWorldUICanvas : IInitializeSystem, ITearDownSystem
{
    private GUIContext gUIContext;

    public InitializeWorldUICanvas(Contexts contexts)
    {
        this.gUIContext = contexts.gUI;
    }

    public void Initialize()
    {
        GameObject spawnedCanvasGO = SingletonMonoBehaviour<ProjectStar.GameObjectManager>.Instance.Spawn("WorldAnchor", true, true);
        var worldAnchorEntity = gUIContext.CreateEntity();
        worldAnchorEntity.AddCanvas(spawnedCanvasGO.GetComponent<Canvas>());
        worldAnchorEntity.isWorldAnchor = true;
        worldAnchorEntity.AddScaleCache(spawnedCanvasGO.transform.localScale);
    }

    public void TearDown()
    {
        // Looks the canvas up through the flagged entity.
        UnityEntitasHelper.MarkEntityDestroy(gUIContext.worldAnchorEntity.canvas.value.gameObject);
    }
}
