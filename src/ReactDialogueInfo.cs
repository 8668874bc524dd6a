/*
 * Serializable settings for one reaction: an inspector-limited probability, a delay, an interrupt
 * switch and the lines to choose from.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ReactDialogueInfo
{
    [Tooltip("0 means no chance of showing up, 1 means always show up")]
    [Range(0f, 1f)]
    public float probability = 0f;
    public float delay = 0f;

    [Tooltip("if true, this forces any existing dialogue panel to be closed and replaced with this message")]
    public bool interrupting = false;

    public List<Line> possibleReactions = new List<Line>();
}
