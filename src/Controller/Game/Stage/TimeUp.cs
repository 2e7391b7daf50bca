/*
 * Runs the time-up sequence at z -150. After the base Perform, it waits 1 second, then shows a
 * black-out at sortingOrder 5 together with the time-up text. After another 1.5 seconds it adds
 * the king and two sweat sprites. After a further 1.5 seconds it creates the retry and retire
 * buttons, so they appear about 4 seconds after the base Perform ends.
 */
using System.Collections;
using Model;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using UnityEngine;

namespace Controller.Game.Stage
{
    public class TimeUp : ZennoVik.Component.Rect, IBase
    {
        /// <summary>
        /// Both button fields stay null until the end of Perform, so code that reads them earlier
        /// must expect null.
        /// </summary>
        public TimeUpButtonRetire timeUpButtonRetire = null;
        public TimeUpButtonRetry timeUpButtonRetry = null;

        public override void Prepare()
        {
            prepareDelegate += () =>  {
                position = new Vector3(0.0f, 0.0f, -150.0f);
                scale = Vector3.one;

                return true;
            };
            
            base.Prepare();
        }

        public override System.Collections.IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            yield return new WaitForSeconds(1.0f);

            BlackOut blackOut = Instantiate<BlackOut>();
            // sortingOrder 5 is set on the black-out as soon as it is created, before the text and
            // king are instantiated.
            blackOut.sortingOrder = 5;
            blackOut.position = new Vector3(0.0f, 0.0f, 0.0f);

            Instantiate<TimeUpText>();

            yield return new WaitForSeconds(1.5f);

            Instantiate<TimeUpKing>();
            Instantiate<TimeUpSweat01>();
            Instantiate<TimeUpSweat02>();

            yield return new WaitForSeconds(1.5f);
            timeUpButtonRetry = Instantiate<TimeUpButtonRetry>();
            timeUpButtonRetire = Instantiate<TimeUpButtonRetire>();
        }
    }
}
