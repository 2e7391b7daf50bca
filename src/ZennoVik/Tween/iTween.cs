// ZennoVik framework (own code): the per-GameObject tween driver, named after iTween.
using System.Collections.Generic;
using UnityEngine;

namespace ZennoVik.Tween
{
    /// <summary>
    /// The driver shared by the tween components of one GameObject: each Update it advances
    /// them, in the order they were run, by Time.deltaTime. Destroying it
    /// (RemoveComponent&lt;iTween&gt;()) stops every tween it drives. Like iTween it removes itself
    /// once no tween is left, so a tween run after that gets a fresh driver.
    /// </summary>
    public class iTween : MonoBehaviour
    {
        readonly List<TweenBase> tweens = new List<TweenBase>();

        // Set once Destroy has been asked for; such a driver takes no new tweens.
        internal bool dying;

        /// <summary>
        /// The live driver of the GameObject, added when there is none.
        /// </summary>
        internal static iTween For(GameObject target)
        {
            foreach (iTween driver in target.GetComponents<iTween>())
            {
                if (driver != null && !driver.dying) { return driver; }
            }
            return target.AddComponent<iTween>();
        }

        internal void Add(TweenBase tween)
        {
            if (!tweens.Contains(tween)) { tweens.Add(tween); }
        }

        internal void Remove(TweenBase tween)
        {
            tweens.Remove(tween);
            if (tweens.Count == 0 && !dying)
            {
                dying = true;
                Destroy(this);
            }
        }

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (TweenBase tween in tweens.ToArray())
            {
                // A tween removed or moved to another driver during this pass is skipped.
                if (tween != null && tween.enabled && tweens.Contains(tween)) { tween.Step(dt); }
            }
        }

        void OnDestroy()
        {
            dying = true;
            foreach (TweenBase tween in tweens.ToArray()) { tween.Detach(this); }
            tweens.Clear();
        }
    }
}
