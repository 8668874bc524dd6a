/*
 * Pairs a list of Unity objects to bake with a callback delegate; both are null by default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public struct BakeSurface
{
    public List<UnityEngine.Object> bakeAgents;
    public Action action;
}
