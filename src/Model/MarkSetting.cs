/*
 * Plain data holder for a numbered mark with its kind and 2D position.
 */
using UnityEngine;

namespace Model
{
    public class MarkSetting
    {
        /// <summary>
        /// Values start at 1: NORMAL is 1, STAR is 2 and LAMP is 3.
        /// </summary>
        public enum Mark { NORMAL = 1, STAR, LAMP };

        public int number;
        public Mark mark;
        public Vector2 position;

        public MarkSetting(int number, Mark mark, Vector2 position)
        {
            this.number = number;
            this.mark = mark;
            this.position = position;
        }
    }
}
