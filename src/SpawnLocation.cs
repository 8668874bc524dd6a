/// <summary>
/// Where a spawner places its units: a random point in its radius, or its waypoints.
/// </summary>
public enum SpawnLocation
{
    RADIUS,
    WAYPOINT,
}
