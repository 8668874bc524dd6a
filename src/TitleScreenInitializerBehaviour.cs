/*
 * Resets shared game state when the title screen loads. It leaves in-game mode, reloads saves from
 * file, clears the input stack and objective interactor, pops the ship camera entries and resets
 * the new-game flags. A coroutine strips player equipment over the following frames.
 */
using System.Collections;
using Entitas;
using Gardaro;
using UnityEngine;
using ProjectStar;

public class TitleScreenInitializerBehaviour : MonoBehaviour
{
    void Awake()
    {
        Contexts.sharedInstance.gameState.isInGame = false;

        SaveGameManager.Instance.ReloadAllSavesFromFile();

        Contexts.sharedInstance.input.inputStack.value.Clear();

        var gameContext = Contexts.sharedInstance.game;
        if (gameContext.hasObjectiveInteractor)
        {
            Contexts.sharedInstance.game.RemoveObjectiveInteractor();
        }

        var offsetInfo = Contexts.sharedInstance.view.currentCameraInfo.shipOffsetInfo;
        var fovInfo = Contexts.sharedInstance.view.currentCameraInfo.shipFovInfo;
        var rotInfo = Contexts.sharedInstance.view.currentCameraInfo.shipRotationInfo;

        // Each ship camera entry is popped only when one is stored in CurrentCameraInfo.
        if (offsetInfo != null)
        {
            Contexts.sharedInstance.view.cameraStacks.offsetStack.Pop(offsetInfo);
        }

        if (fovInfo != null)
        {
            Contexts.sharedInstance.view.cameraStacks.fovStack.Pop(fovInfo);
        }

        if (rotInfo != null)
        {
            Contexts.sharedInstance.view.cameraStacks.rotationStack.Pop(rotInfo);
        }

        StartCoroutine(UnequipAllPlayerEquips());

        ValidateSafeCreateUIMewGameFlagsInfoEntity();
    }

    private IEnumerator UnequipAllPlayerEquips()
    {
        yield return null;

        // Have to wait for presenters to prespawn items (active equipment and upgraser's equipment thingies for testing)
        yield return null;

        // An Entitas group tracks matching entities as they change, so the second loop sees the
        // players as they are after the extra frame.
        var players = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerCharacter);
        foreach (var pc in players)
        {
            if (pc.hasEquippedItems)
                pc.equippedItems.value.UnequipAllItems(pc, true);
        }

        // Have to wait for equipment items modifiers are triggered through destroying
        yield return null;

        // Remember to clear stat modifiers
        foreach (var pc in players)
        {
            if (pc.hasAdvancedStatModifiers)
            {
                pc.advancedStatModifiers.value.ClearModifiers();
            }
        }
    }

    /// <summary>
    /// Leaves exactly one new-game flags object in the GUI context: an existing one is reset in
    /// place, otherwise a new one is set.
    /// </summary>
    public static void ValidateSafeCreateUIMewGameFlagsInfoEntity()
    {
        var gUIContext = Contexts.sharedInstance.gUI;
        if (gUIContext.hasUIMewGameFlagsInfo)
        {
            gUIContext.uIMewGameFlagsInfo.value.ResetAll();
        }
        else
        {
            Contexts.sharedInstance.gUI.ReplaceUIMewGameFlagsInfo(new UIMewGameFlagsInfo());
        }
    }

}
