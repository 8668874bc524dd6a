/*
 * Serializable record linking a controller type and action mapping to a sprite.
 */
using System;
using Rewired;
using UnityEngine;

[System.Serializable]
public class ControllerInputSpriteInfo
{
    public ControllerType controllerType;
    public ActionElementMap targetAction;
    public string spriteAssetName;
    public UnityEngine.Sprite sprite;
}
