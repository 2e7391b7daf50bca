/*
 * Places an attraction sprite on the map at a fixed position chosen by its number, and builds the
 * sprite's image name from the image field.
 */
using UnityEngine;
using IBaseExtensions = Controller.Game.Map.IBaseExtensions;

namespace Controller
{
	namespace Game
	{
		namespace Map
		{
			public class Attraction : MapAbstractSprite
			{
				public int number;
				public string image;

				public Attraction() {}

				public override void Prepare()
				{
					prepareDelegate +=
					() => 
					{
						float x = 0.0f;
						float y = 0.0f;

						// Only numbers 19, 22 and 25 have positions; any other number leaves the
						// sprite at the origin.
						switch(number)
						{
							case 19:
								x = -550.0f;
								y = -65.0f;

								break;

							case 22:
								x = 25.0f;
								y = 268.0f;

								break;

							case 25:
								x = 398.0f;
								y = -90.0f;

								break;
						}

						position = new Vector3(x, y, 0.0f);

						// The number is zero-padded to two digits, for example 7 becomes
						// "attraction_07".
						name = string.Format("attraction_{0:D2}", number);
				
						imageName = "img_map_02_attraction_" + image;

						return true;
					};
					
					base.Prepare();
				}
			}
		}
	}
}
