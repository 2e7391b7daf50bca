/*
 * Stamp group at z -95 that creates the paper, two message sprites and the seal. It keeps the seal
 * so the seal's own movement methods can be called later; Perform adds nothing to the base.
 */
using UnityEngine;

using System.Collections;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using Model;

namespace Controller.Game.Stage
{
    public class Stamp : ZennoVik.Component.Base, IBase
    {
        /// <summary>
        /// Set in Prepare; it holds the seal that Perform and MoveMonumentPosition act on.
        /// </summary>
        public StampSeal stampSeal;

        public override void Prepare()
        {
            prepareDelegate += () => {
                position = new Vector3(0.0f, 0.0f, -95.0f);
                scale = Vector3.one;

                Instantiate<StampPaper>();
                Instantiate<StampMessage01>();
                Instantiate<StampMessage02>();
                stampSeal = Instantiate<StampSeal>();

                return true;
            };
            
            base.Prepare();
        }

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            yield break;
        }
    }
}
