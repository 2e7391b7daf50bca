// ZennoVik framework (own code): tween of the local z position.
using UnityEngine;

namespace ZennoVik.Tween
{
    /// <summary>
    /// Tweens transform.localPosition.z (in the parent's space).
    /// </summary>
    public class PositionZ : FloatTween
    {
        protected override float current
        {
            get { return transform.localPosition.z; }
            set
            {
                Vector3 p = transform.localPosition;
                p.z = value;
                transform.localPosition = p;
            }
        }
    }
}
