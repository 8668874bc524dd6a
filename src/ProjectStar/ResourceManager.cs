using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Gardaro;

namespace ProjectStar
{
    /// <summary>
    /// Game specific resource manager to be used by all Project Star scenes
    /// </summary>
    public class ResourceManager : SharedManager<ResourceManager>
    {
        /// <summary>
        /// Pools keyed by asset reference.
        /// </summary>
        private Dictionary<AssetReference, Pool<GameObject>> pools;
    }
}
