/*
 * Data for one menu book: its number, its position and two flags. Each new book starts locked and
 * not current.
 */
using UnityEngine;

namespace Model
{
    public class MenuBookSetting
    {
        public int number;
        public bool isLocked = true;
        public Vector2 position;
        public bool isCurrent;

        public MenuBookSetting(int number, Vector2 position)
        {
            this.number = number;
            this.position = position;
        }
    }
}
