/*
 * Builds one selectable book on the map menu from its MenuBookSetting and handles touches on it.
 * Prepare names and places it. Perform adds the cover, the number and, for every book but number
 * 1, a lock overlay, and then makes the current book pulse. Update keeps the lock in step with the
 * premium flag. A tap stores the chosen map number, points Root at that map's settings and opens
 * the game curtain container after a short delay.
 */
using System;
using ZennoVik.Tween;
using UnityEngine;
using System.Collections;
using Controller.Game.Curtain;
using ZennoVik;
using ZennoVik.Component;

namespace Controller.Menu.Main
{
    public class Book : ZennoVik.Component.Rect, IBase
    {
        /// <summary>
        /// Read by the prepare delegate, by Perform and by every touch handler, so it has to be
        /// assigned right after Instantiate.
        /// </summary>
        public Model.MenuBookSetting setting;

        public BookCover bookCover;
        public BookNumber bookNumber;
        public BookLock bookLock;

        /// <summary>
        /// Captured once base.Perform has finished. The 95%, 110% and 120% sizes are all multiples
        /// of this value, not of the current scale, so repeated presses never compound.
        /// </summary>
        Vector3 originalScale;
        /// <summary>
        /// Last premium flag seen. It stays false for book 1, which has no lock.
        /// </summary>
        bool isPremium = false;

        public Book()
        {

        }

        public override void Prepare()
        {
            prepareDelegate += delegate {
                position = setting.position;
                // D2 pads the number to two digits, so book 3 is named book_03.
                name = string.Format("book_{0:D2}", setting.number);
                return true;
            };
            base.Prepare();
        }

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());

            originalScale = scale;

            bookCover = Instantiate<BookCover>();
            bookCover.setting = setting;

            bookNumber = Instantiate<BookNumber>();
            bookNumber.setting = setting;

            // Book 1 never gets a lock. The other books get one, and it is hidden at once for
            // premium accounts.
            if (setting.number != 1)
            {
                bookLock = Instantiate<BookLock>();
                isPremium = BugoSDK.BugoHelper.IsPremiumAccount;
                if (isPremium)
                {
                    bookLock.gameObject.SetActive(false);
                }
            }

            // 遅延
            yield return new WaitForSeconds(0.5f);

            // Only the current book pulses: its scale swings between the original size and 95% of
            // it, with z held at 1, for 1 second each way.
            if (setting.isCurrent)
            {
                var scaleTween = gameObject.AddComponentOnce<Scale>();
                scaleTween.to = new
                Vector3( originalScale.x * 0.95f, originalScale.y*0.95f , 1.0f );
                scaleTween.duration = 1.0f;
                scaleTween.easeType = EaseType.easeInOutSine;
                scaleTween.loopType = LoopType.pingPong;
                scaleTween.Run();
            }
        }
        /// <summary>
        /// Polls the premium flag every frame but toggles the lock only when the flag changes. Book
        /// 1 is skipped because it has no lock.
        /// </summary>
        void Update()
        {
            if (bookLock != null && setting.number != 1)
            {
                var flag = BugoSDK.BugoHelper.IsPremiumAccount;
                if (flag != isPremium)
                {
                    isPremium = flag;
                    bookLock.gameObject.SetActive(!isPremium);
                }
            }
        }
        /// <summary>
        /// On a finger down on an unlocked book, removes the pulse tween and any iTween so they
        /// cannot overwrite the 120% press size.
        /// </summary>
        public void DidFingerDown(FingerDownEvent ev)
        {
            if (!setting.isLocked)
            {
                gameObject.RemoveComponent<Scale>();
                gameObject.RemoveComponent<iTween>();
                scale = new Vector3(originalScale.x * 1.2f, originalScale.y * 1.2f, 1.0f);
            }
        }
        public void DidSingleTap(TapGesture gesture)
        {
            // The premium check comes first. On a free account, a locked book other than 1
            // therefore starts sign-in instead of playing the refusal sound.
            if (setting.number != 1 && !isPremium)
            {
                BugoSDK.BugoHelper.Auth();
                return;
            }
            else if (setting.isLocked)
            {
                ResourceLoader.instance.PlaySE("menu_select_ng");
                return;
            }

            FlurryManager.logEvent("Action:Menu:Book:{0}".Sprintf(setting.number));
            scale = new Vector3(originalScale.x * 1.1f, originalScale.y * 1.1f, 1.0f);
            ResourceLoader.instance.PlaySE("menu_select_ok");

            // The chosen map number is stored and flushed before Root's settings are switched.
            PreviewLabs.PlayerPrefs.SetInt("currentMapNumber", setting.number);
            PreviewLabs.PlayerPrefs.Flush();

            // Points Root at this map's map, mark and monument settings, all looked up by book
            // number, before the game container is opened.
            this.Root().mapSetting = this.Root().mapSettingDictionary[setting.number];
            this.Root().markSettingDictionary = this.Root().gameSetting.markSettingDictionaryDictionary[setting.number];
            this.Root().monumentSettingDictionary = this.Root().gameSetting.monumentSettingDictionaryDictionary[setting.number];

            // Started by name, so it can be stopped with StopCoroutine("OpenGameContainer").
            StartCoroutine("OpenGameContainer");
        }
        IEnumerator OpenGameContainer()
        {
            yield return new WaitForSeconds(0.5f);
            this.Root().ShowWaitTexture();
            this.Root().ToggleContainer<Controller.Game.Curtain.Container, Container>(true, false);
        }
        /// <summary>
        /// When the finger slides off an unlocked book, restores the original scale and undoes the
        /// press enlargement.
        /// </summary>
        public void DidFingerHover(FingerHoverEvent ev)
        {
            if (!setting.isLocked)
            {
                if (ev.Phase == FingerHoverPhase.Exit)
                {
                    scale = originalScale;
                }
            }
        }
    }
}
