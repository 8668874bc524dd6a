using UnityEngine;

public class LocationData : ScriptableObject
{
}
