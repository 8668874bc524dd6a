/*
 * Spell details text for one elemental type, with its term string.
 */
using UnityEngine;

[System.Serializable]
public class SpellsDetailsInfoText
{
    public ElementalType elementalType;
    [TextArea]
    public string details;
    public string detailsTerm;
}
