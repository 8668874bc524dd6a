/*
 * Asset collection of screen effects that ScreenEffectHelper looks up by name through GetEntry.
 */
using UnityEngine;

public class ScreenEffectDatabase : ProjectStar.DatabaseBase<ScreenEffectDatabase, ScreenEffectBase> 
{ 
}
