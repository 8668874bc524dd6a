/*
 * Orders input entities by ascending rotational vibration intensity; an entity without
 * InputVibration compares equal to any other entity.
 */
using Entitas;
using System.Collections.Generic;

public class VibrationComparer : IComparer<InputEntity>
{
	public int Compare(InputEntity x, InputEntity y)
	{
		if (!x.hasInputVibration || !y.hasInputVibration)
		{
			return 0;
		}

		float intensityX = x.inputVibration.value.rotationalData.intensity;
		float intensityY = y.inputVibration.value.rotationalData.intensity;

		if (intensityX == intensityY)
		{
			return 0;
		}

		// With x at 0.2 and y at 0.5 this returns -1, so the lower intensity sorts first.
		return (intensityX < intensityY) ? -1 : 1;
	}
}
