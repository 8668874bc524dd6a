/*
 * Plain holder for a list of EquipmentAbility entries, created empty.
 */
using System.Collections.Generic;

public class EquipmentEffects
{
	public List<EquipmentAbility> abilities = new List<EquipmentAbility>();
}
