using ZennoVik;
using ZennoVik.Component;

using UnityEngine;
using Controller.Main;
using Model;

namespace Controller.Game.Map
{
    // スプライトの継承クラス
	public abstract class MapAbstractSprite : ZennoVik.Component.Sprite, IBase
	{
        // 設定
        public Model.MapSetting setting;
	}
}
