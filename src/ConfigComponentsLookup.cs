/// <summary>
/// Each index must match its position in both arrays, and TotalComponents must equal their length.
/// </summary>
public static class ConfigComponentsLookup {
    public const int DrawDistance = 0;
    public const int ScreenResolution = 1;

    public const int TotalComponents = 2;

    public static readonly string[] componentNames = {
        "DrawDistance",
        "ScreenResolution"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(DrawDistanceComponent),
        typeof(ScreenResolutionComponent)
    };
}
