/*
 * Map background sprite with no setup of its own; its prepare step always succeeds, and everything
 * else comes from the base Sprite.
 */
using UnityEngine;
using IBaseExtensions = Controller.Game.Map.IBaseExtensions;
using ZennoVik.Component;

namespace Controller
{
	namespace Game
	{
		namespace Map
		{
			public class Background : ZennoVik.Component.Sprite, IBase
			{
				public Background() {}

				public override void Prepare()
				{
					prepareDelegate +=
						() => 
					{
						return true;
					};
					
					base.Prepare();
				}
			}
		}
	}
}
