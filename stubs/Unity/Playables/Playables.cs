// Stand-in for UnityEngine.Playables and UnityEngine.Animations' playables: a graph keeps its connections and weights, and its time runs from Play; no pose is sampled.
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Playables
{
    public enum DirectorUpdateMode { DSPClock, GameTime, UnscaledGameTime, Manual }

    public interface IPlayable { Playable GetHandle(); }

    public struct PlayableGraph
    {
        internal class State
        {
            public bool playing, destroyed;
            public float startTime;
            public DirectorUpdateMode mode = DirectorUpdateMode.GameTime;
            public readonly List<Playable> roots = new List<Playable>();
            public float Now => mode == DirectorUpdateMode.UnscaledGameTime ? Time.unscaledTime : Time.time;
        }

        internal State state;

        public static PlayableGraph Create(string name = null) => new PlayableGraph { state = new State() };

        public bool IsValid() => state != null && !state.destroyed;
        public bool IsPlaying() => IsValid() && state.playing;
        public void SetTimeUpdateMode(DirectorUpdateMode value) => state.mode = value;
        public void Play() { if (!state.playing) { state.playing = true; state.startTime = state.Now; } }
        public void Destroy() { state.playing = false; state.destroyed = true; }
        public Playable GetRootPlayable(int index) => state.roots[index];

        /// <summary>Feeds the source into the destination's input port.</summary>
        public bool Connect<U, V>(U source, int sourceOutputPort, V destination, int destinationInputPort) where U : struct, IPlayable where V : struct, IPlayable
        {
            var dest = destination.GetHandle().node;
            while (dest.inputs.Count <= destinationInputPort) { dest.inputs.Add(null); dest.weights.Add(0f); }
            dest.inputs[destinationInputPort] = source.GetHandle().node;
            return true;
        }
    }

    public struct Playable : IPlayable
    {
        internal class Node
        {
            public PlayableGraph graph;
            public readonly List<Node> inputs = new List<Node>();
            public readonly List<float> weights = new List<float>();
        }

        internal Node node;

        internal static Playable Create(PlayableGraph graph, int inputCount)
        {
            var p = new Playable { node = new Node { graph = graph } };
            for (int i = 0; i < inputCount; i++) { p.node.inputs.Add(null); p.node.weights.Add(0f); }
            if (graph.state.roots.Count == 0) graph.state.roots.Add(p);
            return p;
        }

        public Playable GetHandle() => this;

        /// <summary>Seconds since the graph started playing.</summary>
        public double GetTime() => node.graph.IsPlaying() ? node.graph.state.Now - node.graph.state.startTime : 0;
        public void SetInputWeight(int inputIndex, float weight) => node.weights[inputIndex] = weight;
    }

    public static class AnimationPlayableUtilities
    {
        /// <summary>Builds a graph that plays the clip on the animator, starts it and hands it out.</summary>
        public static UnityEngine.Animations.AnimationClipPlayable PlayClip(Animator animator, AnimationClip clip, out PlayableGraph graph)
        {
            graph = PlayableGraph.Create();
            var output = UnityEngine.Animations.AnimationPlayableOutput.Create(graph, "AnimationClip", animator);
            var playable = UnityEngine.Animations.AnimationClipPlayable.Create(graph, clip);
            output.SetSourcePlayable(playable);
            graph.Play();
            return playable;
        }
    }
}

namespace UnityEngine.Animations
{
    public struct AnimationMixerPlayable : IPlayable
    {
        Playable handle;
        public Playable GetHandle() => handle;
        public static AnimationMixerPlayable Create(PlayableGraph graph, int inputCount = 0) => new AnimationMixerPlayable { handle = Playable.Create(graph, inputCount) };
        public void SetInputWeight(int inputIndex, float weight) => handle.SetInputWeight(inputIndex, weight);
        public static implicit operator Playable(AnimationMixerPlayable playable) => playable.handle;
    }

    public struct AnimationClipPlayable : IPlayable
    {
        Playable handle;
        public Playable GetHandle() => handle;
        /// <summary>
        /// The clip is ignored here, so nothing of it is kept or played; Unity plays it.
        /// </summary>
        public static AnimationClipPlayable Create(PlayableGraph graph, AnimationClip clip) => new AnimationClipPlayable { handle = Playable.Create(graph, 0) };
        public static implicit operator Playable(AnimationClipPlayable playable) => playable.handle;
    }

    public struct AnimatorControllerPlayable : IPlayable
    {
        Playable handle;
        public Playable GetHandle() => handle;
        public static AnimatorControllerPlayable Create(PlayableGraph graph, RuntimeAnimatorController controller) => new AnimatorControllerPlayable { handle = Playable.Create(graph, 0) };
        public static implicit operator Playable(AnimatorControllerPlayable playable) => playable.handle;
    }

    public struct AnimationPlayableOutput
    {
        public Animator target { get; private set; }
        public Playable source { get; private set; }
        public static AnimationPlayableOutput Create(PlayableGraph graph, string name, Animator target) => new AnimationPlayableOutput { target = target };
        public void SetSourcePlayable<U>(U input) where U : struct, IPlayable => source = input.GetHandle();
    }
}
