/*
 * Map sprite with no setup of its own; its prepare step always succeeds, and MapAbstractSprite
 * does the rest.
 */
using IBaseExtensions = Controller.Game.Map.IBaseExtensions;

namespace Controller
{
	namespace Game
	{
		namespace Map
		{
			public class Chandelier : MapAbstractSprite
			{
				public Chandelier() {}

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
