/*
 * World component holding a list of float values for each entity.
 */
using Dalnorio.Attributes;
using Entitas;
using System.Collections.Generic;

[World()]
public class RespawnList : IComponent
{
    public List<float> value;
}
