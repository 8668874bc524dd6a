/*
 * Creates one input entity per Rewired player at startup, giving each entity movement, camera-pan,
 * map-UI and map-zoom axis components that start with zero values.
 */
using Entitas;
using Rewired;

public class InitializeInputAxisEntities : IInitializeSystem
{
    InputContext inputContext;

    public InitializeInputAxisEntities(Contexts contexts)
    {
        inputContext = contexts.input;
    }

    public void Initialize()
    {
        // The loop index is stored as the player id in all four axis components, so ids run from 0
        // to playerCount - 1.
        for (int i = 0; i < ReInput.players.playerCount; i++)
        {
            InputEntity inputAxisEntity = inputContext.CreateEntity();
            inputAxisEntity.AddInputAxis(i, 0, 0);
            inputAxisEntity.AddCameraPanInputAxis(i, 0, 0);
            inputAxisEntity.AddMapUIInputAxis(i, 0, 0);
            inputAxisEntity.AddMapUIInputZoomAxis(i, 0);
        }
    }
}
