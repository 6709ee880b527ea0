/*
 * Shows the hint for the current stage. Its sprite name is "hint" plus the stage string from
 * GameDataManager, the same suffix BtnActController puts after "Stage" in scene names. On start
 * the character slides in, and when the tween completes its face switching begins. CloseHint
 * removes the whole hint object and releases unused assets.
 */
using UnityEngine;
using System.Collections;

public class HintManager : MonoBehaviour {
		[HideInInspector] public GameDataManager	GCgamedatamanager;
		[SerializeField] GameObject goChara;
		private SwitchCharaFaceMini   GCSwitchCharaFaceMini;

		[SerializeField] GameObject goHintMoji;
		private UISprite   uisHintMoji;

		private string		NowStageNo;

		void Awake(){
				GCgamedatamanager			= GameObject.FindGameObjectWithTag("AppManager").GetComponent<GameDataManager>();	//ゲームデータ保存クラスを取得
				GCSwitchCharaFaceMini		= goChara.GetComponent<SwitchCharaFaceMini>();
				uisHintMoji					= goHintMoji.GetComponent<UISprite>();
		}

		void Start () {
				NowStageNo = GCgamedatamanager.ReturnNowStageNo;
				uisHintMoji.spriteName = "hint" + NowStageNo;
				CharaViewAnimeShake("Start");
		}

		private void CloseHint(){
				Destroy(this.gameObject);
				Resources.UnloadUnusedAssets();
		}




		private void CharaViewAnimeShake(string Type){
				Hashtable hash = new Hashtable ();

				switch( Type ){
						//左から右にスライド
						case "Start":
								// Slides to local x 125 in 0.25 seconds, then iTween calls this
								// method back with "End".
								hash.Add ("Time",  0.25f); // 動く時間を格納
								hash.Add ("x",		125);
								hash.Add ("islocal", true);
								hash.Add ("easetype",  iTween.EaseType.easeOutQuad);
								hash.Add ("oncomplete",  "CharaViewAnimeShake");
								hash.Add ("oncompleteparams",  "End");
								hash.Add ("oncompletetarget",  this.gameObject);
								iTween.MoveTo (goChara, hash);
								break;
						case "End":
								GCSwitchCharaFaceMini.StartSwitchFace();
								break;
				}

				hash	 = null;
		}


}
