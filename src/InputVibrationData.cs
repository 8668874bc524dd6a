/*
 * Tracks vibration tweens for each player and motor. InputVibrationContainer maps player ids to
 * InputMotorVibrationData, which holds one VibrationDataItem for the left motor and one for the
 * right. Each item keeps DOTween sequences under int keys along with a highestIntensity value.
 * Reset passes from the container down to every player and motor, either zeroing only the
 * intensity or also killing and discarding every tracked sequence.
 */
using DG.Tweening;
 using ProjectStar;
using ProjectStar.Haptics;
using System.Collections.Generic;
using UnityEngine;
using VibrationDataDictionary = System.Collections.Generic.Dictionary<ProjectStar.Haptics.Motor, VibrationDataItem>;
using System.Collections.Generic;
using UnityEngine;

public class VibrationDataItem
{
    public Dictionary<int, Sequence> controlledSequences { get; set; }
    
    public float highestIntensity { get; set; }
    
    public VibrationDataItem()
    {
        Debug.Log("Creating sequence to track all controlled tweens.");
        controlledSequences = new Dictionary<int, Sequence>();
        // The value starts at float.MinValue, while any Reset sets it to 0, so a newly built item
        // and a reset item hold different values.
        highestIntensity = float.MinValue;
    }

    public void Reset(bool onlyIntensity = false)
    {
        if (onlyIntensity)
        {
            highestIntensity = 0.0f;
            return;
        }
        
        foreach (Sequence item in this.controlledSequences.Values)
        {
            if (item == null)
            {
                continue;
            }

            // Kill(false) stops the sequence without completing it first; null entries are
            // skipped.
            item.Kill(false);
        }
        
        // The dictionary is cleared after the loop, not inside it, so it is never modified while
        // Values is being enumerated.
        controlledSequences.Clear();
        highestIntensity = 0.0f;
    }
}

public class InputMotorVibrationData
{
    Dictionary<Motor, VibrationDataItem> data;
    
    public InputMotorVibrationData()
    {
        // Only these two motors are added, so the indexer throws KeyNotFoundException for any
        // other Motor value.
        data = new VibrationDataDictionary() 
            { { Motor.LeftMotor, new VibrationDataItem() }, 
                { Motor.RightMotor, new VibrationDataItem() }
            };
    }

    public void Reset(bool onlyIntensity = false)
    {
        data[Motor.LeftMotor].Reset(onlyIntensity);
        data[Motor.RightMotor].Reset(onlyIntensity);
    }
    
    public VibrationDataItem this[Motor motor]
    {
        get
        {
            return data[motor];
        }
        set
        {
            data[motor] = value;
        }
    }
}
public class InputVibrationContainer
{
    public Dictionary<int, InputMotorVibrationData> container;

    public InputVibrationContainer(int numContainers)
    {
        // Player ids run from 0 to numContainers - 1; for example, 4 creates entries for ids 0
        // through 3.
        container = new Dictionary<int, InputMotorVibrationData>(numContainers);

        for (int i = 0; i < numContainers; i++)
        {
            container.Add(i, new InputMotorVibrationData());
        }
    }

    public VibrationDataItem this[int playerId, Motor motorIndex]
    {
        get
        {
            // An unknown player id returns null here, while the setter throws for the same id.
            if (container.TryGetValue(playerId, out var data))
            {
                return data[motorIndex];
            }
            return null;
        }
        set
        {
            // Replaces the item for that motor; throws KeyNotFoundException if the player id was
            // not created in the constructor.
            container[playerId][motorIndex] = value;
        }
    }

    public void Reset(bool onlyIntensity = false)
    {
        foreach (var item in container.Values)
        {
            item.Reset(onlyIntensity);
        }
    }

}
