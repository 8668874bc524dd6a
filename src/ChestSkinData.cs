/*
 * Asset pairing a zone and a chest type with the sprites for a chest's top, bottom and inner
 * layers (front and back of each), an AO sprite and a material.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(menuName = "Project Star/Data/Skins/Chest", fileName = "Assets/_ProjectStar/Data/Chests/NewChestSkin")]
public class ChestSkinData : ScriptableObject
{
    public ZoneType zone;
    public ChestData.ChestType skin;

    public Sprite top_front;
    public Sprite top_back;

    public Sprite bottom_front;
    public Sprite bottom_back;

    public Sprite inner_front;
    public Sprite inner_back;

    public Sprite AO;

    public Material material;
}
