/*
 * Data for one picture of a map: its index, a time in seconds and its voice settings. It also
 * builds its own resource path.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Model
{
    public class PictureSetting
    {
        public int mapNumber;
        public int index;
        public float second;
        public List<VoiceSetting> voiceSettingList = new List<VoiceSetting>();

        public PictureSetting(int mapNumber, int index, float second, List<VoiceSetting> voiceSettingList)
        {
            this.mapNumber = mapNumber;
            this.index = index;
            this.second = second;
            this.voiceSettingList = voiceSettingList;
        }

        /// <summary>
        /// Both numbers are zero-padded to two digits, so map 3 with index 7 gives
        /// Game/Picture/03_07.
        /// </summary>
        public string CreateFileName()
        {
            return string.Format("Game/Picture/{0:D2}_{1:D2}", mapNumber, index);
        }
    }
}
