/*
 * World component attaching a KeyData value to an individual entity.
 */
using Dalnorio.Attributes;
using Entitas;

[World()]
public class WaveClearGiveKey : IComponent
{
    public KeyData value;
}
