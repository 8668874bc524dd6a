/*
 * Places off-screen arrow indicators for players in multiplayer sessions. The work runs in
 * Cinemachine's camera-updated callback, registered in the constructor, rather than in Execute, so
 * the placement uses camera state after the camera has moved for the frame. With fewer than two
 * players, every indicator is hidden. Otherwise each indicator's owner position is projected to
 * canvas space, and the arrow is shown at the screen edge only when that position is off screen.
 */
using Cinemachine;
using Entitas;
using ProjectStar;
using UnityEngine;
using UnityEngine.PlayerLoop;

public class UpdatePlayerScreenEdgeIndicator : IExecuteSystem
{
    GameContext gameContext;
    GUIContext gUIContext;
    Contexts sharedContext;
    IGroup<GUIEntity> entities;

    public UpdatePlayerScreenEdgeIndicator(Contexts contexts)
    {
        gameContext = contexts.game;
        gUIContext = contexts.gUI;
        sharedContext = contexts;
        entities = gUIContext.GetGroup(GUIMatcher.PlayerScreenEdgeIndicator);

        // latch to event callBack
        CinemachineCore.CameraUpdatedEvent.AddListener(OnCameraUpdated);
    }

    public void Execute()
    {
    }

    void OnCameraUpdated(CinemachineBrain arg0)
    {
        // The listener is static and may fire outside play mode, so work is limited to play mode.
        if (Application.isPlaying)
            UpdatePlayerScreenEdgeIndicatorsTransform();
    }

    private void UpdatePlayerScreenEdgeIndicatorsTransform()
    {
        foreach (var e in entities)
        {
            // The player count is read per indicator, so hiding follows the current number of
            // players.
            var playerGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
            var playerCount = playerGroup.count;

            bool isActive = playerCount >= 2;

            var guiIndicator = e.playerScreenEdgeIndicator.value;
            if (!isActive)
            {
                guiIndicator.UpdateEdgeArrowState(ScreenEdgeIndicator.ArrowIndicationState.Hidden);
                continue;
            }

            var localPlayerEntity = gameContext.GetEntityWithPlayerId(e.playerScreenEdgeIndicator.OwnerPlayerID);
            // return rather than continue, so a missing owner stops this pass for all remaining
            // indicators too.
            if (localPlayerEntity == null) return;

            // use next player in playerID list, which starts from 0
            var foundPlayerEntityID = ((int)e.playerScreenEdgeIndicator.OwnerPlayerID + 1) % playerCount;
            var foundPlayerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(foundPlayerEntityID);

            float maxX = 1; // screen edge most right
            float minX = 1; // screen edge most left
            float screenWidthRatio = 0.96f; // clipping
            float screenHeightRatio = 0.96f; // clipping

            // The owner's own position is projected. The 0.96 ratios keep the arrow inside 96% of
            // the screen width and height.
            MapMarkerWorldScreenEdgeIndicatorHandler.WorldPosToCanvasSpaceScreenEdgeIndicator(maxX, minX, screenWidthRatio, screenHeightRatio,
                localPlayerEntity.transform.value.position,
                out var isOutOfScreen, out var arrowRotation, out var arrowPos);

            if (isOutOfScreen)
            {
                guiIndicator.UpdateEdgeArrowState(ScreenEdgeIndicator.ArrowIndicationState.OutOfScreen);
                guiIndicator.UpdateArrowAnchorPosition(arrowPos);
                guiIndicator.UpdateArrowRotation(arrowRotation);
            } else {
                guiIndicator.UpdateEdgeArrowState(ScreenEdgeIndicator.ArrowIndicationState.Hidden);
            }
        }
    }
}
