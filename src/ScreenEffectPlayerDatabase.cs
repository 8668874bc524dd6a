/*
 * Asset collection of ScreenEffectPlayer sequences, looked up through the shared DatabaseBase.
 */
using UnityEngine;

public class ScreenEffectPlayerDatabase : ProjectStar.DatabaseBase<ScreenEffectPlayerDatabase, ScreenEffectPlayer>
{
}
