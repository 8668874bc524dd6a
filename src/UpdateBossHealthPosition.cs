/*
 * Each execution moves the boss health group on the player HUD canvas to the x and y from the
 * global monster config, with z set to 0.
 */
using UnityEngine;
using Entitas;
public class UpdateBossHealthPosition : IExecuteSystem
{
    private GUIContext gUIContext;
    private PlayerUICanvasBehaviour canvasBehaviour;

    public UpdateBossHealthPosition(Contexts context)
    {
        gUIContext = context.gUI;
    }

    public void Execute()
    {
        var canvasEntity = gUIContext.playerHUDEntity;
        var canvas = canvasEntity.canvas.value;
        // The canvas component is looked up only once and then cached, so a canvas swapped in
        // later is not picked up.
        if (canvasBehaviour == null)
        {
            canvasBehaviour = canvas.GetComponent<PlayerUICanvasBehaviour>();
        }

        canvasBehaviour.bossHPGroup.transform.localPosition = new Vector3(AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.bossHpPosition.x, AddressableSingletonScriptableObject<GameConfig>.Instance.globalMonsterConfig.bossHpPosition.y, 0);
    }
}
