using System.Collections;

namespace Controller.Game.Stage
{
	/// <summary>
	/// Turns a piece to stone, breaks it and makes the king sad.
	/// </summary>
	public class MinoDevortex : Model.MinoAbstract
	{
		public virtual IEnumerator DevortexCoroutine()
		{
			// Chocolate 08 and biscuit 09 use a non-fluffy stone texture; every other character
			// uses the fluffy one.
			bool fluffyTexture = true;

			if(this.setting.character == Model.MinoSetting.Character.CHOCOLATE_08)
			{
				fluffyTexture = false;
			}
			else if(this.setting.character == Model.MinoSetting.Character.BISCUIT_09)
			{
				fluffyTexture = false;
			}

			this.mino.ShowMinoStone();

			// The MinoElements atlas is loaded on demand and started on the stage container, so it
			// does not depend on this object's lifetime.
			if(false == ZennoVik.SettingsLoader.instance.IsLoadedAtlasName("MinoElements"))
			{
				IBaseExtensions.Root(this).containerGameStage.StartCoroutine(ZennoVik.SettingsLoader.instance.LoadAtlasCoroutine("minoelements", "MinoElements", true));
			}

			while(false == ZennoVik.SettingsLoader.instance.IsReadyAtlas("MinoElements"))
			{
				yield return 0;
			}
			
			this.mino.minoStone.fluffyTexture = fluffyTexture;
			
			// Only element images from the stone's own atlas are used; if no entry has image index
			// 3 or 4, Break gets null.
			System.Collections.Generic.List<Model.GameElementImageSetting> gameElementImageSettingList = 
				IBaseExtensions.Root(this).setting.gameElementImageSettingList
					.FindAll(gameElementImageSetting => this.mino.minoStone.atlasName == gameElementImageSetting.atlasName);
			
			var elementImageSetting3 = gameElementImageSettingList.Find(gameElementImageSetting => gameElementImageSetting.imageIndex == 3);
			var elementImageSetting4 = gameElementImageSettingList.Find(gameElementImageSetting => gameElementImageSetting.imageIndex == 4);
			
			// 見栄えが大事
			this.mino.minoStone.Break(3, elementImageSetting3, null);
			this.mino.minoStone.Break(4, elementImageSetting4, null);

			IBaseExtensions.Root(this).containerGameStage.king.StartCoroutine("LoadSad");

			ZennoVik.ResourceLoader.instance.PlaySE("game_mino_break");

			// Callers that yield on this coroutine wait 2 seconds for the break effect.
			yield return new UnityEngine.WaitForSeconds(2f);
		}
	}
}
