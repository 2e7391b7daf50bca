/*
 * Three abstract bases, over Base, Rect and Sprite, give mino parts the same helpers: a lookup of
 * the owning Mino, plus atlas and image naming from a MinoSetting. Their members are identical
 * copies, so the three keep the same naming only while they are changed together.
 */
using UnityEngine;
using ZennoVik.Component;
using ZennoVik.Behaviour;

namespace Controller.Game.Stage
{
	public abstract class MinoAbstractPanel : Base, IBase
	{
		/// <summary>
		/// Settings the naming helpers read; design chooses the atlas, and subclasses use character
		/// and orientation for image name and rotation.
		/// </summary>
		public Model.MinoSetting setting;

        /// <summary>
        /// Returns the Mino on this object, else the one on the parent, else null. An object
        /// without its own Mino must have a parent, or reading parent.gameObject throws.
        /// </summary>
        protected Mino mino
        {
            get
            {
                if(null != this.gameObject.GetComponent<Mino>())
                {
                    return this.gameObject.GetComponent<Mino>();
                }
                else if(null != this.transform.parent.gameObject.GetComponent<Mino>())
                {
                    return this.transform.parent.gameObject.GetComponent<Mino>();
                }
                else
                {
                    return null;
                }
            }
            set
            {}
        }

		/// <summary>
		/// Maps the design to its label; any other design value leaves the label empty.
		/// </summary>
		protected string CreateDesignLabel()
		{
			string designLabel = string.Empty;

			switch(setting.design)
			{
				case Model.MinoSetting.Design.CANDY:
					designLabel = "Candy";
					break;
				case Model.MinoSetting.Design.BISCUIT:
					designLabel = "Biscuit";
					break;
				case Model.MinoSetting.Design.CHOCOLATE:
					designLabel = "Chocolate";
					break;
			}

			return designLabel;
		}
		
		/// <summary>
		/// Prefixes the label with Mino, so CANDY gives the atlas MinoCandy.
		/// </summary>
		protected string CreateSpriteAtlasName()
		{
			return string.Format("Mino{0}", CreateDesignLabel());
		}

		/// <summary>
		/// Default true; Mino and MinoBox override it to return false.
		/// </summary>
		protected virtual bool IsRotatable()
		{
			return true;
		}

		/// <summary>
		/// Subclasses override this with their own image pattern; the base returns an empty name.
		/// </summary>
		protected virtual string CreateImageName()
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Same helpers for a Rect-based part; see MinoAbstractPanel.
	/// </summary>
	public abstract class MinoAbstractRect : ZennoVik.Component.Rect, IBase
	{
		public Model.MinoSetting setting;
		
		protected Mino mino
		{
			get
			{
				if(null != this.gameObject.GetComponent<Mino>())
				{
					return this.gameObject.GetComponent<Mino>();
				}
				else if(null != this.transform.parent.gameObject.GetComponent<Mino>())
				{
					return this.transform.parent.gameObject.GetComponent<Mino>();
				}
				else
				{
					return null;
				}
			}
			set
			{}
		}
		
		protected string CreateDesignLabel()
		{
			string designLabel = string.Empty;
			
			switch(setting.design)
			{
			case Model.MinoSetting.Design.CANDY:
				designLabel = "Candy";
				break;
			case Model.MinoSetting.Design.BISCUIT:
				designLabel = "Biscuit";
				break;
			case Model.MinoSetting.Design.CHOCOLATE:
				designLabel = "Chocolate";
				break;
			}
			
			return designLabel;
		}
		
		protected string CreateSpriteAtlasName()
		{
			return string.Format("Mino{0}", CreateDesignLabel());
		}
		
		protected virtual bool IsRotatable()
		{
			return true;
		}
		
		protected virtual string CreateImageName()
		{
			return string.Empty;
		}
	}


	/// <summary>
	/// Same helpers for a Sprite-based part; MinoBlock, MinoBox, MinoGhost and MinoHighlight derive
	/// from this one.
	/// </summary>
	public abstract class MinoAbstractSprite : ZennoVik.Component.Sprite, IBase
	{
		public Model.MinoSetting setting;

		protected Mino mino
		{
			get
			{
				if(null != this.gameObject.GetComponent<Mino>())
				{
					return this.gameObject.GetComponent<Mino>();
				}
				else if(null != this.transform.parent.gameObject.GetComponent<Mino>())
				{
					return this.transform.parent.gameObject.GetComponent<Mino>();
				}
				else
				{
					return null;
				}
			}
			set
			{}
		}

		protected string CreateDesignLabel()
		{
			string designLabel = string.Empty;

			switch(setting.design)
			{
				case Model.MinoSetting.Design.CANDY:
					designLabel = "Candy";
					break;
				case Model.MinoSetting.Design.BISCUIT:
					designLabel = "Biscuit";
					break;
				case Model.MinoSetting.Design.CHOCOLATE:
					designLabel = "Chocolate";
					break;
			}

			return designLabel;
		}
		
		protected string CreateSpriteAtlasName()
		{
			return string.Format("Mino{0}", CreateDesignLabel());
		}

		protected virtual bool IsRotatable()
		{
			return true;
		}

		protected virtual string CreateImageName()
		{
			return string.Empty;
		}
	}

}//namespace
