// ZennoVik framework (own code): iTween's easing curves.
using System;

namespace ZennoVik.Tween
{
    /// <summary>
    /// iTween's ease types.
    /// </summary>
    public enum EaseType
    {
        /// <summary>
        /// Unity stores an enum field such as TweenBase.easeType by its number, so inserting or
        /// reordering members changes the ease of components already saved.
        /// </summary>
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine,
        easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        /// <summary>
        /// linear has no case of its own in Evaluate and takes the default branch, which returns t
        /// unchanged.
        /// </summary>
        linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic,
        punch,
    }

    /// <summary>
    /// The ease functions (Penner's equations as iTween uses them) on a 0..1 progress.
    /// </summary>
    public static class Ease
    {
        /// <summary>
        /// The float constant keeps every curve in float math with no double casts.
        /// </summary>
        const float PI = MathF.PI;

        /// <summary>
        /// Maps progress t (0..1) to eased progress: 0 at t=0 and 1 at t=1, except punch, which
        /// returns to 0; back, elastic and spring overshoot.
        /// </summary>
        public static float Evaluate(EaseType type, float t)
        {
            // Progress outside 0..1 is clamped, so t = 1.2 evaluates as t = 1 and the curve cannot
            // run past its end.
            t = Math.Clamp(t, 0f, 1f);
            switch (type)
            {
                case EaseType.easeInQuad: return t * t;
                // This equals t(2 − t); at t = 0.5 it gives 0.75.
                case EaseType.easeOutQuad: return -t * (t - 2f);
                case EaseType.easeInOutQuad: return InOut(t, u => u * u);
                case EaseType.easeInCubic: return t * t * t;
                case EaseType.easeOutCubic: return Out(t, u => u * u * u);
                case EaseType.easeInOutCubic: return InOut(t, u => u * u * u);
                case EaseType.easeInQuart: return t * t * t * t;
                case EaseType.easeOutQuart: return Out(t, u => u * u * u * u);
                case EaseType.easeInOutQuart: return InOut(t, u => u * u * u * u);
                case EaseType.easeInQuint: return t * t * t * t * t;
                case EaseType.easeOutQuint: return Out(t, u => u * u * u * u * u);
                case EaseType.easeInOutQuint: return InOut(t, u => u * u * u * u * u);
                case EaseType.easeInSine: return 1f - MathF.Cos(t * PI / 2f);
                case EaseType.easeOutSine: return MathF.Sin(t * PI / 2f);
                case EaseType.easeInOutSine: return -0.5f * (MathF.Cos(PI * t) - 1f);
                case EaseType.easeInExpo: return ExpoIn(t);
                case EaseType.easeOutExpo: return Out(t, ExpoIn);
                case EaseType.easeInOutExpo: return InOut(t, ExpoIn);
                case EaseType.easeInCirc: return CircIn(t);
                case EaseType.easeOutCirc: return Out(t, CircIn);
                case EaseType.easeInOutCirc: return InOut(t, CircIn);
                case EaseType.spring: return Spring(t);
                // The bounce curves are mirrored directly, the same way Out and InOut mirror the
                // other ease-in curves.
                case EaseType.easeInBounce: return 1f - BounceOut(1f - t);
                case EaseType.easeOutBounce: return BounceOut(t);
                case EaseType.easeInOutBounce: return InOut(t, u => 1f - BounceOut(1f - u));
                case EaseType.easeInBack: return BackIn(t, 1.70158f);
                case EaseType.easeOutBack: return Out(t, u => BackIn(u, 1.70158f));
                // The in-out back curve uses a larger overshoot factor than the in and out forms.
                case EaseType.easeInOutBack: return InOut(t, u => BackIn(u, 1.70158f * 1.525f));
                case EaseType.easeInElastic: return ElasticIn(t, 0.3f);
                case EaseType.easeOutElastic: return Out(t, u => ElasticIn(u, 0.3f));
                // The in-out elastic curve uses a longer period (0.45) than the in and out forms
                // (0.3), so its oscillation is slower.
                case EaseType.easeInOutElastic: return InOut(t, u => ElasticIn(u, 0.45f));
                case EaseType.punch: return Punch(t);
                default: return t;
            }
        }

        // The ease-out and ease-in-out forms mirror an ease-in curve.
        static float Out(float t, Func<float, float> easeIn) { return 1f - easeIn(1f - t); }
        static float InOut(float t, Func<float, float> easeIn)
        {
            // For quad at t = 0.25 this gives easeIn(0.5)/2 = 0.125, and at t = 0.75 it gives
            // 0.875. Both halves give 0.5 at t = 0.5 because easeIn(1) = 1.
            return t < 0.5f ? easeIn(t * 2f) / 2f : 1f - easeIn((1f - t) * 2f) / 2f;
        }

        /// <summary>
        /// 2^(10(t−1)) is about 0.001 at t = 0, so zero is returned directly to start exactly at 0.
        /// </summary>
        static float ExpoIn(float t) { return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f)); }
        static float CircIn(float t) { return 1f - MathF.Sqrt(1f - t * t); }
        /// <summary>
        /// With s = 1.70158 and t = 0.5 this gives about −0.088, a dip below 0 before rising to 1
        /// at t = 1.
        /// </summary>
        static float BackIn(float t, float s) { return t * t * ((s + 1f) * t - s); }

        static float ElasticIn(float t, float period)
        {
            // The ends are returned as they are, because the formula alone leaves a tiny nonzero
            // value at t = 0.
            if (t <= 0f || t >= 1f) { return t; }
            float s = period / 4f;
            // After the shift t runs from −1 to 0, so the 2^(10t) envelope grows to 1 at the end.
            t -= 1f;
            return -(MathF.Pow(2f, 10f * t) * MathF.Sin((t - s) * (2f * PI) / period));
        }

        static float BounceOut(float t)
        {
            if (t < 1f / 2.75f) { return 7.5625f * t * t; }
            // Each arc adds a higher floor. At t = 1 the last arc gives 7.5625·(0.125/2.75)² +
            // 0.984375 = 1.
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }

        static float Spring(float t)
        {
            // At t = 0 the sine is 0 and at t = 1 the (1−t) power is 0, so v is 0 and 1 at the
            // ends.
            float v = (MathF.Sin(t * PI * (0.2f + 2.5f * t * t * t)) * MathF.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            return t >= 1f ? 1f : v;
        }

        // A decaying shake that starts and ends at 0 (iTween's punch with amplitude 1).
        static float Punch(float t)
        {
            // The formula at t = 1 would leave about 0.0008, so both ends are pinned to 0.
            if (t <= 0f || t >= 1f) { return 0f; }
            const float period = 0.3f;
            // The first peak is near t = 0.075, where sin = 1 and the envelope is about 0.59.
            return MathF.Pow(2f, -10f * t) * MathF.Sin(t * (2f * PI) / period);
        }
    }
}
