/*
 * Counts finished downloads and passes each step to its ProgressMask, which widens the visible
 * bar. Perform creates the background and the mask. InitializeCount sets both counts and has to
 * run before Proceed.
 */
using System;
using System.Collections;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Top.Download
{
    public class Progress : ZennoVik.Component.Base , IBase
    {
        public int countTotal;
        public int countRemain;

        public bool hasFinished
        {
            get
            {
                // Also true once the count drops below zero, for example after more Proceed calls
                // than the total.
                return countRemain <= 0;
            }
            private set
            {
            }
        }
        public ProgressMask progressMask;

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                return true;
			};
			base.Prepare ();
		}

        public override IEnumerator Perform ()
		{
			yield return StartCoroutine (base.Perform ());
            Instantiate<ProgressBackground>();
            progressMask = Instantiate<ProgressMask>();
			yield break;
		}

        public void InitializeCount ( int count )
        {
            countTotal = count;
            countRemain = count;
        }

        public void Proceed()
        {
            --countRemain;
            // Passes the remainder after the decrement, so with a total of 4 the first call
            // reports 3 left.
            progressMask.Proceed( countRemain, countTotal);
        }

	}
}
