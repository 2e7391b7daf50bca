// ZennoVik framework (own code): named step sequences run as coroutines on their owner.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZennoVik.Utility.Sequence
{
    /// <summary>
    /// The named sequences of one owner (Base.sequence). A name exists from Init until its
    /// sequence finishes or is stopped; sequences end with their owner.
    /// </summary>
    public class Sequencer
    {
        readonly MonoBehaviour owner;
        readonly Dictionary<string, Sequence> sequences = new Dictionary<string, Sequence>();

        public Sequencer(MonoBehaviour owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// A new empty sequence; one already under that name is stopped.
        /// </summary>
        public Sequence Init(string name)
        {
            return Create(name, false);
        }

        /// <summary>
        /// The sequence of that name while it has not been run yet, else a new one (replacing
        /// a running one). With loop the steps repeat until stopped.
        /// </summary>
        public Sequence InitOrLoad(string name, bool loop = false)
        {
            Sequence sequence;
            if (sequences.TryGetValue(name, out sequence) && !sequence.started)
            {
                return sequence;
            }
            return Create(name, loop);
        }

        public bool Exists(string name)
        {
            return sequences.ContainsKey(name);
        }

        public void Stop(string name)
        {
            Sequence sequence;
            if (sequences.TryGetValue(name, out sequence))
            {
                sequence.stopped = true;
                sequences.Remove(name);
            }
        }

        Sequence Create(string name, bool loop)
        {
            Stop(name);
            Sequence sequence = new Sequence(this, name, loop);
            sequences[name] = sequence;
            return sequence;
        }

        internal void Start(IEnumerator routine)
        {
            owner.StartCoroutine(routine);
        }

        internal void Finished(Sequence sequence)
        {
            Sequence current;
            if (sequences.TryGetValue(sequence.name, out current) && current == sequence)
            {
                sequences.Remove(sequence.name);
            }
        }
    }

    /// <summary>
    /// A list of steps run in order by Run(): actions run at once, waits hold the next step.
    /// Every builder method returns the sequence, so calls chain.
    /// </summary>
    public class Sequence
    {
        readonly Sequencer sequencer;
        readonly List<Func<IEnumerator>> steps = new List<Func<IEnumerator>>();
        internal readonly string name;
        internal bool loop;
        internal bool started;
        internal bool stopped;

        internal Sequence(Sequencer sequencer, string name, bool loop)
        {
            this.sequencer = sequencer;
            this.name = name;
            this.loop = loop;
        }

        public Sequence Add(Action action)
        {
            steps.Add(() => Call(action));
            return this;
        }

        public Sequence Wait(float seconds)
        {
            steps.Add(() => Pause(seconds));
            return this;
        }

        /// <summary>
        /// Runs the step, then waits the seconds it returns.
        /// </summary>
        public Sequence AddWithWait(Func<float> action)
        {
            steps.Add(() => CallAndWait(action));
            return this;
        }

        /// <summary>
        /// Holds the sequence until condition returns true (checked at once, then each frame).
        /// </summary>
        public Sequence WaitForResult(Func<bool> condition)
        {
            steps.Add(() => Until(condition));
            return this;
        }

        /// <summary>
        /// Holds the sequence until target is instantiated (prepared and performing); the
        /// sequence ends if target is destroyed first.
        /// </summary>
        public Sequence WaitForInstantiate(ZennoVik.Component.Base target)
        {
            steps.Add(() => UntilInstantiated(target));
            return this;
        }

        /// <summary>
        /// Starts the steps as a coroutine of the owner; the steps up to the first wait run
        /// before Run returns. A sequence runs once.
        /// </summary>
        public Sequence Run()
        {
            if (!started && !stopped)
            {
                started = true;
                sequencer.Start(Play());
            }
            return this;
        }

        IEnumerator Play()
        {
            do
            {
                bool waited = false;
                for (int i = 0; i < steps.Count && !stopped; i++)
                {
                    IEnumerator step = steps[i]();
                    while (!stopped && step.MoveNext())
                    {
                        waited = true;
                        yield return step.Current;
                    }
                }
                // A loop without waits still moves on only once a frame.
                if (loop && !waited && !stopped) { yield return null; }
            }
            while (loop && !stopped);
            sequencer.Finished(this);
        }

        static IEnumerator Call(Action action)
        {
            action();
            yield break;
        }

        static IEnumerator Pause(float seconds)
        {
            yield return new WaitForSeconds(seconds);
        }

        static IEnumerator CallAndWait(Func<float> action)
        {
            yield return new WaitForSeconds(action());
        }

        static IEnumerator Until(Func<bool> condition)
        {
            while (!condition()) { yield return null; }
        }

        IEnumerator UntilInstantiated(ZennoVik.Component.Base target)
        {
            while (target == null || !target.instantiated)
            {
                if (target == null)
                {
                    stopped = true;
                    yield break;
                }
                yield return null;
            }
        }
    }
}
