/*
 * The information screen. When performed, it logs a view, builds the items, background, message
 * and three buttons, and requests the announcement list. A result with announcements fills Items
 * and shows the arrow buttons. A missing or empty result, an API failure, or no connection instead
 * puts up a message and closes the screen five seconds later. The item and button fields let other
 * components reach them through Container().
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ZennoVik;
using ZennoVik.Utility;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Top.Information
{
	public class Container : ZennoVik.Component.Container, IBase
	{
        public Items items;
        public ButtonMoveLeft buttonMoveLeft;
        public ButtonMoveRight buttonMoveRight;
        public ButtonClose buttonClose;
		
		public Container()
		{
		}

		override public void Prepare()
		{
			
			this.prepareDelegate += () =>
			{	
				
				// Escape closes this container through Root, the same as ButtonClose does.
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
			FlurryManager.logEvent("View:Information");
            // Started by name as a coroutine. GetAnnouncement has no access modifier, so it is
            // private to this class.
            StartCoroutine("GetAnnouncement");
		}

        IEnumerator GetAnnouncement()
        {
            // 要素の描画
            this.items = Instantiate<Items>();

            Instantiate<Background>();
            Message message = Instantiate<Message>();
            this.buttonClose = Instantiate<ButtonClose>();
            this.buttonMoveLeft = Instantiate<ButtonMoveLeft>();
            this.buttonMoveRight = Instantiate<ButtonMoveRight>();

			// アナウンスの読み込み
			APIBase.OnSuccessLoadAnnouncement onSuccessLoadAnnouncement = (IDictionary json) => {
				// A null json, a missing found_count, a count of 0, or a missing announcement_list
				// all count as not found. found_count is unboxed as long, so it must arrive boxed
				// as a long; a boxed int would make this cast throw.
				if(json == null || json["found_count"] == null || (long)json["found_count"] == 0 || json["announcement_list"] == null)
				{
					message.SetNotfoundMessage();
					StartCoroutine(this.CloseContainer());
					return;
				}
				
				// アナウンスのセット
				var announcement = (IList)json["announcement_list"];
                
                // totalCount comes from the length of the list, not from found_count. For example,
                // a found_count of 10 with 7 entries gives 7.
                this.items.totalCount = announcement.Count;
				this.items.LoadItems(announcement);
				this.items.ShowButtons();
            };
			
			
			APIBase.OnFailureLoadAnnouncement onFailureLoadAnnouncement = () =>
			{
				message.SetErrorMessage();
				StartCoroutine(this.CloseContainer());
				
			};
			
			
			// When there is no connection, the failure callback runs directly. It shows the error
			// message and schedules the close without calling the API.
			if(HTTP.isConnected == true)
			{
				APIBase.GetAnnouncement(onSuccessLoadAnnouncement, onFailureLoadAnnouncement, 7);
			}
			else
			{
				onFailureLoadAnnouncement();
			}
		
			yield break;
		}

        public IEnumerator CloseContainer()
        {
            // After a 5 s wait, the container is hidden through Root, but only if its game object
            // still exists by then.
            yield return new WaitForSeconds(5);

            if (null != this.gameObject)
            {
                this.Root().HideContainer<Container>();
            }
        }
	}
}
