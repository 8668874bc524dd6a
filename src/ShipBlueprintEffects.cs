/*
 * Container holding a list of ship blueprint abilities, empty by default.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipBlueprintEffects {
    public List<ShipBlueprintAbility> abilities = new List<ShipBlueprintAbility>();
}
