using ZennoVik;
using ZennoVik.Component;

using UnityEngine;
using Controller.Main;
using Model;

namespace Controller.Game.Map
{
    // テクスチャの継承クラス
	public abstract class MapAbstractTexture : ZennoVik.Component.Texture, IBase
	{
        // 設定
        public Model.MapSetting setting;
	}
}
