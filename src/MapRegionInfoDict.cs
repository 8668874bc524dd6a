/// <summary>
/// A serializable dictionary that maps each MapRegion to a region name and a name term string.
/// </summary>
[System.Serializable]
public class MapRegionInfoDict : UnitySerializedDictionary<MapRegion, MapRegionNameInfo> { }

[System.Serializable] 
public class MapRegionNameInfo
{
    public string regionName;
    public string regionNameTerm;
}
