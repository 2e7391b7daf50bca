/*
 * Root of the picture scene. Its type picks which sequence Picture plays, and its Escape handler
 * returns to the map, but only for the prologue and only while the curtain is open. Perform first
 * runs the base Perform, then creates a Background and a Picture anchored at the centre.
 * IBaseExtensions gives every IBase in this namespace Root() and Container() by finding fixed
 * scene paths on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility.Sequence;

using UnityEngine;
using Controller.Main;
using Model;
using Root = Controller.Main.Root;


namespace Controller.Game.Picture
{
    // 1. ゲーム用のContainerクラス
    public class Container : ZennoVik.Component.Container, IBase
	{
		public Type type;
        public Picture picture;
        
		/// <summary>
		/// Prologue is 1, so Intermission is 2, Epilogue 3 and Invalid 4. Invalid stops Picture
		/// from preparing, and the default value 0 matches no case in Picture's switch.
		/// </summary>
		public enum Type
	    {
	        Prologue = 1,
	        Intermission,
	        Epilogue,
	        Invalid,
	    }
	    
        // 2. 継承元のメソッドをオーバーライドし、コンポーネントを生成
	    #region Perform
	    
	    public override void Prepare()
		{
			prepareDelegate += 	() =>
			{
				// This name must match the path "Root/Camera/ContainerPicture" used by Container()
				// below.
				this.name = "ContainerPicture";
				this.transform.localPosition = Vector3.zero;
				this.transform.localScale = Vector3.one;
				
				// The handler returns true on every path; while the curtain is not open, Escape
				// does nothing.
				this.Root().keyEventManager.RegisterKeyUpEvent(this, KeyCode.Escape,delegate() {
					if (!this.Root().containerGameCurtain.isOpend)
	                {
	                    return true;
	                }
					if(this.type == Container.Type.Prologue)
					{
						this.Root().TogglePictureToMap(true, true);
					}
					return true;
				});
				
				return true;
			};
			
			base.Prepare();
		}
		
		public override IEnumerator Perform()
		{
			yield return StartCoroutine(base.Perform());
			
			Background background = this.Instantiate<Background>();
			
			this.picture = this.Instantiate<Picture>(Anchor.Side.MiddleCenter);
		}
		
		
		
		public void ShowButtonNext()
		{
			ButtonNext buttonNext = this.Instantiate<ButtonNext>(Anchor.Side.BottomRight);
		}
	    #endregion
	}
	
	
	public static class IBaseExtensions
    {
    	/// <summary>
    	/// Searches the scene on every call; if no "Root" object exists, Find returns null and
    	/// GetComponent throws.
    	/// </summary>
    	public static Root Root(this IBase self)
        {
            return GameObject.Find("Root").GetComponent<Root>();
        }
        
        public static Container Container(this IBase self)
        {
            return GameObject.Find("Root/Camera/ContainerPicture").GetComponent<Container>();
        }
    }
}
