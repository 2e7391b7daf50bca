// ZennoVik framework (own code): tween of the local euler angles.
using UnityEngine;

namespace ZennoVik.Tween
{
    /// <summary>
    /// Tweens transform.localEulerAngles (degrees, unwrapped: 0 to 360 turns once).
    /// </summary>
    public class Rotation : Vector3Tween
    {
        protected override Vector3 current
        {
            get { return transform.localEulerAngles; }
            set { transform.localEulerAngles = value; }
        }
    }
}
