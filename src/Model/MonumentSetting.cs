/*
 * Data holder for a numbered monument with an image string and a 2D position, all set by the
 * constructor.
 */
using UnityEngine;

namespace Model
{
    public class MonumentSetting
    {
        public int number;
        public string image;
        public Vector2 position;

        public MonumentSetting(int number, string image, Vector2 position)
        {
            this.number = number;
            this.image = image;
            this.position = position;
        }
    }
}
