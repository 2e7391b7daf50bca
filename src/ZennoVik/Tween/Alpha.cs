// ZennoVik framework (own code): tween of a component's alpha.
namespace ZennoVik.Tween
{
    /// <summary>
    /// Tweens the alpha of the ZennoVik.Component.Base on the same GameObject.
    /// </summary>
    public class Alpha : FloatTween
    {
        public enum Style
        {
            none,
            pingPong,
        }

        /// <summary>
        /// With pingPong, Run(true) fades back and forth instead of restarting each pass.
        /// </summary>
        public Style style = Style.none;

        ZennoVik.Component.Base target;

        protected override LoopType RepeatType()
        {
            return style == Style.pingPong ? LoopType.pingPong : LoopType.loop;
        }

        protected override float current
        {
            get { return Target() != null ? target.alpha : 0f; }
            set { if (Target() != null) { target.alpha = value; } }
        }

        ZennoVik.Component.Base Target()
        {
            if (target == null) { target = GetComponent<ZennoVik.Component.Base>(); }
            return target;
        }
    }
}
