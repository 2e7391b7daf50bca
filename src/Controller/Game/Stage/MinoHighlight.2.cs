using System;
using UnityEngine;

namespace Controller.Game.Stage
{
	/// <summary>
	/// Highlight sprite for a mino, drawn at depth 400 so it sits above the stone at depth 4.
	/// </summary>
	public class MinoHighlight : MinoAbstractSprite
	{
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(0, 0, 0);
				// Without a setting, only position and depth are applied, because the atlas, image
				// and rotation all come from it.
				if(null != setting) {
					rotation = new Vector3(0, 0, (float)setting.orientation);
					atlasName = CreateSpriteAtlasName();
					imageName = CreateImageName();
				}
				depth = 400;
				return true;
			};
			
			base.Prepare();
		}
		
		/// <summary>
		/// The image name is the lower-cased design label plus the character number padded to two
		/// digits, e.g. character 7 gives "..._highlight_07".
		/// </summary>
		protected override string CreateImageName()
		{
			return string.Format("{0}_highlight_{1:D2}", CreateDesignLabel().ToLower(), (int)setting.character);
		}
	}
}
