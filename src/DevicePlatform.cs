/// <summary>
/// Eleven device platforms, with None as the zero default before the named platforms.
/// </summary>
public enum DevicePlatform
{
    None,
    iOS,
    tvOS,
    macOS,
    Windows,
    Android,
    Switch,
    PS4,
    PS5,
    XboxOne,
    XboxSeriesX,
}
