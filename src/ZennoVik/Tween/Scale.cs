// ZennoVik framework (own code): tween of the local scale.
using UnityEngine;

namespace ZennoVik.Tween
{
    /// <summary>
    /// Tweens transform.localScale.
    /// </summary>
    public class Scale : Vector3Tween
    {
        protected override Vector3 current
        {
            get { return transform.localScale; }
            set { transform.localScale = value; }
        }
    }
}
