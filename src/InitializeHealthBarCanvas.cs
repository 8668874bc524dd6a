/*
 * Prepares a pool of 16 enemy health objects, then spawns the health bar canvas and registers it
 * as a flagged gUI entity, and teardown marks that canvas for destruction.
 */
using Entitas;
using Gardaro;
using Rewired;
using UnityEngine;

public class InitializeHealthBarCanvas : IInitializeSystem, ITearDownSystem
{
    private GUIContext gUIContext;

    public InitializeHealthBarCanvas(Contexts contexts)
    {
        this.gUIContext = contexts.gUI;
    }

    public void Initialize()
    {
        SingletonMonoBehaviour<ProjectStar.GameObjectManager>.Instance.CreatePool("HealthEnemy", 16);
        
        GameObject spawnedCanvasGO = SingletonMonoBehaviour<ProjectStar.GameObjectManager>.Instance.Spawn("HealthBarCanvas", true, true);

        var healthBarCanvasEntity = gUIContext.CreateEntity();
        healthBarCanvasEntity.AddCanvas(spawnedCanvasGO.GetComponent<Canvas>());
        healthBarCanvasEntity.isHealthBarCanvas = true;
    }

    public void TearDown()
    {
        // The canvas is found through the flagged entity, and the pool created in Initialize is
        // not touched here.
        UnityEntitasHelper.MarkEntityDestroy(gUIContext.healthBarCanvasEntity.canvas.value.gameObject);
    }
}
