// ZennoVik framework (own code): tween of the local y position.
using UnityEngine;

namespace ZennoVik.Tween
{
    /// <summary>
    /// Tweens transform.localPosition.y (in the parent's space).
    /// </summary>
    public class PositionY : FloatTween
    {
        protected override float current
        {
            get { return transform.localPosition.y; }
            set
            {
                Vector3 p = transform.localPosition;
                p.y = value;
                transform.localPosition = p;
            }
        }
    }
}
