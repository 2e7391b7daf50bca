/*
 * Places the king at the configured x and y with z at -70 and adds a pulsing face and a rotating
 * shine as children. A single tap is ignored while the container is Effecting; otherwise it pumps
 * the king, plays a sound and switches from the map to the prologue picture.
 */
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using UnityEngine;

using Model;
using Controller.Game.Stage;

namespace Controller.Game.Map
{
	public class MapKing : MapAbstractPanel
	{
		public MapKingFace mapKingFace;
		public MapKingShine mapKingShine;
		
		#region Perform
		
		public override void Prepare()
		{
			prepareDelegate += 	() =>
			{
				this.position = new Vector3(this.setting.mapKingSetting.position.x, this.setting.mapKingSetting.position.y, -70);
				
				mapKingFace = this.Instantiate<MapKingFace>();
				mapKingShine = this.Instantiate<MapKingShine>();
				
				return true;
			};
			
			base.Prepare();
		}
		
		#endregion
		
		#region Leap
		public void DidSingleTap(TapGesture gesture)
        {
            if (this.Container().state == Container.State.Effecting)
            {
                return;
            }
            
			this.PumpOnce();
			ResourceLoader.instance.PlaySE("map_stage_first");
			this.Root().ToggleMapToPicture(Picture.Container.Type.Prologue);
		}
		#endregion
	}
}
