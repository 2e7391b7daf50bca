/*
 * Describes one mino piece by its design, its shape character and its rotation.
 */
using UnityEngine;

namespace Model
{
    public class MinoSetting
    {
        /// <summary>
        /// Numbering starts at 1, and the doubled letters follow the seven single ones, so OO is 8
        /// and ZZ is 14.
        /// </summary>
        public enum Character { O = 1, I, T, L, J, S, Z, OO, II, TT, LL, JJ, SS, ZZ };
        public enum Design { CANDY = 1, BISCUIT, CHOCOLATE };
        /// <summary>
        /// Each orientation value equals its angle in degrees.
        /// </summary>
        public enum Orientation { DEG0 = 0, DEG90 = 90, DEG180 = 180, DEG270 = 270 };

        public Design design;
        public Character character;
        public Orientation orientation;

        public MinoSetting(Design design, Character character, Orientation orientation)
        {
            this.design = design;
            this.character = character;
            this.orientation = orientation;
        }
    }
}
