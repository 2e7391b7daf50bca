/*
 * Drives the king character sprite on the stage. It starts on the third atlas in atlasNames. It
 * then loops between a randomly chosen idle atlas and a shuffled run of voice lines, and switches
 * to fixed reaction animations such as push, sleep or wake on request. LoadRandom and LoadVoice
 * start each other by name, so they form a loop that StopRandomAnimation breaks by stopping both
 * by name; Unity's StopCoroutine with a string only affects coroutines started with that string.
 * Every atlas switch waits until ResourceLoader reports the atlas ready, points the shared
 * SpriteAnimation at the new prefix, and only then unloads the atlas shown before.
 */
using UnityEngine;
using System.Collections;
using ZennoVik;

namespace Controller.Game.Stage
{
	public class King : ZennoVik.Component.Sprite, IBase
	{
		/// <summary>
		/// Candidate atlas names, each expected to start with GameKing; Prepare reads index 2, so
		/// the array needs at least three entries.
		/// </summary>
		public string[] atlasNames;
		/// <summary>
		/// Lower-case image prefix of the current random atlas, used by LoadVoice as the key into
		/// the voice settings.
		/// </summary>
		public string kingName;
		public Model.GameKingSetting  setting;
		ZennoVik.Behaviour.SpriteAnimation spriteAnimation;
		/// <summary>
		/// Cleared at the end of LoadSpecificAnimation; nothing in this class sets it to true.
		/// </summary>
		public bool nowLoading;

		public override void Prepare()
		{
			prepareDelegate += () =>
			{
				this.position        = new Vector3(760, 50, -80);

				// 初期画像を指定する
				int advance = 2;
				// Stripping GameKing and lower-casing turns an atlas name into its image prefix,
				// e.g. GameKingHappy gives happy and the first frame happy_01.
				string prefix =  this.atlasNames[advance].Replace("GameKing", string.Empty).ToLower();

				this.atlasName       = this.atlasNames[advance];
				this.imageName       = prefix + "_01";
				
				this.spriteAnimation = ZennoVik.Behaviour.SpriteAnimation.AddComponentTo(this, prefix, 2, true);
				
				return true;
			}
			;

			base.Prepare();
		}
		
		// ステージ開始時の待機状態からランダムに動く
		public IEnumerator LoadRandom()
		{
			var previousAtlasName = this.atlasName;

			// Random.Range with ints excludes the upper bound, so any index of atlasNames can be
			// picked, including the atlas already shown.
			var index            = UnityEngine.Random.Range(0, this.atlasNames.Length);
			var imageNamePrefix = this.atlasNames[index].Replace("GameKing", string.Empty).ToLower();

			// The same atlas is already shown, so the animation restarts without reloading or
			// unloading, and its voices start again.
			if(null != this.spriteAnimation && previousAtlasName == this.atlasNames[index]) {

				this.spriteAnimation.StartAnimation();
				this.kingName = imageNamePrefix;
				StartCoroutine("LoadVoice");
				yield break;
			}
			
			// Polls once per frame until the atlas is loaded, so the sprite is never pointed at an
			// atlas that is not ready.
			while(false == ZennoVik.ResourceLoader.instance.IsReadyAtlas(this.atlasNames[index]))
			{
				yield return 0;
			}
			
			this.atlasName       = this.atlasNames[index];
			this.imageName       = imageNamePrefix + "_01";

			if(null == this.spriteAnimation) {

				this.spriteAnimation = ZennoVik.Behaviour.SpriteAnimation.AddComponentTo(this, imageNamePrefix, 2, true);
			}
			else
			{
				this.spriteAnimation.imageNamePrefix = imageNamePrefix;
				this.spriteAnimation.loop            = true;
			}
			
			this.spriteAnimation.StartAnimation();

			this.kingName = imageNamePrefix;

			StartCoroutine("LoadVoice");
			
			// The old atlas is unloaded only after the sprite and the animation have moved to the
			// new one.
			if(false == string.IsNullOrEmpty(previousAtlasName))
			{
				ZennoVik.ResourceLoader.instance.UnloadAtlasByName(previousAtlasName);
			}
		}
		
		// 指定した画像を表示する
		public IEnumerator LoadSpecificAnimation(string atlasName, string imageNamePrefix, bool loop)
		{
			var previousAtlasName = this.atlasName;

			if(null != this.spriteAnimation)
			{
				// 現在表示している画像ならアニメーション再生のみ行う
				if(null != this.spriteAnimation && previousAtlasName == atlasName)
				{
					this.spriteAnimation.StartAnimation();

					yield break;
				}
			}

			// Stops the random loop and any voice, so LoadRandom cannot swap the atlas while this
			// one loads.
			this.StopRandomAnimation();

			// 別のアニメで表示されているなら、終了時アニメを少しだけ待って呼び出す
			yield return new WaitForSeconds(0.25f);

			while(false == ZennoVik.ResourceLoader.instance.IsReadyAtlas(atlasName))
			{
				yield return 0;
			}
			
			this.atlasName = atlasName;
			this.imageName = "{0}_01".Sprintf(imageNamePrefix);

			if(null == this.spriteAnimation) {

				this.spriteAnimation = ZennoVik.Behaviour.SpriteAnimation.AddComponentTo(this, imageNamePrefix, 2, loop);
			}
			else
			{
				this.spriteAnimation.imageNamePrefix = imageNamePrefix;
				this.spriteAnimation.loop            = loop;
			}
			
			this.spriteAnimation.StartAnimation();
			
			// 前回表示した画像はアンロード
			if(false == string.IsNullOrEmpty(previousAtlasName))
			{
				ZennoVik.ResourceLoader.instance.UnloadAtlasByName(previousAtlasName);
			}

			nowLoading = false;
		}

		public IEnumerator LoadGood()
		{
			// LoadGood, LoadHappy and LoadSad wait one frame, then start the animation without
			// waiting for it, so the caller's coroutine ends before the atlas is shown.
			yield return 0;

			StartCoroutine(LoadSpecificAnimation("GameKingGood", "good", true));
		}
		
		public IEnumerator LoadHappy()
		{
			yield return 0;
			
			StartCoroutine(LoadSpecificAnimation("GameKingHappy", "happy", true));
		}
		
		public IEnumerator LoadSad()
		{
			yield return 0;

			StartCoroutine(LoadSpecificAnimation("GameKingSad", "sad", true));
		}
		
		// ミノを押しているアニメーション
		public IEnumerator LoadPush()
		{
			// LoadPush, LoadSleep and LoadWake yield on the nested coroutine, so a caller yielding
			// on them resumes only once the new animation has started; push and wake pass loop
			// false.
			yield return StartCoroutine(LoadSpecificAnimation("GameKingPush", "push", false));
		}

		// 待機しているアニメーション
		public IEnumerator LoadSleep()
		{
			yield return StartCoroutine(LoadSpecificAnimation("GameKingSleep", "sleep", true));
		}
		
		// 起きだした時のアニメーション
		public IEnumerator LoadWake()
		{
			yield return StartCoroutine(LoadSpecificAnimation("GameKingWake", "wake", false));
		}

		public IEnumerator LoadVoice()
		{
			// The lookup uses kingName, so it must already hold the prefix set by LoadRandom.
			var gameKingVoiceSettingList = this.setting.gameKingImageSettingDictionary[this.kingName].gameKingVoiceSettingList;
			gameKingVoiceSettingList.Shuffle();

			foreach(var gameKingVoiceSetting in gameKingVoiceSettingList)
			{
				yield return new WaitForSeconds(2f);

				// Each voice plays 2 seconds after the previous wait and is followed by its length
				// plus 1.5 seconds, so an entry with second 3 takes 6.5 seconds in all. The index
				// is padded to two digits, so index 4 plays King/04.
				ZennoVik.ResourceLoader.instance.PlayVoice(string.Format("King/{0:D2}", (object)gameKingVoiceSetting.index));

				yield return new WaitForSeconds(gameKingVoiceSetting.second + 1.5f);
			}

			yield return new WaitForSeconds(2f);

			// Restarting by name keeps the loop stoppable through StopRandomAnimation.
			StartCoroutine("LoadRandom");
		}

		public void StartRandomAnimation()
		{
			StartCoroutine("LoadRandom");
		}

		public void StopRandomAnimation()
		{
			if(null != this.spriteAnimation)
			{
				this.spriteAnimation.StopAnimation();
			}

			ZennoVik.ResourceLoader.instance.StopVoice();

			StopCoroutine("LoadVoice");
			StopCoroutine("LoadRandom");
		}
}
}//namespace
