/*
 * Places a jail sprite at an x chosen by its number, with fixed y 270 and z −10. The image shows
 * filled or empty depending on isCleared.
 */
using UnityEngine;
using IBaseExtensions = Controller.Game.Map.IBaseExtensions;

namespace Controller
{
	namespace Game
	{
		namespace Map
		{
			public class Jail : MapAbstractSprite
			{
				public int number;
				public bool isCleared;

				public Jail() {}

				public override void Prepare()
				{
					prepareDelegate +=
					() => 
					{
						float x = 0.0f;

						// Only 28, 31 and 34 have positions, each 450 apart; any other number
						// leaves x at 0.
						switch(number)
						{
							case 28:
								x = -245.0f;

								break;

							case 31:
								x = 205.0f;

								break;

							case 34:
								x = 655.0f;

								break;
						}

						position = new Vector3(x, 270.0f, -10.0f);

						// For example, 31 becomes "jail_31"; numbers below 10 get a leading zero.
						name = string.Format("jail_{0:D2}", number);

						string isClearedString;

						if(true == isCleared)
						{
							isClearedString = "filled";
						}
						else
						{
							isClearedString = "empty";
						}
				
						imageName = "img_map_03_jail_" + isClearedString;

						return true;
					};
					
					base.Prepare();
				}
			}
		}
	}
}
