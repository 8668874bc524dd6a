using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace ProjectStar.Tests.Plugins
{
    [Collection("Unity engine")]
    public class DOTweenTests
    {
        static void RunFrames(int n) { for (int i = 0; i < n; i++) Engine.RunFrame(); }

        [Fact]
        public void SequenceReachesEndValuesAndFiresCallbacksInOrder()
        {
            var t = new GameObject("tweened").transform;
            var calls = new List<string>();
            DOTween.Sequence()
                .Append(t.DOMove(new Vector3(3, 0, 0), 0.5f).SetEase(Ease.InOutQuad))
                .AppendCallback(() => calls.Add("between:" + t.position.x))
                .Append(t.DOScale(2, 0.25f))
                .OnComplete(() => calls.Add("complete"));

            RunFrames(20);
            Assert.True(t.position.x > 0 && t.position.x < 3, "moving at 1/3 s");
            Assert.Empty(calls);

            RunFrames(40);
            Assert.Equal(new Vector3(3, 0, 0), t.position);
            Assert.Equal(new Vector3(2, 2, 2), t.localScale);
            Assert.Equal(new[] { "between:3", "complete" }, calls);
        }

        [Fact]
        public void YoyoLoopsEndAtTheStartAndKillByIdStopsTheTween()
        {
            float v = 0, w = 0;
            bool completed = false;
            DOTween.To(() => v, x => v = x, 1, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => completed = true);
            DOTween.To(() => w, x => w = x, 1, 1f).SetId("stopped");

            RunFrames(4);
            Assert.True(v > 0.5f);
            Assert.True(DOTween.IsTweening("stopped"));
            Assert.Equal(1, DOTween.Kill("stopped"));
            float stoppedAt = w;

            RunFrames(20);
            Assert.Equal(0, v);
            Assert.True(completed);
            Assert.Equal(stoppedAt, w);
            Assert.False(DOTween.IsTweening("stopped"));
        }

        [Fact]
        public void BlendableColorTweenKeepsChangesMadeByOthersMidway()
        {
            var c = Color.black;
            DOTween.To(() => c, x => c = x, new Color(0.5f, 0, 0, 1), 0.1f).Blendable();

            RunFrames(2);
            c.g += 0.25f;
            RunFrames(10);
            Assert.Equal(0.5f, c.r, 4);
            Assert.Equal(0.25f, c.g, 4);
        }
    }
}
