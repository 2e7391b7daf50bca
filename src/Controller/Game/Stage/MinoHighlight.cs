/*
 * A blinking selection layer: an alpha tween ping-pongs between 1 and 0, and the layer draws at
 * sorting order 2 and depth 11, above the block's depth 3.
 */
using UnityEngine;
using ZennoVik;

namespace Controller.Game.Stage
{
    public class MinoHighlight : MinoAbstractSprite
    {
		public override void Prepare()
        {
			prepareDelegate += () =>
			{
				this.position    = new Vector3(0, 0, 0);
				// Adds the z rotation of the owning mino's parent to the orientation; for example,
				// 90 plus a parent at 180 gives 270. The mino and its parent must both exist.
				this.rotation    = new Vector3(0, 0, (float)((int)this.setting.orientation + (int)this.mino.transform.parent.localEulerAngles.z));
				this.atlasName   = this.CreateSpriteAtlasName();
				this.imageName   = this.CreateImageName();

				this.sortingOrder = 2;
				this.depth        = 11;

				var tween = this.gameObject.AddComponentOnce<ZennoVik.Tween.Alpha>();
                tween.from  = 1;
                tween.to    = 0;
                tween.style = ZennoVik.Tween.Alpha.Style.pingPong;
                tween.Run(true);
				
				return true;
			}
			;
			
			base.Prepare();
        }

		override protected string CreateImageName()
		{
			return string.Format("{0}_selecting_{1:D2}", this.CreateDesignLabel().ToLower(), (int)this.setting.character);
		}
    }//class
}//namespace
