/*
 * Owns the in-game menu's three buttons, which it creates in Prepare, and reports whether the
 * sliding help and back buttons are fully opened or fully closed.
 */
using UnityEngine;

namespace Controller.Game.Stage
{
    public class MenuButton : ZennoVik.Component.Base, IBase
    {
		public MenuButtonPause            menuButtonPause;
		public MenuButtonHelp             menuButtonHelp;
		public MenuButtonBack             menuButtonBack;

	    public bool isOpened
	    {
		    get
		    {
			    // Opened only when both sliding buttons have finished opening. While either tween
			    // runs, isOpened and isClosed are both false, and MenuButtonPause uses that to
			    // ignore taps mid-slide.
			    if(menuButtonBack.state == State.Opened &&
			       menuButtonHelp.state == State.Opened)
			    {
				    return true;
			    }
			    
			    return false;
		    }
		    private set
		    {}
	    }
	    public bool isClosed
	    {
		    get
		    {
			    if(this.menuButtonBack.state == State.Closed &&
			       this.menuButtonHelp.state == State.Closed)
			    {
				    return true;
			    }
			    
			    return false;
		    }
		    private set
		    {}
	    }

		public override void Prepare()
        {
			prepareDelegate += () =>
			{
				this.scale = Vector3.one;
					
				this.menuButtonPause = Instantiate<MenuButtonPause>();
				this.menuButtonHelp  = Instantiate<MenuButtonHelp>();
				this.menuButtonBack  = Instantiate<MenuButtonBack>();

				return true;
			}
			;
			
			base.Prepare();
        }

		public void MenuOpen()
		{
			this.menuButtonBack.Open();
			this.menuButtonHelp.Open();
		}

		public void MenuClose()
		{
			this.menuButtonBack.Close();
			this.menuButtonHelp.Close();
		}

		/// <summary>
		/// Each sliding button moves from Closed to Animating to Opened and back; the tween
		/// callbacks set the final value.
		/// </summary>
		public enum State
	    {
		    Opened   = 1,
		    Closed   = 2,
		    Animating= 3
	    }
    }//class
}//namespace
