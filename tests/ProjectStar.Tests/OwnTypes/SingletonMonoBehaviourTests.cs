using Gardaro;
using UnityEngine;
using Xunit;

namespace ProjectStar.Tests.OwnTypes
{
    public class SingletonMonoBehaviourTests
    {
        class PlacedManager : SingletonMonoBehaviour<PlacedManager> { }
        class LazyManager : SingletonMonoBehaviour<LazyManager> { }

        [Fact]
        public void InstanceIsTheOneInTheSceneAndALaterCopyDoesNotReplaceIt()
        {
            var placed = new GameObject("placed").AddComponent<PlacedManager>();
            Assert.Same(placed, PlacedManager.Instance);

            new GameObject("copy").AddComponent<PlacedManager>();
            Assert.Same(placed, PlacedManager.Instance);
        }

        [Fact]
        public void InstanceIsCreatedOnceWhenTheSceneHasNoneAndAgainAfterItIsDestroyed()
        {
            var first = LazyManager.Instance;
            Assert.NotNull(first);
            Assert.Same(first, LazyManager.Instance);
            Assert.Single(Object.FindObjectsOfType<LazyManager>());

            Object.DestroyImmediate(first.gameObject);
            var second = LazyManager.Instance;
            Assert.True(second != null);
            Assert.NotSame(first, second);
        }
    }
}
