/*
 * The parent-screen container. When performed, it draws a background and the first page. It swaps
 * to the second page when LoadPage02 is called, and it closes on Escape. page01 and page02 hold
 * the pages it built, so LoadPage02 can hide the first one.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Top.ForParent
{
    public class Container : ZennoVik.Component.Container, IBase
    {
        public Page01 page01;
        public Page02 page02;

        public Container()
        {
        }

        override public void Prepare()
        {
            this.prepareDelegate += () =>
            {
                // The Escape handler is registered for this container inside the prepare delegate,
                // so it exists only once preparation runs. When called, it hides this container
                // type through Root.
                this.Root().keyEventManager.RegisterKeyUpEvent(this, KeyCode.Escape, () =>
                {
                    this.Root().HideContainer<Container>();
                    return true;
                });

                return true;
            };

            base.Prepare();
        }

        override public IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            Instantiate<Background>();
            LoadPage01();
        }

        public void LoadPage01()
        {
            page01 = Instantiate<Page01>(ZennoVik.Component.Anchor.Side.MiddleCenter);
        }

        public void LoadPage02()
        {
            // Needs page01 from LoadPage01. Hide is started by name as a coroutine on that page,
            // so its fade-out runs while Page02 is created and anchored in the middle.
            page01.StartCoroutine("Hide");
            page02 = Instantiate<Page02>(ZennoVik.Component.Anchor.Side.MiddleCenter);
        }
    }
}
