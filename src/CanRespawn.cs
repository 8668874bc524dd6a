/*
 * Field-less World component, generated by Entitas into a boolean flag on entities.
 */
using Dalnorio.Attributes;
using Entitas;

[World()]
public class CanRespawn : IComponent
{
   
}
