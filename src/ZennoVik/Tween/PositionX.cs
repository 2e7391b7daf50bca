// ZennoVik framework (own code): tween of the local x position.
using UnityEngine;

namespace ZennoVik.Tween
{
    /// <summary>
    /// Tweens transform.localPosition.x (in the parent's space).
    /// </summary>
    public class PositionX : FloatTween
    {
        protected override float current
        {
            get { return transform.localPosition.x; }
            set
            {
                Vector3 p = transform.localPosition;
                p.x = value;
                transform.localPosition = p;
            }
        }
    }
}
