// ZennoVik framework (own code): a continuous "breathing" scale pulse for buttons.
using UnityEngine;
using ZennoVik.Tween;

namespace ZennoVik.Behaviour
{
    /// <summary>
    /// Pulses the x and y scale of a component between 100% and 105% of the scale it had when
    /// the pump was added, once a second, until PumpStop.
    /// </summary>
    public class Pump : MonoBehaviour
    {
        const float Period = 1f;
        const float Amount = 0.05f;

        ZennoVik.Component.Base target;
        Vector3 baseScale;
        bool pumping;
        float time;

        /// <summary>
        /// Adds (or restarts) the pump of b, pulsing around b's current scale.
        /// </summary>
        public static Pump AddComponentTo(ZennoVik.Component.Base b)
        {
            Pump pump = b.GetComponent<Pump>();
            if (pump == null)
            {
                pump = b.gameObject.AddComponent<Pump>();
            }
            else
            {
                pump.PumpStop();
            }
            pump.target = b;
            pump.baseScale = b.scale;
            pump.PumpStart();
            return pump;
        }

        /// <summary>
        /// Starts pulsing again from the base scale.
        /// </summary>
        public void PumpStart()
        {
            time = 0f;
            pumping = true;
        }

        /// <summary>
        /// Stops pulsing and puts the base scale back.
        /// </summary>
        public void PumpStop()
        {
            pumping = false;
            if (target != null) { target.scale = baseScale; }
        }

        void Update()
        {
            if (!pumping || target == null) { return; }
            time = (time + Time.deltaTime) % Period;
            float half = time / Period * 2f;
            float k = 1f + Amount * Ease.Evaluate(EaseType.easeInOutSine, half <= 1f ? half : 2f - half);
            target.scale = new Vector3(baseScale.x * k, baseScale.y * k, baseScale.z);
        }
    }
}
