/*
 * Non-unique scene command: a command type, its target SceneData and a completion callback field.
 */
using System;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Framework]
public class SceneCommandComponent : IComponent
{
    public SceneCommand commandType;
    public SceneData    sceneData;

    public Action       onOperationCompletedCallback;
}
