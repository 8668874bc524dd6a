/*
 * Culling handler for TextMeshPro elements: culling disables both the text component and its
 * renderer, and unculling enables both. ToggleCulling hides the element on true and shows it on
 * false, and skips elements that Unity reports as null or destroyed.
 */
using Gardaro;
using TMPro;
using UnityEngine;
using Lanlezo.LodHelper;

public class TextMeshProCulling : CustomCulling<TextMeshPro>
{
    protected override void ForceCulled(TextMeshPro element)
    {
        element.enabled = false;
        element.renderer.enabled = false;

    }

    protected override void ForceUnculled(TextMeshPro element)
    {
        element.enabled = true;
        element.renderer.enabled = true;
    }

    protected override void ToggleCulling(TextMeshPro element, bool cullState)
    {
        if(element)
        {
            element.renderer.enabled = !cullState;
            element.enabled = !cullState;
            
        }
    }
}
