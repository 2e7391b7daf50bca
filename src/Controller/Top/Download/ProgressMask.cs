/*
 * Soft-clipping panel that reveals the progress foreground in proportion to the downloads that
 * have finished.
 */
using System.Collections;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Top.Download
{
    public class ProgressMask : ZennoVik.Component.Panel , IBase
    {
		public ProgressForeground progressForeground;
        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                // The clip region starts with x at -1024, 1024 wide and 84 high.
                panel.baseClipRegion = new Vector4(-1024, 0, 1024, 84);
                panel.clipping = UIDrawCall.Clipping.SoftClip;
                return true;
            };
            base.Prepare();
        }

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            this.progressForeground = Instantiate<ProgressForeground>();
        }

        public void Proceed(int remain, int total)
        {
            // x moves by 1024 times the finished fraction. With total 4 and remain 1, x is -1024 +
            // 768 = -256, and it reaches 0 when none remain.
            panel.baseClipRegion = new Vector4(-1024 + 1024 * ( (float)(total-remain)/(float)total ), 0, 1024, 84);
        }
	}
}
