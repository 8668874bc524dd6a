// Stand-in for DOTween's value tweener (DG.Tweening.Core.TweenerCore, DOGetter, DOSetter).
using DG.Tweening.Plugins;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue, changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal readonly TweenPlugin<T1, T2, TPlugOptions> plugin;

        internal TweenerCore(TweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            this.plugin = plugin;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override void Startup()
        {
            startValue = plugin.ConvertToStartValue(this, getter());
            if (isRelative) endValue = plugin.Add(startValue, endValue);
            changeValue = plugin.Change(this);
            // A speed-based tween was given units per second in place of a duration.
            if (isSpeedBased) duration = duration > 0 ? plugin.Distance(changeValue) / duration : 0;
        }

        internal override void Apply(float pos, int loop, bool forward)
        {
            int increments = loopType == LoopType.Incremental ? loop : 0;
            setter(plugin.Evaluate(this, increments + EasedProgress(pos, loop)));
        }

        // Retargets the tween; snapStartValue starts it again from the current value.
        public Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false)
        {
            if (!startupDone) { startupDone = true; Startup(); }
            // A value of another type throws InvalidCastException here; DOTween logs an error and
            // leaves the tween unchanged.
            endValue = (T2)newEndValue;
            if (newDuration > 0) duration = newDuration;
            if (snapStartValue)
            {
                startValue = plugin.ConvertToStartValue(this, getter());
                fullPosition = 0;
                completedLoops = 0;
            }
            changeValue = plugin.Change(this);
            return this;
        }
    }
}
