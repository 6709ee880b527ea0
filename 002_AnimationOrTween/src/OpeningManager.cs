/*
 * Plays the title-screen opening as a chain of iTween callbacks and then loads SceneTop. Start
 * plays the first BGM and shows text step Moji1, and each step fades in (MojiAnimeStart), then
 * fades out and names the next step (MojiAnimeEnd). After Moji8 the text panel gives way to
 * CharaAnimeStart, a state machine keyed by a string in which each case starts one tween whose
 * oncomplete calls it again with the next state. WaitSerifu and WaitTimeS add timed pauses between
 * states. The Update methods are onupdate targets that copy each tweened value onto a panel's
 * alpha or clip range, so the components cached in Awake must be set before Start runs the first
 * tween.
 */
using UnityEngine;
using System.Collections;

public class OpeningManager : MonoBehaviour {

    private GameDataManager GCgamedatamanager;		//DataManager get用
	private AudioManager GCaudiomanager;			//AudioManager get用

    [SerializeField]
    private GameObject PanelObj;
    [SerializeField]
    private GameObject goMojiPanel;					//文字パネルオブジェクト
	private UIPanel uipMojiPanel;					//文字パネル13:Panel
    [SerializeField]
    private GameObject goCharaPanel;				//キャラパネルオブジェクト
	private UIPanel uipCharaPanel;					//キャラパネル14:Panel
	[SerializeField]
	private GameObject goMoji;						//文字オブジェクト
	[SerializeField]
	private GameObject goChara;						//キャラオブジェクト(Jump作成)
	private UISprite uisCharaFase;					//キャラ flaseチェンジ
    [SerializeField]
    private GameObject goHukidasi;					//吹き出し15Panel
	private UISprite uisHukidasi;
	/// <summary>
	/// Number of the next balloon sprite: SerifuKirikae shows "opread"+HukidasiCount and then adds
	/// one, so it runs from 15 to 18, and WaitSerifu stops switching once it passes 18.
	/// </summary>
	private int HukidasiCount = 15;
	[SerializeField]
	private GameObject goTitleLogo;					//タイトルロゴ
	private UIPanel uipTitleLogo;
	
	private string EndType;//終了時の分岐

    [SerializeField]
    private AudioClip BGM_OP1;
    [SerializeField]
    private AudioClip BGM_OP2;

    //データマネージャスクリプト・オーディオマネージャスクリプトをgetする
	void Awake(){
		// Caching here, in Awake, means every reference is ready before Start fires the first
		// tween.
		InitGetClass();
	}
	//end

	//スクリプトを取得する
	private void InitGetClass(){
		// Both managers are taken from the one object tagged AppManager, so that object must exist
		// in the scene when this scene loads.
		GCgamedatamanager 	= GameObject.FindGameObjectWithTag("AppManager").GetComponent<GameDataManager>();
		GCaudiomanager 		= GameObject.FindGameObjectWithTag("AppManager").GetComponent<AudioManager>();
		uipMojiPanel		= goMojiPanel.GetComponent<UIPanel>();
		uipCharaPanel		= goCharaPanel.GetComponent<UIPanel>();
		uisHukidasi			= goHukidasi.GetComponent<UISprite>();
		// The face sprite is the child named CharaFace under goChara; CharaView and SerifuKirikae
		// change only its spriteName.
		uisCharaFase		= goChara.transform.FindChild("CharaFace").GetComponent<UISprite>();
	}
	//end

	//タップ終了時
	private void TapEndingEnd(){
		// Frees unreferenced assets and loads SceneTop, the same exit the END state takes.
		Resources.UnloadUnusedAssets();
		Application.LoadLevel("SceneTop");
	}
	//end

	//初期ゲーム時の処理
	void Start () {
		// The first tune plays during the text steps; the PanelOpen state switches to BGM_OP2.
		GCaudiomanager.PlayBGM(BGM_OP1,1,false);
		MojiAnimeStart("Moji1");
	}
	//end

	//オブジェクトを生成
	private void MojiObjectInstanceStart(string SpriteName, Vector3 VecPos ){
		// Each call adds one copy of the goMoji template under the text panel, placed in
		// panel-local coordinates at scale 1.
		GameObject newObj	= Instantiate(goMoji) as GameObject;
		newObj.transform.parent				= goMojiPanel.transform;
		newObj.transform.localPosition		= VecPos;
		newObj.transform.localScale			= new Vector3(1.0f,1.0f,1.0f);
		newObj.GetComponent<UISprite> ().spriteName = SpriteName;
		newObj								= null;
	}
	//end

	//オープニング生成
	private void  MojiAnimeStart(string Type){
		Hashtable ht = new Hashtable();
		// The panel is switched off and on and its alpha reset to 0, so the lines added below
		// start invisible and only appear through the fade-in.
		goMojiPanel.SetActive (false);
		goMojiPanel.SetActive (true);
		uipMojiPanel.alpha=0.0f;
		
		// Places the sprite lines for the step, with lines in one step 50 units apart going down;
		// for example, Moji4 puts opread05, opread06 and opread07 at y 0, -50 and -100.
		switch (Type){
		case "Moji1":MojiObjectInstanceStart("opread01",new Vector3(0,0,0));break;
		case "Moji2":
			MojiObjectInstanceStart("opread02",new Vector3(0,0,0));
			MojiObjectInstanceStart("opread03",new Vector3(0,-50,0));
			break;
		case "Moji3":MojiObjectInstanceStart("opread04",new Vector3(0,0,0));break;
		case "Moji4":
			MojiObjectInstanceStart("opread05",new Vector3(0,0,0));
			MojiObjectInstanceStart("opread06",new Vector3(0,-50,0));
			MojiObjectInstanceStart("opread07",new Vector3(0,-100,0));
			break;
		case "Moji5":MojiObjectInstanceStart("opread08",new Vector3(0,0,0));break;
		case "Moji6":
			MojiObjectInstanceStart("opread09",new Vector3(0,0,0));
			MojiObjectInstanceStart("opread10",new Vector3(0,-50,0));
			break;
		case "Moji7":MojiObjectInstanceStart("opread11",new Vector3(0,0,0));break;
		case "Moji8":
			MojiObjectInstanceStart("opread12",new Vector3(0,0,0));
			MojiObjectInstanceStart("opread13",new Vector3(0,-50,0));
			break;
		}
		// Any known step fades the text panel from 0 to 1 over 2 seconds, and oncompleteparams
		// hands the current step name to MojiAnimeEnd, which works out the next one. An unknown
		// Type starts no tween, so the chain stops there.
		switch (Type){
		case "Moji1":
		case "Moji2":
		case "Moji3":
		case "Moji4":
		case "Moji5":
		case "Moji6":
		case "Moji7":
		case "Moji8":
			ht.Add("easetype",iTween.EaseType.linear);
			ht.Add("oncompleteparams",Type);
			
			ht.Add("from",0.0f);
			ht.Add("to",1.0f);
			ht.Add("time",2.0f);
			ht.Add("onupdate","UpdateAlphaChange");
			ht.Add("oncomplete","MojiAnimeEnd");
			ht.Add("oncompletetarget",gameObject);
			iTween.ValueTo(gameObject,ht);
			break;
		}
		ht=null;
	}
	//end

	//オープニング終了時
	private void  MojiAnimeEnd(string Type){
		// For Moji1 to Moji7 this switch only stores the following step as oncompleteparams; for
		// Moji8 it builds the whole 2-second fade-out that leads to CharaAnimeStart("PanelOpen").
		Hashtable ht = new Hashtable();
		switch (Type){
		case "Moji1":ht.Add("oncompleteparams","Moji2");break;
		case "Moji2":ht.Add("oncompleteparams","Moji3");break;
		case "Moji3":ht.Add("oncompleteparams","Moji4");break;
		case "Moji4":ht.Add("oncompleteparams","Moji5");break;
		case "Moji5":ht.Add("oncompleteparams","Moji6");break;
		case "Moji6":ht.Add("oncompleteparams","Moji7");break;
		case "Moji7":ht.Add("oncompleteparams","Moji8");break;
		case "Moji8":
			ht.Add("easetype",iTween.EaseType.linear);
			ht.Add("from",1.0f);
			ht.Add("to",0.0f);
			ht.Add("time",2.0f);
			ht.Add("onupdate","UpdateAlphaChange");
			ht.Add("oncomplete","CharaAnimeStart");
			ht.Add("oncompleteparams","PanelOpen");
			ht.Add("oncompletetarget",gameObject);
			iTween.ValueTo(gameObject,ht);
			break;
		}
		// For Moji1 to Moji7 the same table gets a 3-second easeInCubic fade-out whose completion
		// calls MojiAnimeStart with the stored next step; for example, Moji3 fades out and Moji4
		// starts. Moji8 is left out here because Hashtable.Add throws on a key that the first
		// switch already added.
		switch (Type){
		case "Moji1":
		case "Moji2":
		case "Moji3":
		case "Moji4":
		case "Moji5":
		case "Moji6":
		case "Moji7":
			ht.Add("easetype",iTween.EaseType.easeInCubic);
			ht.Add("from",1.0f);
			ht.Add("to",0.0f);
			ht.Add("time",3.0f);
			ht.Add("onupdate","UpdateAlphaChange");
			ht.Add("oncomplete","MojiAnimeStart");
			ht.Add("oncompletetarget",gameObject);
			iTween.ValueTo(gameObject,ht);
			break;
		}
		ht=null;
	}
	//end

	//キャラ花しセリフアニメーション開始
	private void CharaAnimeStart(string Type){
		Hashtable ht = new Hashtable();
		switch (Type){
		//オープニングの開き
		case "PanelOpen":
			// The text panel is destroyed at this point, so nothing after PanelOpen may drive
			// uipMojiPanel through UpdateAlphaChange.
			Destroy(goMojiPanel);
			GCaudiomanager.PlayBGM(BGM_OP2,1,false);
			goCharaPanel.SetActive(true);
			ht.Add("oncompleteparams","CharaView");
			// The tweened value is the clip height: UpdatePanelOpen keeps the width at 640 and
			// grows the height from 380 to 1136 over 0.25 seconds, opening the character panel.
			ht.Add("from",380);
			ht.Add("to",1136);
			ht.Add("time",0.25f);
			ht.Add("easetype",iTween.EaseType.linear);
			ht.Add("onupdate","UpdatePanelOpen");
			ht.Add("oncomplete","CharaAnimeStart");
			ht.Add("oncompletetarget",gameObject);
			iTween.ValueTo(gameObject,ht);						
			break;
		//キャラ表示
		case "CharaView":
			// Removes the bg and Chara children of PanelObj, sets the first face, and lowers the
			// character to local y -10 in 0.1 seconds, the resting height that CharaJump2 returns
			// to.
			Destroy(PanelObj.transform.FindChild("bg").gameObject);
			Destroy(PanelObj.transform.FindChild("Chara").gameObject);
			uisCharaFase.spriteName = "partner_face9";		
			ht.Add("Time",0.1f);
			ht.Add("y",-10);
			ht.Add("x",0);
			ht.Add("islocal",true);
			ht.Add("easetype",iTween.EaseType.linear);
			ht.Add("oncomplete","CharaAnimeStart");
			ht.Add("oncompleteparams","SerifuView");
			ht.Add("oncompletetarget",gameObject);
			iTween.MoveTo(goChara,ht);
			break;
		//セリフ表示
		case "SerifuView":
			// The balloon pops in: it scales to 1.1 in 0.15 seconds, then SerifuView2 settles it
			// back to 1 and hands over to WaitSerifu.
			goHukidasi.SetActive(true);
			ht.Add("Time",0.15f);
			ht.Add("y",1.1f);
			ht.Add("x",1.1f);
			ht.Add("islocal",true);
			ht.Add("easetype",iTween.EaseType.linear);
			ht.Add("oncomplete","CharaAnimeStart");
			ht.Add("oncompleteparams","SerifuView2");
			ht.Add("oncompletetarget",gameObject);
			iTween.ScaleTo(goHukidasi,ht);
			break;
		//セリフ増加
		case "SerifuView2":
			ht.Add("Time",0.15f);
			ht.Add("y",1f);
			ht.Add("x",1f);
			ht.Add("islocal",true);
			ht.Add("easetype",iTween.EaseType.linear);
			ht.Add("oncomplete","WaitSerifu");
			ht.Add("oncompletetarget",gameObject);
			iTween.ScaleTo(goHukidasi,ht);
			break;
		//キャラ跳ねる１
		case "CharaJump1":
			// CharaJump1 and CharaJump2 make a 10-unit hop, going up to y 0 in 0.1 seconds and
			// back down to -10 in 0.1 seconds. CharaJump2 sets no oncomplete, so the jump branch
			// ends there.
			ht.Add("Time",0.1f);
			ht.Add("y",0);
			ht.Add("x",0);
			ht.Add("islocal",true);
			ht.Add("easetype",iTween.EaseType.linear);
			ht.Add("oncomplete","CharaAnimeStart");
			ht.Add("oncompleteparams","CharaJump2");
			ht.Add("oncompletetarget",gameObject);
			iTween.MoveTo(goChara,ht);
			break;
		//キャラ跳ねる２
		case "CharaJump2":
			ht.Add("Time",0.1f);
			ht.Add("y",-10);
			ht.Add("x",0);
			ht.Add("islocal",true);
			ht.Add("easetype",iTween.EaseType.linear);
			iTween.MoveTo(goChara,ht);
			break;
		//セリフ切り替え
		case "SerifuKirikae":
			// The balloon restarts at 0.8 scale and grows to 1 while its sprite changes; counts
			// 15, 16, 17 and 18 pick faces partner_face3, partner_face2, partner_face7 and
			// partner_face6.
			goHukidasi.transform.localScale=new Vector3(0.8f,0.8f,1);
			uisHukidasi.spriteName = "opread"+HukidasiCount;
			switch(HukidasiCount){
			case 15:uisCharaFase.spriteName = "partner_face3";break;
			case 16:uisCharaFase.spriteName = "partner_face2";break;
			case 17:uisCharaFase.spriteName = "partner_face7";break;
			case 18:uisCharaFase.spriteName = "partner_face6";break;
			}
			HukidasiCount++;
			ht.Add("Time",0.15f);
			ht.Add("y",1f);
			ht.Add("x",1f);
			ht.Add("islocal",true);
			ht.Add("easetype",iTween.EaseType.linear);
			ht.Add("oncomplete","WaitSerifu");
			ht.Add("oncompletetarget",gameObject);
			iTween.ScaleTo(goHukidasi,ht);
			break;
		//待機
		case "Wait":
			// The coroutine is started by name, which runs the pause and then the logo.
			StartCoroutine("WaitTimeS");
			break;
		//ロゴ表示
		case "LogoView":
			// The logo is created before its tween starts, so uipTitleLogo is set by the first
			// UpdateAlphaLogo call.
			LogoObjectInstanceStart();
			ht.Add("easetype",iTween.EaseType.linear);
			ht.Add("from",0.0f);
			ht.Add("to",1.0f);
			ht.Add("time",2.0f);
			ht.Add("onupdate","UpdateAlphaLogo");
			ht.Add("oncomplete","CharaAnimeStart");
			ht.Add("oncompleteparams","END");
			ht.Add("oncompletetarget",gameObject);
			iTween.ValueTo(gameObject,ht);			
			break;
		//オープニング終了
		case "END":
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("SceneTop");
			break;
		}
		ht=null;
	}
	//end

	//待機時間
	IEnumerator WaitSerifu () {
		// Holds each balloon for 2.4 seconds, then starts the hop and the next balloon in the same
		// frame. For example, the first pass at count 15 shows opread15; after opread18 the count
		// is 19, and the next pass goes to Wait.
		float WaitTime =2.4f;
		yield return new WaitForSeconds(WaitTime);
		if(HukidasiCount <= 18){
			CharaAnimeStart("CharaJump1");
			CharaAnimeStart("SerifuKirikae");
		}
		else{
			CharaAnimeStart("Wait");
		}
	}
	//end
	
	IEnumerator WaitTimeS () {
		float WaitTime =0.7f;
		// Frees assets before the 0.7-second pause, then shows the logo.
		Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(WaitTime);
		CharaAnimeStart("LogoView");
	}
	//オブジェクトを生成
	private void LogoObjectInstanceStart(){
		// The logo copy is parented to PanelObj at the origin with scale 1, and its UIPanel is
		// kept as the target of the alpha fade.
		GameObject newObj	= Instantiate(goTitleLogo) as GameObject;
		newObj.transform.parent				= PanelObj.transform;
		newObj.transform.localPosition		= new Vector3(0,0,0);
		newObj.transform.localScale			= new Vector3(1.0f,1.0f,1.0f);
		uipTitleLogo=newObj.GetComponent<UIPanel>();
		newObj								= null;
	}
	//end

	//パネル開きの更新
	private void UpdatePanelOpen(float value){
		// Receives the 380-to-1136 value from the PanelOpen tween.
		uipCharaPanel.clipRange=new Vector4(0, 0, 640, value);	
	}
	//end

	//文字パネルのアルファ更新
	private void UpdateAlphaChange(float value){
		// Shared by every text fade-in and fade-out, since all of them target the same panel.
		uipMojiPanel.alpha=value;	
	}
	//end

	//Opt仕様変更
	private void UpdateAlphaLogo(float value){
		uipTitleLogo.alpha=value;	
	}
	//end

	//色変更の更新
	private void UpdateColorChange(float value){
	}
	//end
}
