/*
 * Registers the dialogue canvas, its RectTransform and its starting local scale as components of
 * the linked GUI entity.
 */
using ProjectStar;
using UnityEngine;
using UnityEngine.Serialization;

public class ScreenDialogueCanvasBehaviour : EntitasMono<GUIEntity, GUIContext>
{
    public Canvas canvas;
    
    protected override void Link(GUIEntity entity)
    {
        entity.AddCanvas(canvas);
        entity.AddRectTransform(canvas.GetComponent<RectTransform>());
        entity.AddScreenDialogueCanvas(canvas);
        entity.AddScaleCache(canvas.transform.localScale);
    }
}
