// ZennoVik framework (own code): the tween component core shared by Alpha, PositionX/Y/Z, Scale and Rotation.
using UnityEngine;

namespace ZennoVik.Tween
{
    /// <summary>
    /// A tween component: Run() eases its target from `from` to `to` over `duration` seconds
    /// after `delay` seconds, driven by the iTween component of the same GameObject. When `from`
    /// was not assigned since the last Run, the tween starts from the target's value at the end
    /// of the delay. A new Run replaces the running one; loops repeat until the tween or its
    /// iTween is removed.
    /// </summary>
    public abstract class TweenBase : MonoBehaviour
    {
        public float duration = 1f;
        public float delay;
        public EaseType easeType = EaseType.linear;
        public LoopType loopType = LoopType.none;
        public OnUpdateCallback onUpdateCallback;
        public OnCompleteCallback onCompleteCallback;
        /// <summary>
        /// Sent with SendMessage to the GameObject when a tween without a loop ends.
        /// </summary>
        public string onCompleteCallbackName;

        iTween driver;
        LoopType runLoop;
        float wait;
        float elapsed;
        bool begun;
        bool reverse;
        bool written;
        int runFrame;

        public void Run()
        {
            Run(false);
        }

        /// <summary>
        /// Run(true) repeats a tween whose loopType is none, in the way RepeatType() names.
        /// </summary>
        public void Run(bool repeat)
        {
            runLoop = loopType != LoopType.none ? loopType : (repeat ? RepeatType() : LoopType.none);
            wait = delay;
            elapsed = 0f;
            begun = false;
            reverse = false;
            written = false;
            runFrame = Time.frameCount;
            TakeFrom();
            if (driver == null || driver.dying)
            {
                driver = iTween.For(gameObject);
            }
            driver.Add(this);
            if (wait <= 0f)
            {
                Begin();
            }
        }

        protected virtual LoopType RepeatType()
        {
            return LoopType.loop;
        }

        /// <summary>
        /// Called at Run: notes whether `from` was assigned since the last Run.
        /// </summary>
        protected abstract void TakeFrom();

        /// <summary>
        /// Called when the delay is over: fixes the start value.
        /// </summary>
        protected abstract void CaptureStart();

        /// <summary>
        /// Writes the value at eased progress e (0 = start, 1 = `to`).
        /// </summary>
        protected abstract void Write(float e);

        /// <summary>
        /// Whether the target was changed by someone else since the last Write (remembering
        /// its value from now on).
        /// </summary>
        protected abstract bool ChangedElsewhere();

        void Begin()
        {
            begun = true;
            CaptureStart();
            Apply(0f, true);
        }

        /// <summary>
        /// One frame of the driver. The frame of Run only shows the start value.
        /// </summary>
        internal void Step(float dt)
        {
            if (runFrame == Time.frameCount) { return; }
            if (!begun)
            {
                wait -= dt;
                if (wait > 0f) { return; }
                dt = -wait;
                Begin();
            }
            elapsed += dt;
            float t = 1f;
            if (duration > 0f)
            {
                while (runLoop != LoopType.none && elapsed >= duration)
                {
                    elapsed -= duration;
                    if (runLoop == LoopType.pingPong) { reverse = !reverse; }
                }
                t = Mathf.Clamp01(elapsed / duration);
            }
            bool done = runLoop == LoopType.none && t >= 1f;
            Apply(reverse ? 1f - t : t, done);
            if (onUpdateCallback != null) { onUpdateCallback(); }
            if (done) { Finish(); }
        }

        void Apply(float t, bool force)
        {
            // A value another script wrote this frame (e.g. a press size set right after
            // removing this tween) is kept for the frame instead of being overwritten.
            if (written && !force && ChangedElsewhere()) { return; }
            Write(Ease.Evaluate(easeType, t));
            written = true;
        }

        void Finish()
        {
            Stop();
            if (onCompleteCallback != null) { onCompleteCallback(); }
            if (!string.IsNullOrEmpty(onCompleteCallbackName)) { gameObject.SendMessage(onCompleteCallbackName); }
        }

        void Stop()
        {
            iTween current = driver;
            driver = null;
            if (current != null) { current.Remove(this); }
        }

        internal void Detach(iTween owner)
        {
            if (driver == owner) { driver = null; }
        }

        protected virtual void OnDestroy()
        {
            Stop();
        }
    }

    /// <summary>
    /// A tween of one value: from (or the target's value when from was not set since the last
    /// Run) to to.
    /// </summary>
    public abstract class ValueTween<T> : TweenBase
    {
        T fromValue;
        bool fromSet;
        bool useFrom;
        T start;
        T last;

        public T from
        {
            get { return fromValue; }
            set { fromValue = value; fromSet = true; }
        }
        public T to;

        /// <summary>
        /// The tweened value of the target.
        /// </summary>
        protected abstract T current { get; set; }

        /// <summary>
        /// The value at eased progress e; unclamped, so overshooting eases go past to.
        /// </summary>
        protected abstract T Lerp(T a, T b, float e);

        protected override void TakeFrom()
        {
            useFrom = fromSet;
            fromSet = false;
        }

        protected override void CaptureStart()
        {
            start = useFrom ? fromValue : current;
        }

        protected override void Write(float e)
        {
            current = Lerp(start, to, e);
            last = current;
        }

        protected override bool ChangedElsewhere()
        {
            T value = current;
            bool changed = !System.Collections.Generic.EqualityComparer<T>.Default.Equals(value, last);
            last = value;
            return changed;
        }
    }

    /// <summary>
    /// A tween of one float (Alpha, PositionX/Y/Z).
    /// </summary>
    public abstract class FloatTween : ValueTween<float>
    {
        protected override float Lerp(float a, float b, float e)
        {
            return a + (b - a) * e;
        }
    }

    /// <summary>
    /// A tween of a Vector3 (Scale, Rotation).
    /// </summary>
    public abstract class Vector3Tween : ValueTween<Vector3>
    {
        protected override Vector3 Lerp(Vector3 a, Vector3 b, float e)
        {
            return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
        }
    }
}
