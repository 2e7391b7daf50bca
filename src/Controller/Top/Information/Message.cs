/*
 * The status label of the information screen. The container calls SetNotfoundMessage when no
 * announcements came back, and SetErrorMessage when loading failed or there is no connection.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;

namespace Controller.Top.Information
{
	public class Message : Label, IBase
	{
		public Message()
		{
		}
		
		override public void Prepare()
		{
			this.prepareDelegate += () =>
			{
				return true;
			};
			
			base.Prepare();
		}
		
		override public IEnumerator Perform()
		{
            yield return StartCoroutine(base.Perform());
		}

        public void SetNotfoundMessage()
        {
            label.text = "お知らせはありません";
        }

        public void SetErrorMessage()
        {
            label.text = "お知らせの取得に失敗しました";
        }
	}
}
