// ZennoVik framework (own code): frame-by-frame image animation of an atlas sprite.
using UnityEngine;

namespace ZennoVik.Behaviour
{
    /// <summary>
    /// Steps a Sprite's imageName through numbered frames, one every `interval` seconds: frame k
    /// (from 1) is the prefix, a "_" unless the prefix ends with one, and k as two digits
    /// ("king_" gives "king_01", "sleep" gives "sleep_01"). It loops, or stops on the last frame.
    /// </summary>
    public class SpriteAnimation : MonoBehaviour
    {
        public float interval = 0.2f;
        public bool loop = true;

        ZennoVik.Component.Sprite target;
        string prefix;
        int frames;
        int frame;
        float time;
        bool playing;

        /// <summary>
        /// Changing the prefix while running shows the current frame with the new prefix at once
        /// and keeps the frame timing.
        /// </summary>
        public string imageNamePrefix
        {
            get { return prefix; }
            set
            {
                prefix = value;
                if (frame > 0) { Show(); }
            }
        }

        /// <summary>
        /// Adds (or reconfigures) the animation of sprite and starts it at frame 1.
        /// </summary>
        public static SpriteAnimation AddComponentTo(ZennoVik.Component.Sprite sprite, string imageNamePrefix, int frames, bool loop = true)
        {
            SpriteAnimation animation = sprite.GetComponent<SpriteAnimation>();
            if (animation == null)
            {
                animation = sprite.gameObject.AddComponent<SpriteAnimation>();
            }
            animation.target = sprite;
            animation.prefix = imageNamePrefix;
            animation.frames = frames;
            animation.loop = loop;
            animation.StartAnimation();
            return animation;
        }

        /// <summary>
        /// Plays again from frame 1.
        /// </summary>
        public void StartAnimation()
        {
            frame = 1;
            time = 0f;
            playing = frames > 1;
            Show();
        }

        /// <summary>
        /// Holds the current frame.
        /// </summary>
        public void StopAnimation()
        {
            playing = false;
        }

        void Update()
        {
            if (!playing || interval <= 0f) { return; }
            time += Time.deltaTime;
            while (playing && time >= interval)
            {
                time -= interval;
                frame = frame < frames ? frame + 1 : 1;
                if (!loop && frame == frames) { playing = false; }
                Show();
            }
        }

        void Show()
        {
            if (target == null) { return; }
            string p = prefix ?? string.Empty;
            target.imageName = p + (p.EndsWith("_") ? string.Empty : "_") + frame.ToString("D2");
        }
    }
}
