// Stand-in for Rewired's controllers (Rewired.Controller, Joystick, Keyboard, Mouse, CustomController, ControllerIdentifier, ControllerStatusChangedEventArgs).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public struct ControllerIdentifier
    {
        public ControllerType controllerType;
        public int controllerId;
        public Guid hardwareTypeGuid;
        public string hardwareIdentifier;
    }

    /// <summary>
    /// A device. The stand-in reads no hardware: what players do comes from the host's feed
    /// (ReInput.SetButton / SetAxis, and keyboard keys through ReInput.PressKey / ReleaseKey), and
    /// devices come and go through ReInput.ConnectJoystick.
    /// </summary>
    public class Controller
    {
        public int id { get; internal set; }
        public string name { get; internal set; }
        public string hardwareName => name;
        public string hardwareIdentifier => name;
        public ControllerType type { get; internal set; }
        public Guid hardwareTypeGuid { get; internal set; }
        public bool enabled { get; set; } = true;

        public ControllerIdentifier identifier => new ControllerIdentifier
        {
            controllerType = type, controllerId = id, hardwareTypeGuid = hardwareTypeGuid, hardwareIdentifier = hardwareIdentifier,
        };

        /// <summary>The controller's raw buttons; the stand-in feeds actions, not raw elements, so there are none.</summary>
        public IList<Button> Buttons { get; } = new List<Button>();

        public class Button
        {
            public ControllerElementIdentifier elementIdentifier { get; internal set; }
            public bool justPressed { get; internal set; }
        }
    }

    public class ControllerElementIdentifier
    {
        public int id { get; internal set; }
        public string name { get; internal set; }
    }

    public class ControllerWithAxes : Controller { }

    public class Joystick : ControllerWithAxes
    {
        public CalibrationMap calibrationMap { get; } = new CalibrationMap();

        // Rumble: no motor is driven, the levels set are kept (a pad has two motors, 0 left and 1 right).
        readonly float[] motorLevels = new float[2];
        public void SetVibration(int motorIndex, float motorLevel) { if (motorIndex >= 0 && motorIndex < motorLevels.Length) motorLevels[motorIndex] = Mathf.Clamp01(motorLevel); }
        public float GetVibration(int motorIndex) => motorIndex >= 0 && motorIndex < motorLevels.Length ? motorLevels[motorIndex] : 0f;
        public void StopVibration() { Array.Clear(motorLevels, 0, motorLevels.Length); }
    }

    /// <summary>The dead zone of each joystick axis; kept only, as the stand-in is fed actions, not axes.</summary>
    public class CalibrationMap
    {
        readonly Dictionary<int, AxisCalibration> axes = new Dictionary<int, AxisCalibration>();

        public AxisCalibration GetAxis(int index)
        {
            if (!axes.TryGetValue(index, out var axis)) axes[index] = axis = new AxisCalibration();
            return axis;
        }
    }

    public class AxisCalibration
    {
        public float deadZone;
    }

    /// <summary>The keyboard: the keys the host holds down (ReInput.PressKey / ReleaseKey); a change counts from the next frame, as a fed action does.</summary>
    public class Keyboard : Controller
    {
        readonly Dictionary<KeyCode, (bool down, bool before, int frame)> keys = new Dictionary<KeyCode, (bool, bool, int)>();

        internal void SetKey(KeyCode key, bool down)
        {
            keys.TryGetValue(key, out var k);
            keys[key] = (down, k.frame == Time.frameCount ? k.before : k.down, Time.frameCount);
        }

        /// <summary>The keys down in that frame.</summary>
        internal IEnumerable<KeyCode> KeysDown(int frame) => keys.Where(p => p.Value.frame < frame ? p.Value.down : p.Value.before).Select(p => p.Key);
    }

    public class Mouse : ControllerWithAxes
    {
        public Vector2 screenPosition { get; set; }
    }

    public class CustomController : ControllerWithAxes { }

    public class ControllerStatusChangedEventArgs : EventArgs
    {
        public Controller controller { get; }
        public int controllerId => controller.id;
        public ControllerType controllerType => controller.type;
        public string name => controller.name;

        public ControllerStatusChangedEventArgs(Controller controller) { this.controller = controller; }
    }
}
