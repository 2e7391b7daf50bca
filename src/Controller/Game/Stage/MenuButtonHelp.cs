/*
 * The help button of the in-game menu. It slides out to x -320, between the pause button at -120
 * and the back button at -500, and when tapped it puts the king to sleep and shows the help.
 */
using UnityEngine;
using ZennoVik;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
    public class MenuButtonHelp : ZennoVik.Component.Sprite, IBase
    {
	    public MenuButton.State state;

		public override void Prepare()
        {
			prepareDelegate += () =>
			{
				this.position  = new Vector3(-120, -80, -10);
				// Depth 1 keeps it behind the back button (2) and the pause button (3), which all
				// start at x -120.
				this.depth     = 1;

				this.atlasName = "Button";
				this.imageName = "btn_game_help";
				
				state = MenuButton.State.Closed;

				return true;
			}
			;

			base.Prepare();
        }
		
		public void Open()
		{
			sortingOrder  = 1;
			
			state = MenuButton.State.Animating;
			// Shares one PositionX tween with Close; the button travels 200 units, and its state
			// turns Opened only in the completion callback.
			var tween    = this.gameObject.AddComponentOnce<ZennoVik.Tween.PositionX>();
			tween.from            = -120;
			tween.to              = -320;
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
			sortingOrder  = 0;

			state = MenuButton.State.Animating;
			var tween    = this.gameObject.AddComponentOnce<ZennoVik.Tween.PositionX>();
			tween.from            = -320;
			tween.to              = -120;
			tween.duration        = 0.5f;
			tween.onCompleteCallback = () =>
			{
				state = MenuButton.State.Closed;
			}
			;
			tween.Run();
		}
		
		public void DidSingleTap(TapGesture gesture)
		{
			// The state stays Animating while help is showing, so the menu reports neither opened
			// nor closed; the help's close and back buttons set it back to Opened.
			state = MenuButton.State.Animating;
			this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f,  ZennoVik.Tween.EaseType.easeOutBack, 0);

			// The sleep animation replaces the king's random loop, because LoadSpecificAnimation
			// stops that loop first.
			StartCoroutine(this.Root().containerGameStage.king.LoadSleep());

			this.Root().ShowHelp();
		}
    }//class
}//namespace
