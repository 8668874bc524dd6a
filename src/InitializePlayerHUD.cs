/*
 * Spawns the overlay HUD, registers it as a gUI entity holding both its PlayerUICanvasBehaviour
 * and its Canvas, and links the object to that entity, and teardown destroys the same object.
 */
using Entitas;
using Gardaro;
using Entitas.Unity;
using UnityEngine;

public class InitializePlayerHUD : IInitializeSystem, ITearDownSystem
{
    private GUIContext gUIContext;
    /// <summary>
    /// Kept so teardown can reach the HUD without a lookup.
    /// </summary>
    private GameObject playerHUD;

    public InitializePlayerHUD(Contexts contexts)
    {
        this.gUIContext = contexts.gUI;
    }

    public void Initialize()
    {
        playerHUD = SingletonMonoBehaviour<ProjectStar.GameObjectManager>.Instance.Spawn("OverlayHUD", true, true);

        var canvasEntity = gUIContext.CreateEntity();
        canvasEntity.AddPlayerHUD(playerHUD.GetComponent<PlayerUICanvasBehaviour>());
        canvasEntity.AddCanvas(playerHUD.GetComponent<Canvas>());

        playerHUD.Link(canvasEntity);
    }

    public void TearDown()
    {
        UnityEntitasHelper.MarkEntityDestroy(playerHUD);
    }
}
