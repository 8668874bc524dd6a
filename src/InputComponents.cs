/*
 * Input-context components for the cursor and vibration: a unique cursor-enabled flag, the
 * vibration data, motor, id and name attached to an entity, a single shared vibration sensitivity,
 * and an empty marker component named StopInputVibration.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using ProjectStar.Haptics;
 using UnityEngine;
using Rewired;
 using DG.Tweening;
 using ProjectStar;
using ProjectStar.Haptics;

using Rewired;


 using ProjectStar;


[Input]
[Unique]
public class CursorComponent : IComponent
{
    public bool enabled;
}

[Input]
public class InputVibrationComponent : IComponent
{
    public VibrationData value;
}

[Input]
public class InputMotorComponent : IComponent
{
    public Motor value;
}

[Input]
public class InputVibrationIdComponent : IComponent
{
    public int id;
}

[Input]
[Unique]
public class InputVibrationSensitivityComponent : IComponent
{
    public float value;
}

[Input]
public class InputVibrationNameComponent : IComponent
{
    public string value;
}

[Input]
public class StopInputVibrationComponent : IComponent
{
}
