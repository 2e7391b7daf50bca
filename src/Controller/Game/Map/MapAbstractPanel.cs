using ZennoVik;
using ZennoVik.Component;

using Model;

namespace Controller.Game.Map
{
    // パネルの継承クラス
	public abstract class MapAbstractPanel : ZennoVik.Component.Rect, IBase
	{
        // 設定
        public Model.MapSetting setting;
	}
}
