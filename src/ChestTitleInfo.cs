/*
 * Serializable holder for the title text of a chest display.
 */
using UnityEngine;


[System.Serializable]
public class ChestTitleInfo
{
    public string chestTitle;
}
