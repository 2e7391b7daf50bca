/*
 * Base for the curtain halves; it adds only a state, which each half reads in Prepare to pick its
 * start position.
 */
using ZennoVik.Component;

namespace Controller
{
	namespace Game
	{
		namespace Curtain
		{
			public abstract class CurtainAbstract : Texture, IBase
			{
				public enum State
				{
					Open = 1,
					Close
				}

				public CurtainAbstract.State state;
			}		
		}
	}
}
