/// <summary>
/// Six distribution platforms, with None as the zero default before five named stores.
/// </summary>
public enum DistributionPlatform
{
    None,
    Steam,
    GOG,
    AppleArcade,
    PlayStationStore,
    XboxStore,
}
