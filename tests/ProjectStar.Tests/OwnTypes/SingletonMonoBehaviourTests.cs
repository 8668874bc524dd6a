using Gardaro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace ProjectStar.Tests.OwnTypes
{
    public class SingletonMonoBehaviourTests
    {
        /// <summary>
        /// Each test uses its own subclass, so an instance left by one test cannot answer another
        /// test's Instance.
        /// </summary>
        class PlacedManager : SingletonMonoBehaviour<PlacedManager> { }
        class LazyManager : SingletonMonoBehaviour<LazyManager> { }
        class OnDemandManager : SingletonMonoBehaviour<OnDemandManager> { }

        [Fact]
        public void InstanceIsTheOneInTheSceneAndALaterCopyDoesNotReplaceIt()
        {
            var placed = new GameObject("placed").AddComponent<PlacedManager>();
            Assert.Same(placed, PlacedManager.Instance);

            // A second component of the same type does not take over Instance. The first one
            // stays.
            new GameObject("copy").AddComponent<PlacedManager>();
            Assert.Same(placed, PlacedManager.Instance);
        }

        [Fact]
        public void InstanceIsCreatedOnceWhenTheSceneHasNoneAndAgainAfterItIsDestroyed()
        {
            var first = LazyManager.Instance;
            Assert.NotNull(first);
            Assert.Same(first, LazyManager.Instance);
            // Instance made one object, not one per call.
            Assert.Single(Object.FindObjectsOfType<LazyManager>());

            Object.DestroyImmediate(first.gameObject);
            var second = LazyManager.Instance;
            // A destroyed Unity object compares equal to null with ==, so this check catches a
            // dead object that NotNull would pass.
            Assert.True(second != null);
            Assert.NotSame(first, second);
        }

        [Fact]
        public void AnInstanceMadeOnDemandOutlivesASingleModeSceneLoad()
        {
            using var game = new GameRun(loadFirstScene: false);
            var made = OnDemandManager.Instance;
            // A single-mode load unloads the current scene. The instance made on demand must still
            // be alive after it.
            SceneManager.LoadScene("Next", LoadSceneMode.Single);
            game.Frames(1);
            Assert.True(made != null);
            Assert.Same(made, OnDemandManager.Instance);
        }
    }
}
