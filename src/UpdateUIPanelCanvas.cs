/*
 * Each frame, rotates every world-space canvas tagged to orient toward the camera so that it
 * matches the main camera's rotation. Canvases in other render modes are left alone.
 */
using Entitas;
using UnityEngine;

public class UpdateUIPanelCanvas : IExecuteSystem
{
    IGroup<GUIEntity> entities;

    public UpdateUIPanelCanvas(Contexts contexts)
    {
        entities = contexts.gUI.GetGroup(GUIMatcher.WorldCanvasOrientateCam);
    }
    
    public void Execute()
    {
        foreach (var e in entities)
        {
            if (e.canvas.value.renderMode == RenderMode.WorldSpace)
            {
                // only do this for world space canvas
                var cam = Contexts.sharedInstance.view.cameraRoot.value;
                // Copying the camera's rotation keeps the canvas plane parallel to the view plane,
                // so every such canvas faces the screen the same way.
                e.canvas.value.transform.rotation = cam.mainCam.transform.rotation;
            }
        }
    }
}
