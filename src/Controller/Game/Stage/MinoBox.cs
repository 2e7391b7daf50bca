/*
 * The unrotated box layer behind a mino, drawn at z 0 and depth 1.
 */
using UnityEngine;
using System;

namespace Controller.Game.Stage
{
    public class MinoBox : MinoAbstractSprite
    {
		private bool droppable = false;

		/// <summary>
		/// Only stores the flag; nothing in this class reads it.
		/// </summary>
		public bool Droppable
		{
			get
			{
				return droppable;
			}
			set
			{
				this.droppable = value;
			} 
		}
		
		public override void Prepare()
        {
			prepareDelegate += () =>
			{
				this.position = new Vector3(0, 0, 0);

				this.atlasName = this.CreateSpriteAtlasName();
				this.imageName = this.CreateImageName();
				this.depth     = 1;
				
				return true;
			}
			;
			
			base.Prepare();
        }

		override protected string CreateImageName()
		{
			int number = (int)this.setting.character;

			// Characters above 7 reuse the box of character minus 7, so CANDY with character 9
			// gives candy_box_02.
			if(number > 7)
			{
				number = number - 7;
			}

			return string.Format("{0}_box_{1:D2}", this.CreateDesignLabel().ToLower(), number);
		}

		override protected bool IsRotatable()
		{
			return false;
		}
    }//class
}//namespace
