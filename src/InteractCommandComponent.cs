/*
 * Two components shared by the Input and Game contexts: an interact command, and a per-player
 * update keyed by playerID.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Input, Game]
public class InteractCommandComponent : IComponent {
    public float lifetime;
    public bool processed;
    public PressMode pressMode;
    public int inputActionID;
}

[Input, Game]
public class InteractCommandUpdateComponent : IComponent {
    /// <summary>
    /// Primary index: each playerID may appear on only one update entity; Entitas rejects a second
    /// one.
    /// </summary>
    [PrimaryEntityIndex]
    public int playerID;
    public float completionParam;
    public float timeHeld;
    public bool isValid;
}
