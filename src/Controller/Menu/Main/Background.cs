/*
 * Menu background. In Prepare it adds a quad with the Black material from Resources as a child of
 * this sprite, then runs the usual prepare chain.
 */
using UnityEngine;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility;

namespace Controller.Menu.Main
{
	public class Background : ZennoVik.Component.Sprite, IBase
	{
		private Material mat;
		
		public Background()
		{
		}
		
		public override void Prepare()
		{
			// The material is loaded and the quad built outside prepareDelegate, so each Prepare
			// call adds another quad.
			mat = Resources.Load<Material>("Materials/Black");
			
			//ブラックスクリーンを生成する。
			GameObject backgroundBlack = GameObject.CreatePrimitive(PrimitiveType.Quad);
			backgroundBlack.GetComponent<Renderer>().material = mat;
			backgroundBlack.transform.parent = this.transform;
			
			prepareDelegate
				+= ()=>
				{
					return (true);
				}
			;
			
			base.Prepare();
		}
	}
}
