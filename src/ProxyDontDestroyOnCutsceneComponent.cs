/*
 * Fieldless Game flag with no stored data.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class ProxyDontDestroyOnCutsceneComponent : IComponent { }
