/*
 * Holds one stage's parameters: number, mino design, line count, dummy ratio, time limit and its
 * list of mino settings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Model
{
    public class StageSetting
    {
        /// <summary>
        /// NONE is 0 and LOW is 1, so MEDIUM is 2 and HIGH is 3. TimeLimit follows the same scheme.
        /// </summary>
        public enum DummyRatio { NONE = 0, LOW = 1, MEDIUM, HIGH };
        public enum TimeLimit { NONE = 0, LOW = 1, MEDIUM, HIGH };

        public int number;
        public MinoSetting.Design design;
        public int lineCount;
        public DummyRatio dummyRatio;
        public TimeLimit timeLimit;
        public List<MinoSetting> minoSettingList;

        public StageSetting(int number, MinoSetting.Design design, int lineCount, DummyRatio dummyRatio, TimeLimit timeLimit, List<MinoSetting> minoSettingList)
        {
            this.number = number;
            this.design = design;
            this.lineCount = lineCount;
            this.dummyRatio = dummyRatio;
            this.timeLimit = timeLimit;
            // The caller's list is stored by reference, so later changes to it show up here.
            this.minoSettingList = minoSettingList;
        }
    }
}
