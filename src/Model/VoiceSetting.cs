/*
 * Data for one voice clip of a map, with a time in seconds.
 */
using UnityEngine;

namespace Model
{
    public class VoiceSetting
    {
        public int mapNumber;
        public int index;
        public float second;

        public VoiceSetting(int mapNumber, int index, float second)
        {
            this.mapNumber = mapNumber;
            this.index = index;
            this.second = second;
        }

        /// <summary>
        /// Map 12 with index 5 gives Game/Voice/12_05. Numbers above 99 keep all their digits.
        /// </summary>
        public string CreateFileName()
        {
            return string.Format("Game/Voice/{0:D2}_{1:D2}", mapNumber, index);
        }
    }
}
