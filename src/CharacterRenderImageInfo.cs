/*
 * Serializable group holding a render root, its raw image and a character renderer.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class CharacterRenderImageInfo
{
    public GameObject renderRoot;
    public RawImage characterRawImage;
    public InventoryCharacterRenderer characterRender;
}
