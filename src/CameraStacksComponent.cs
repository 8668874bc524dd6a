using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

//what is this class: camera stacks are collections of spells that affect the camera, whether they be offsets,
//                    field of view changes. These spell have varied lifetimes and respective spell sources.
[View,Unique]
public class CameraStacksComponent:IComponent
{
    public CameraOffsetStack offsetStack;
    public CameraFovStack fovStack;
    public CameraRotationStack rotationStack;
}
