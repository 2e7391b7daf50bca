/*
 * Builds one Item per announcement map and pages through them by sliding this container 1200 units
 * per step. Each move hides the buttons, runs a named timed sequence, then updates currentIndex
 * and re-shows only the buttons that still lead somewhere.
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
	public class Items : Base, IBase
	{
		public List<Item> itemList = new List<Item> ();

		/// <summary>
		/// LoadItems does not set this, yet the move and button checks compare against it.
		/// </summary>
		public int totalCount;

		public int currentIndex = 0;

		public override void Prepare ()
		{
			prepareDelegate += () => {
				// Boolean が true であること.
				return true;
			};
			base.Prepare ();
		}

		public override IEnumerator Perform ()
		{
			yield return StartCoroutine ( base.Perform () );
		}

		public void LoadItems ( System.Collections.IList applicationLinkMapList )
		{
			for ( int i = 0; i < applicationLinkMapList.Count; i++ )
			{
				var item                = Instantiate<Item>();
				item.index              = i;
				item.annoucement        = (System.Collections.IDictionary)applicationLinkMapList [ i ];

				itemList.Add ( item );
			}
		}

		public void MoveLeft ()
		{
			if ( currentIndex == 0 )
			{
				return;
			}

			// While this named sequence exists, repeated presses return early instead of stacking
			// moves.
			if ( sequence.Exists ( "MoveLeft" ) )
			{
				return;
			}

			HideButtons ();

			sequence.InitOrLoad
			(
				"MoveLeft"
			)
			.Wait ( 0.25f )
			.Add
			(
				delegate
				{
					// Sliding right by 1200 brings the previous item into view.
					MoveByX
					(
						1200.0f,
						1.0f,
						EaseType.easeOutBounce
					);
				}
			)
			.Wait ( 1.05f )
			.Add
			(
				delegate
				{
					// The 1.05 s wait outlasts the 1.0 s tween, so the index changes only after
					// the slide ends.
					currentIndex--;

					ShowButtons ();
				}
			)
			.Run ();
		}

		public void MoveRight ()
		{
			// With totalCount 3 and currentIndex 2, 2 + 1 >= 3 blocks moving past the last item.
			if ( currentIndex + 1 >= totalCount )
			{
				return;
			}

			if ( sequence.Exists ( "MoveRight" ) )
			{
				return;
			}

			HideButtons ();

			sequence.InitOrLoad
			(
				"MoveRight"
			)
			.Wait ( 0.25f )
			.Add
			(
				delegate
				{
					MoveByX
					(
						-1200.0f,
						1.0f,
						EaseType.easeOutBounce
					);
				}
			)
			.Wait ( 1.05f )
			.Add
			(
				delegate
				{
					currentIndex++;

					ShowButtons ();
				}
			)
			.Run ();
		}

		public void ShowButtons ()
		{
			if ( currentIndex != 0 )
			{
				this.Container ().buttonMoveLeft.Show ();
			}

			// For index 1 of 3, both arrows show; for index 0, only the right one does.
			if ( currentIndex + 1 < totalCount )
			{
				this.Container ().buttonMoveRight.Show ();
			}

			this.Container ().buttonClose.Show ();
		}

		void HideButtons ()
		{
			// Each button stays hidden during a move until ShowButtons restores it.
			this.Container ().buttonMoveLeft.Hide ();
			this.Container ().buttonMoveRight.Hide ();
			this.Container ().buttonClose.Hide ();
		}
	}
}
