/*
 * Plays the ending sequence chosen by GameDataManager.stEndType: Start sets the opening music and
 * dialogue, and each tap on the talking frame can switch music or jump the dialogue at fixed text
 * indexes. At the last index of each ending, ObjectInstanceStart builds the ending panel from a
 * Resources prefab under PanelObj and starts EndAnime. EndAnime runs a chain of iTween stages,
 * each calling EndAnime again with the next stage name, and finally re-enables the game buttons.
 * TapEndingEnd unlocks the ending's gallery slot on first clear, stops all audio and loads
 * SceneTop.
 */
using UnityEngine;
using System;
using System.Collections;


public class EndingManager: MonoBehaviour {
	[HideInInspector]
	public GameDataManager GCgamedatamanager;
	[HideInInspector]
	public AudioManager GCaudiomanager;
	[HideInInspector]
	public TalkingFrameManager GCtalkingframemanager;
	[SerializeField]
	private GameObject PanelObj;

	private GameObject goEndParentPanel;	//エンディング用に親パネル
	private UISprite uisEndParentPanel;
	private GameObject goBg;
	private UISprite uisBg;
	private GameObject goMoji_1;
	private UISprite uisMoji_1;
	private GameObject goMoji_2;
	private UISprite uisMoji_2;
	/// <summary>
	/// Copied from stEndType in Start and read by EndFrameTap; any value other than "Bad", "Normal"
	/// or "Happy" matches no case, so no dialogue or panel starts.
	/// </summary>
	private string EndType;
	[SerializeField]
	private AudioClip BGM_END0;
	[SerializeField]
	private AudioClip BGM_END0_1;
	[SerializeField]
	private AudioClip BGM_END1;
	[SerializeField]
	private AudioClip BGM_END2;
	[SerializeField]
	private AudioClip BGM_END3;
	[SerializeField]
	private AudioClip SE_END0;

	////////////////////////////////
	private void Awake() {
		InitGetClass();
	}
	private void InitGetClass() {
		// GameDataManager and AudioManager come from the object tagged AppManager, while
		// TalkingFrameManager must sit on this same object.
		GCgamedatamanager = GameObject.FindGameObjectWithTag("AppManager").GetComponent<GameDataManager>();
		GCaudiomanager = GameObject.FindGameObjectWithTag("AppManager").GetComponent<AudioManager>();
		GCtalkingframemanager = GetComponent<TalkingFrameManager>();
	}
	private void TapEndingEnd() {
		// Bad, Normal and Happy map to gallery slots 0, 1 and 2, and only a first unlock sets
		// GalleryOpenFlg; e.g. GalleryData "100" with Normal turns slot 1 from '0' to '1', saving
		// "110".
		EndType = GCgamedatamanager.stEndType;
		switch(EndType) {
		case "Bad":if(GCgamedatamanager.ReturnGameOnlyData("GalleryData",0) == '0') {
					GCgamedatamanager.SAVEGameDate("GalleryData", 0, '1');
					GCgamedatamanager.GalleryOpenFlg = true;
				} break;
		case "Normal":if(GCgamedatamanager.ReturnGameOnlyData("GalleryData",1) == '0') {
					GCgamedatamanager.SAVEGameDate("GalleryData", 1, '1');
					GCgamedatamanager.GalleryOpenFlg = true;
				} break;
		case "Happy":if(GCgamedatamanager.ReturnGameOnlyData("GalleryData",2) == '0') {
					GCgamedatamanager.SAVEGameDate("GalleryData", 2, '1');
					GCgamedatamanager.GalleryOpenFlg = true;
				} break;
		}
		// Audio is stopped before the scene change so ending music does not carry into SceneTop.
		GCaudiomanager.StopALLAusio();
		AppMainManager.AppLoadScene("SceneTop");
	}
	////////////////////////////////
	private void Start() {
		EndType = GCgamedatamanager.stEndType;
		// Every ending opens with BGM_END0 at volume 0.9, looping, and starts the dialogue at its
		// own first index: 1, 10 or 17.
		GCaudiomanager.PlayBGM(BGM_END0 , 0.9f , true);
		switch(EndType) {
		case "Bad":GCtalkingframemanager.StartTalking(1);break;
		case "Normal":GCtalkingframemanager.StartTalking(10);break;
		case "Happy":GCtalkingframemanager.StartTalking(17);break;
		}
	}
	/// <summary>フレームをタップした</summary>
	private void EndFrameTap() {
		// The switch below reads ReturnTextIndex after FrameTap has handled the tap.
		GCtalkingframemanager.FrameTap();
		switch(EndType) {
		// The last case of each branch (9, 16, 53) builds that ending's panel and plays its own
		// music; earlier cases stop or change the music, or restart the dialogue at a given index.
		case "Bad":switch(GCtalkingframemanager.ReturnTextIndex) {
				case 4:
					GCtalkingframemanager.StartTalking(5);
					break;
				case 8:
					GCaudiomanager.StopBGM();
					break;
				case 9:
					ObjectInstanceStart("Ending/End2BAD");
					GCaudiomanager.PlayBGM( BGM_END1 , 1f , true);
					break;
			} break;
		case "Normal":switch(GCtalkingframemanager.ReturnTextIndex) {
			case 13:
					GCaudiomanager.PlayBGM( BGM_END0_1 , 1f , true);
					break;
				case 15:
					GCaudiomanager.StopBGM();
					break;
				case 16:
					ObjectInstanceStart("Ending/End3Normal");
					GCaudiomanager.PlayBGM( BGM_END2 , 1f , true);
					break;
			} break;
		case "Happy":switch(GCtalkingframemanager.ReturnTextIndex) {
				case 20:
					GCtalkingframemanager.StartTalking(21);
					break;
				case 24:
					GCaudiomanager.StopBGM();
					break;
				case 26:
					GCaudiomanager.PlayBGM( BGM_END0 , 0.9f , true);
					break;
				case 40:
					GCaudiomanager.StopBGM();
					break;
				case 42:
					GCaudiomanager.PlayBGM( BGM_END0 , 0.9f , true);
					break;
				case 43:
					GCtalkingframemanager.StartTalking(44);
					break;
				case 52:
					GCaudiomanager.StopBGM();
					GCaudiomanager.PlaySE( SE_END0 );
					break;
				case 53:
					ObjectInstanceStart("Ending/End4Happy");
					GCaudiomanager.PlayBGM( BGM_END3 , 1f , true);
					break;
			} break;
		}
	}
	////////////////////////////////
	private void OnDestroy() {
		// Removes the ending panel that ObjectInstanceStart created under PanelObj.
		Destroy(goEndParentPanel);
		goEndParentPanel = null;
	}
	/// <summary>ゲーム下画面パネルUI表示処理</summary>
	private void ObjectInstanceStart(string ResLoadName ) {
		GCtalkingframemanager.EndTalking();
		// Game buttons stay off until the "AnimeEnd" stage of EndAnime turns them back on.
		AppMainManager.MsGameButtonFlg(false);
		// The prefab needs a UISprite on its root and children ChildPanel/Bg, ChildPanel/Moji_1
		// and ChildPanel/Moji_2; if a path is missing, FindChild returns null and reading
		// .gameObject throws.
		goEndParentPanel = Instantiate(Resources.Load(ResLoadName)) as GameObject;
		goEndParentPanel.transform.parent = PanelObj.transform;
		goEndParentPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
		goEndParentPanel.transform.localScale = new Vector3(1, 1, 1);
		uisEndParentPanel = goEndParentPanel.GetComponent<UISprite>();
		// The 0.3 grey matches the "from" value of the ColorChange stage, so the brightening
		// starts without a jump.
		uisEndParentPanel.color = new Color(0.3f, 0.3f, 0.3f);
		goBg = goEndParentPanel.transform.FindChild("ChildPanel/Bg").gameObject;
		uisBg = goBg.GetComponent<UISprite>();
		uisBg.color = new Color(0.3f, 0.3f, 0.3f);
		goMoji_1 = goEndParentPanel.transform.FindChild("ChildPanel/Moji_1").gameObject;
		// Moji_1 starts below the panel at local y -750, and the Scroll stage moves it up to 845.
		goMoji_1.transform.localPosition = new Vector3(0f, -750f, 0f);
		uisMoji_1 = goMoji_1.GetComponent<UISprite>();
		goMoji_2 = goEndParentPanel.transform.FindChild("ChildPanel/Moji_2").gameObject;
		uisMoji_2 = goMoji_2.GetComponent<UISprite>();
		uisMoji_2.alpha = 0;
		// Moji_2 stays hidden and fully transparent until the AlphaChange stage.
		goMoji_2.SetActive(false);

		EndAnime("Scroll");
	}
	///////////////////////////////
	private void EndAnime(string Type) {
		//iTween
		Hashtable param = new Hashtable();
		// Each stage names EndAnime on this object as its oncomplete target and passes the next
		// stage name, giving the order Scroll, ColorChange, AlphaChange, AnimeEnd.
		switch(Type) {
		case "Scroll":
			param.Add ("Time", 20);
			param.Add ("y", 845);			//y軸
			param.Add ("islocal", true);
			param.Add ("easetype" , iTween.EaseType.linear);
			param.Add ("oncomplete", "EndAnime");	//変更がすべて終ったら、EndAnimeを呼ぶ
			param.Add ("oncompleteparams", "ColorChange");
			param.Add ("oncompletetarget", this.gameObject);
			iTween.MoveTo (goMoji_1, param);
			break;
		case "ColorChange":
			// Once the scroll ends, Moji_1 is removed before the panel brightens.
			Destroy(goMoji_1);
			//フェード処理////////////////////////////////////////
			//HashtableでAlpha値アニメ
			param.Add("from", 0.3f);
			param.Add("to", 1f);
			param.Add ("time", 0.5f);
			param.Add ("onupdate","UpdateAlphaChange");
			param.Add ("oncomplete", "EndAnime");
			param.Add ("oncompleteparams", "AlphaChange");
			param.Add ("oncompletetarget", this.gameObject);
			// ValueTo tweens a float from 0.3 to 1 and passes each step to UpdateAlphaChange on
			// this object.
			iTween.ValueTo(this.gameObject, param);
			break;
		case "AlphaChange":
			goMoji_2.SetActive(true);
			//フェード処理////////////////////////////////////////
			//HashtableでAlpha値アニメ
			param.Add("from", 0f);
			param.Add("to", 1f);
			param.Add ("time", 0.6f);
			param.Add ("onupdate","UpdateColorChange");
			param.Add ("oncomplete", "EndAnime");
			param.Add ("oncompleteparams", "AnimeEnd");
			param.Add ("oncompletetarget", this.gameObject);
			iTween.ValueTo(this.gameObject, param);
			break;
		case "AnimeEnd":AppMainManager.MsGameButtonFlg(true);break;
		}
		param = null;
	}
	/// <summary>Alpha値のアニメ</summary>
	/// <param name="value">カラー値</param>
	private void UpdateAlphaChange(float value) {
		// Sets equal red, green and blue on the panel and background sprites, lifting them from
		// the 0.3 grey to full colour.
		uisEndParentPanel.color = new Color(value, value, value);
		uisBg.color = new Color(value, value, value);
	}
	/// <summary>カラーの値のアニメ</summary>
	/// <param name="value">アルファ値</param>
	private void UpdateColorChange(float value) {
		// Fades Moji_2 in by setting its alpha from 0 to 1 in the AlphaChange stage.
		uisMoji_2.alpha = value;
	}
}
