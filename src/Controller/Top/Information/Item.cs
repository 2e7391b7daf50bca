/*
 * Places one announcement item on a horizontal strip by its index, then creates its content object
 * linked back to it once the base perform coroutine finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // List.
using Application = UnityEngine.Application;

using ZennoVik.Component;
using ZennoVik.Utility;
using ZennoVik.Utility.Sequence;
using ZennoVik.Tween;

namespace Controller.Top.Information
{
	public class Item : ZennoVik.Component.Sprite, IBase
	{
		public int index = -1;

		public System.Collections.IDictionary annoucement;

		public bool isFirst = false;
		public bool isLast = false;

		public ItemContent itemContent;

		public override void Prepare ()
		{
			prepareDelegate += () => {
				// An index of -1 means LoadItems has not assigned one yet, so positioning is
				// skipped and false is returned.
				if ( index == -1 )
				{
					return false;
				}

				// Items sit 1200 units apart, so index 2 lands at x = 2400.
				position = new Vector3 ( 1200.0f * index, 0.0f, 0.0f );

				return true;
			};
			base.Prepare ();
		}

		public override IEnumerator Perform ()
		{
			yield return StartCoroutine ( base.Perform () );

			itemContent             = Instantiate<ItemContent>();
			itemContent.item        = this;
		}
	}
}
