/*
 * The solid piece layer of a mino, rotated by its orientation and named by design and character;
 * BISCUIT with character 5 gives biscuit_block_05.
 */
using UnityEngine;

namespace Controller.Game.Stage
{
    public class MinoBlock : MinoAbstractSprite
    {
		public override void Prepare()
        {
			prepareDelegate += () =>
			{
				this.position    = new Vector3(0, 0, -4);
				this.rotation    = new Vector3(0, 0, (float)this.setting.orientation);
				this.atlasName   = this.CreateSpriteAtlasName();
				this.imageName   = this.CreateImageName();
				this.depth       = 3;
				
				return true;
			}
			;
			
			base.Prepare();
        }

		override protected string CreateImageName()
		{
			return string.Format("{0}_block_{1:D2}", this.CreateDesignLabel().ToLower(), (int)this.setting.character);
		}

		/// <summary>
		/// Lifts the block to depth 200, one sorting step up and z -200, ahead of the other layers.
		/// </summary>
		public void BringToFront()
		{
			this.depth        = 200;
			this.sortingOrder++;
			this.position     = new Vector3(this.position.x, this.position.y, -200);
		}
    }//class
}//namespace
