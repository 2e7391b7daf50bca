/*
 * The back button of the in-game menu. It slides left out from under the pause button when the
 * menu opens, and when tapped it resets the menu buttons' sorting and leaves the stage for the
 * map.
 */
using UnityEngine;
using ZennoVik;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
    public class MenuButtonBack : ZennoVik.Component.Sprite, IBase
    {
	    public MenuButton.State state = MenuButton.State.Closed;

		public override void Prepare()
        {
			prepareDelegate += () =>
			{
				this.position = new Vector3(-120, -80, -10);
				this.depth    = 2;

				this.atlasName = "Button";
				this.imageName = "btn_game_back";
				
				state = MenuButton.State.Closed;
				
				return true;
			}
			;

			base.Prepare();
        }

		public void DidSingleTap(TapGesture gesture)
		{
			// Stays Animating after the tap, so the menu reports neither opened nor closed and the
			// pause button ignores taps from then on.
			state = MenuButton.State.Animating;
			this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f,  ZennoVik.Tween.EaseType.easeOutBack, 0);

			this.Container().menuButton.menuButtonPause.sortingOrder = 0;
			this.Container().menuButton.menuButtonBack.sortingOrder  = 0;
			this.Container().menuButton.menuButtonHelp.sortingOrder  = 0;

			this.Root().ToggleStageToMap(true, true);

		}

		public void Open()
		{
			sortingOrder = 1;
			
			state = MenuButton.State.Animating;
			// AddComponentOnce reuses one PositionX tween for both Open and Close. The fixed from
			// and to values slide the button 380 units left, from x -120 to -500, in half a
			// second.
			var tween    = this.gameObject.AddComponentOnce<ZennoVik.Tween.PositionX>();
			tween.from            = -120;
			tween.to              = -500;
			tween.duration        = 0.5f;
			tween.onCompleteCallback = () =>
			{
				state = MenuButton.State.Opened;
			}
			;
			tween.Run();
		}
		
		public void Close()
		{
			sortingOrder = 0;

			state = MenuButton.State.Animating;
			var tween    = this.gameObject.AddComponentOnce<ZennoVik.Tween.PositionX>();
			tween.from            = -500;
			tween.to              = -120;
			tween.duration        = 0.5f;
			tween.onCompleteCallback = () =>
			{
				state = MenuButton.State.Closed;
			}
			;
			tween.Run();
		}
    }//class
}//namespace
