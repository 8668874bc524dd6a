using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace ProjectStar.Tests.OwnGame
{
    [Collection("Unity engine")]
    public class UIAnimTests
    {
        /// <summary>
        /// Each call advances the engine by one frame. 20 frames are expected to finish an
        /// animation of 0.1 s.
        /// </summary>
        static void RunFrames(int n) { for (int i = 0; i < n; i++) Engine.RunFrame(); }

        [Fact]
        public void InventoryButtonGrowsWhenSelectedAndShrinksBackWhenDeselected()
        {
            var anim = ScriptableObject.CreateInstance<UIInventoryBtnAnim>();
            anim.animDuration = 0.1f;
            anim.selectedScale = 1.5f;
            var button = new GameObject("slot", typeof(RectTransform));
            bool selected = false;

            // The callback is checked only after the frames, when the animation has ended.
            anim.PlaySelect(button, () => selected = true);
            RunFrames(20);
            Assert.True(selected);
            // The selected scale applies to all three axes, z included.
            Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), button.transform.localScale);

            anim.PlayDeselect(button);
            RunFrames(20);
            Assert.Equal(Vector3.one, button.transform.localScale);
        }

        [Fact]
        public void SlideIntroGoesFromTheInitialToTheFinalFractionOfTheScreenAndTheOutroBack()
        {
            var anim = ScriptableObject.CreateInstance<UISlideAnim>();
            anim.animDuration = 0.1f;
            anim.initialScreenPosYParam = -0.5f;
            anim.finalScreenPosYParam = -0.08f;
            var panel = (RectTransform)new GameObject("panel", typeof(RectTransform)).transform;

            anim.PlayIntro(panel.gameObject);
            // The intro sets the initial position at once, before any frame runs: -0.5 × screen
            // height, for example -540 on a screen 1080 pixels high.
            Assert.Equal(-0.5f * Screen.height, panel.anchoredPosition.y, 3);
            RunFrames(20);
            Assert.Equal(-0.08f * Screen.height, panel.anchoredPosition.y, 3);

            anim.PlayOutro(panel.gameObject);
            RunFrames(20);
            // The outro ends back at the initial fraction, not at zero.
            Assert.Equal(-0.5f * Screen.height, panel.anchoredPosition.y, 3);
        }
    }
}
