using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace ProjectStar.Tests.UnityCore
{
    // The stand-in's player loop is static: tests that run frames share this collection.
    [Collection("Engine")]
    public class EngineTests
    {
        class Probe : MonoBehaviour
        {
            public List<string> log = new List<string>();
            public Probe other;
            void Awake() => log.Add("Awake");
            void OnEnable() => log.Add("OnEnable");
            void Start() => log.Add("Start");
            void FixedUpdate() => log.Add("FixedUpdate");
            void Update() => log.Add("Update");
            void LateUpdate() => log.Add("LateUpdate");
            void OnDisable() => log.Add("OnDisable");
            void OnDestroy() => log.Add("OnDestroy");
        }

        class Waiter : MonoBehaviour
        {
            public List<string> steps = new List<string>();
            public IEnumerator Run(float seconds)
            {
                yield return null;
                steps.Add("frame");
                yield return Inner(seconds);
                steps.Add("done");
            }
            IEnumerator Inner(float seconds) { yield return new WaitForSeconds(seconds); steps.Add("waited"); }
        }

        [Fact]
        public void MessagesComeInUnitysOrder()
        {
            var probe = new GameObject("probe").AddComponent<Probe>();
            Assert.Equal(new[] { "Awake", "OnEnable" }, probe.log);
            Engine.RunFrame();
            Assert.Equal("Start", probe.log[2]);
            while (!probe.log.Contains("FixedUpdate")) Engine.RunFrame();
            int f = probe.log.IndexOf("FixedUpdate");
            Assert.Equal(new[] { "FixedUpdate", "Update", "LateUpdate" }, probe.log.GetRange(f, 3));
            probe.log.Clear();
            probe.gameObject.SetActive(false);
            Engine.RunFrame();
            Object.Destroy(probe.gameObject);
            Engine.RunFrame();
            Assert.Equal(new[] { "OnDisable", "OnDestroy" }, probe.log);
        }

        [Fact]
        public void CoroutineWaitsForItsSecondsThroughANestedRoutine()
        {
            var w = new GameObject("waiter").AddComponent<Waiter>();
            w.StartCoroutine(w.Run(0.5f));
            Assert.Empty(w.steps);
            Engine.RunFrame();
            Assert.Equal(new[] { "frame" }, w.steps);
            float start = Time.time;
            while (w.steps.Count == 1 && Time.time - start < 2f) Engine.RunFrame();
            Assert.InRange(Time.time - start, 0.4999f, 0.5f + Engine.FrameSeconds);
            Assert.Equal(new[] { "frame", "waited", "done" }, w.steps);
            Object.Destroy(w.gameObject);
        }

        class Ticker : MonoBehaviour { public int ticks; void Tick() => ticks++; }

        [Fact]
        public void InvokeRepeatingCallsAtItsRateUntilCancelled()
        {
            var t = new GameObject("ticker").AddComponent<Ticker>();
            t.InvokeRepeating("Tick", 0.1f, 0.25f);
            float start = Time.time;
            while (Time.time - start < 0.6f) Engine.RunFrame();
            Assert.Equal(3, t.ticks);
            t.CancelInvoke("Tick");
            Assert.False(t.IsInvoking());
            for (int i = 0; i < 30; i++) Engine.RunFrame();
            Assert.Equal(3, t.ticks);
            Object.Destroy(t.gameObject);
        }

        [Fact]
        public void DestroyedObjectsCompareEqualToNullAfterTheFrame()
        {
            var parent = new GameObject("parent");
            var child = new GameObject("child");
            child.transform.SetParent(parent.transform);
            var probe = child.AddComponent<Probe>();
            Object.Destroy(parent);
            Assert.False(parent == null);
            Engine.RunFrame();
            Assert.True(parent == null);
            Assert.True(child == null);
            Assert.True(probe == null);
            Assert.False((bool)probe);
            Assert.Null(GameObject.Find("child"));
        }

        [Fact]
        public void InstantiateCopiesTheTreeAndPointsInnerReferencesAtTheCopies()
        {
            var root = new GameObject("root");
            var a = root.AddComponent<Probe>();
            var b = new GameObject("b").AddComponent<Probe>();
            b.transform.SetParent(root.transform);
            b.transform.localPosition = new Vector3(1, 2, 3);
            a.other = b;
            a.log.Clear(); a.log.Add("mine");
            var copy = Object.Instantiate(root, new Vector3(10, 0, 0), Quaternion.identity);
            var ca = copy.GetComponent<Probe>();
            var cb = copy.transform.Find("b").GetComponent<Probe>();
            Assert.Equal("root(Clone)", copy.name);
            Assert.Same(cb, ca.other);
            Assert.NotSame(a.log, ca.log);
            Assert.Equal(new[] { "mine", "Awake", "OnEnable" }, ca.log);
            Assert.Equal(new Vector3(11, 2, 3), cb.transform.position);
            Object.DestroyImmediate(root);
            Object.DestroyImmediate(copy);
        }

        [Fact]
        public void TransformComputesWorldValuesThroughItsParents()
        {
            var p = new GameObject("p").transform;
            var c = new GameObject("c").transform;
            p.position = new Vector3(1, 0, 0);
            p.rotation = Quaternion.Euler(0, 90, 0);
            p.localScale = new Vector3(2, 2, 2);
            c.SetParent(p, false);
            c.localPosition = new Vector3(0, 0, 1);
            Assert.True(Vector3.Distance(new Vector3(3, 0, 0), c.position) < 1e-4f);
            Assert.True(Vector3.Distance(Vector3.right, c.forward) < 1e-4f);
            c.position = new Vector3(1, 4, 0);
            Assert.True(Vector3.Distance(new Vector3(0, 2, 0), c.localPosition) < 1e-4f);
            c.SetParent(null, true);
            Assert.True(Vector3.Distance(new Vector3(1, 4, 0), c.position) < 1e-4f);
            Assert.Equal(90f, c.eulerAngles.y, 3);
            Object.DestroyImmediate(p.gameObject);
            Object.DestroyImmediate(c.gameObject);
        }
    }
}
