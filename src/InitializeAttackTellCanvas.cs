/*
 * Spawns the attack-tell canvas at startup and registers it as a gUI entity carrying its Canvas
 * and the attack-tell flag, and teardown marks that canvas object for destruction.
 */
using Entitas;
using Gardaro;
using Rewired;
using UnityEngine;

public class InitializeAttackTellCanvas : IInitializeSystem, ITearDownSystem
{
    private GUIContext gUIContext;

    public InitializeAttackTellCanvas(Contexts contexts)
    {
        this.gUIContext = contexts.gUI;
    }

    public void Initialize()
    {
        GameObject spawnedCanvasGO = SingletonMonoBehaviour<ProjectStar.GameObjectManager>.Instance.Spawn("AttackTellCanvas", true, true);

        var canvasEntity = gUIContext.CreateEntity();
        canvasEntity.AddCanvas(spawnedCanvasGO.GetComponent<Canvas>());
        canvasEntity.isAttackTellCanvas = true;
    }

    public void TearDown()
    {
        // The canvas is found again through the flagged entity, so Initialize must have run first.
        UnityEntitasHelper.MarkEntityDestroy(gUIContext.attackTellCanvasEntity.canvas.value.gameObject);
    }
}
