/*
 * Sets up the map menu screen. It opens and hides the game curtain if there is one, starts the
 * menu music, and builds one Book per menu entry, working out each book's current and locked flags
 * from the number of cleared stages. It then adds a king and a balloon that share one random
 * pattern, the home button, and the review and app link helpers. The wait texture is hidden last.
 * Escape, like the home button, returns to the main screen.
 */
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.UI.CommonLinks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Controller.Menu.Main
{
    public class Container : ZennoVik.Component.Container, IBase
    {
        public Model.MenuSetting menuSetting;
        public Model.MapStageRelationSetting mapStageRelationSetting;
        public Container()
        {
        }

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                prepareAtlasList = new List<string> { "KingAnimation", "Menu" };
                this.Root().keyEventManager.RegisterKeyUpEvent(this, KeyCode.Escape, delegate
                {
                    this.Root().ShowMainFromMenu();
                    return true;
                });
                return true;
            };
            base.Prepare();
        }
        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());

            if (this.Root().containerGameCurtain != null)
            {
                this.Root().containerGameCurtain.Open();
                this.Root().HideCurtain();
            }

            Instantiate<Background>();

            ResourceLoader.instance.PlayBGM("menu");
            mapStageRelationSetting = new Model.MapStageRelationSetting();
            menuSetting = new Model.MenuSetting();
            foreach (var kvp in menuSetting.menuBookSettingDictionary)
            {
                var setting = kvp.Value;
                // Example: with 10 stages cleared, the book whose map contains stage 11 becomes
                // current and unlocked. Any book whose range ends at stage 10 or below is
                // unlocked. Other books keep the flags MenuSetting gave them.
                if (mapStageRelationSetting.mapStageRelation[kvp.Key].Contains(this.Root().clearedStageNumber + 1))
                {
                    setting.isCurrent = true;
                    setting.isLocked = false;
                }
                else if (mapStageRelationSetting.rangeDictionary[kvp.Key]["to"] <= this.Root().clearedStageNumber)
                {
                    setting.isLocked = false;
                }

                var book = Instantiate<Book>(Anchor.Side.MiddleCenter);
                book.setting = setting;
            }

            // Unity's integer Range excludes its upper bound, so the pattern is 1, 2 or 3, and the
            // same value goes to both the king and the balloon.
            var kingPattern = UnityEngine.Random.Range(1, 4);

            var king = Instantiate<King>(Anchor.Side.MiddleCenter);
            king.kingPattern = kingPattern;

            var balloon = Instantiate<Balloon>(Anchor.Side.MiddleCenter);
            balloon.kingPattern = kingPattern;

            Instantiate<ButtonHome>(Anchor.Side.TopLeft);

            ZennoVik.Utility.UI.Review();
            ZennoVik.Utility.UI.AppLink(this, 2, AppLink.Mode.Icon, Anchor.Side.BottomRight, new Vector2(-160, 160), new Vector2(224, 224), 10);

            FlurryManager.logEvent("View:Menu");
            
            // Runs only after every menu part has been instantiated.
            this.Root().HideWaitTexture();
        }
    }
}
