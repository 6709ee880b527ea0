/*
 * Runs one puzzle stage: tap handlers receive the name of the touched object and check which
 * inventory item is selected. Gem sockets are stored as strings that hold the placed item's name,
 * and prefabs or sprites are swapped to match. Filling both sockets of a pair starts a
 * locked-input tween chain. ExitAnimation moves a door, its oncomplete calls
 * DoorOpenAnimeShake("Shake"), and that shake calls it again with "End", which sets EscapeFlg and
 * re-enables buttons. ExitDoorClick only acts once that flag is set. The box in View0 opens only
 * after the saved plate collection is complete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//コフィンのパネル 
public class Stage10Controller : ClassSetting
{
	/// <summary>
	/// Socket state: empty means the socket is empty; otherwise it holds the item name placed
	/// there, so tapping the socket can hand that exact item back through baseItemGet.
	/// </summary>
	private string Stvi1GreenEyeL = string.Empty;
	private string Stvi1GreenEyeR = string.Empty;
	/// <summary>
	/// Set to "Left" or "Right" by vi3AnubisTouch and read by vi3AnubisZoomTouch to pick which
	/// socket pair a zoom tap edits; while still empty, zoom taps change nothing.
	/// </summary>
	private string boAnubisDirections = string.Empty;
	private string Stvi3GreenEyeL = string.Empty;
	private string Stvi3GreenEyeR = string.Empty;
	/// <summary>
	/// The left red Anubis socket starts filled with Item2, so taking it out gives the player that
	/// item.
	/// </summary>
	private string Stvi3RedEyeL = "Item2";
	private string Stvi3RedEyeR = string.Empty;
	
	[SerializeField] private GameObject goPanelObj;
	[SerializeField] private GameObject goZoomObj;
	[SerializeField] private GameObject govi0TreBox2;
	[SerializeField] private UIAtlas uiaStage10Atlas;
	[SerializeField] private GameObject govi1Sphinx2;

	/// <summary>
	/// Cached in Awake; their atlas and sprite name are swapped to show or hide a placed gem.
	/// </summary>
	private UISprite uisvi1GreenEyeL;
	private UISprite uisvi1GreenEyeR;
	
	/// <summary>
	/// Once true, every sphinx tap returns at once, so the View1 door opens only once.
	/// </summary>
	private bool ViDoorOpenFlg = false;		//FALSE=扇未開・TRUE=扇開放
	/// <summary>
	/// Guards the View3 door so its animation starts only once, even though both red sockets stay
	/// filled.
	/// </summary>
	private bool Vi3DoorOpenFlg = false;	//FALSE=扉未開・TRUE=扉開放
	private bool boPlateCompFlg = false;	//FALSE=プレート未回収・TRUE=プレート回収完了
	/// <summary>
	/// Set once when both green Anubis sockets are filled; it also gates the open-box drawing in
	/// View0.
	/// </summary>
	private bool boPlareBreak = false;		//ジェム回収状態
	
	[SerializeField] private AudioClip SE_SetItem1;			//effe_slide
	[SerializeField] private AudioClip SE_ItemDiscovery;	//itemget
	[SerializeField] private AudioClip SE_st10CoffinBreak;	//ガラス割れる音
	[SerializeField] private AudioClip SE_StoneDrag;		//アヌビス像片手で押す音(ズザザーッて感じに)
	[SerializeField] private AudioClip SE_st10_CandyGet;	//キャンディ発見
	
	void Awake()
	{
		//セッティングサブルーチン
		InitClassSetting();

		//ステージごと情報
		GCgamedatamanager.ReturnNowStageNo = "10";	//現在ステージ番号:10
		GCgamedatamanager.ReturnNextStageNo = "01";	//次ステージ番号:01

		// View1 is switched on only while the sphinx eye sprites are looked up, then View0 is left
		// as the visible view at start.
		goPanelObj.transform.FindChild("View0").gameObject.SetActive(false);
		goPanelObj.transform.FindChild("View1").gameObject.SetActive(true);

		//視点初期化
		uisvi1GreenEyeL = govi1Sphinx2.transform.FindChild("vi1GreenEyeL").GetComponent<UISprite>();
		uisvi1GreenEyeR = govi1Sphinx2.transform.FindChild("vi1GreenEyeR").GetComponent<UISprite>();
		
		goPanelObj.transform.FindChild("View1").gameObject.SetActive(false);
		goPanelObj.transform.FindChild("View0").gameObject.SetActive(true);
	}
	
	void Start()
	{
		// Reads the saved gallery data once so vi0TreBox1Touch can tell whether the box may open;
		// GetPlate refreshes it.
		boPlateCompFlg = PlateCheck ();
	}
	
	#region 扉・リアクション

	//脱出する
	private void ExitDoorClick(string EndType)
	{
		//扉ボタン
		if(GCgamemanager.EscapeFlg)
		{
			//進めるをONにする
			GCgamedatamanager.SAVEGameDate("StageData",9,'1');
			//リセットフラグON
			GCgamedatamanager.GameOneClear = true;
			
			//画面切替
			switch(EndType)
			{
				// Any EndType other than "Normal" or "Bad" loads no scene, but the save and asset
				// unload still run.
				case "Normal":
					GCgamedatamanager.stEndType = "Normal";
					Application.LoadLevel("SceneEnding");
				break;	
				
				case "Bad":
					// Holding C_Item[8] turns a bad ending into the happy one.
					if(GCitemmanager.C_Item[8].boGetFlg)
					{
						GCgamedatamanager.stEndType = "Happy";
						Application.LoadLevel("SceneEnding");
					}
						else
					{
						GCgamedatamanager.stEndType = "Bad";
						Application.LoadLevel("SceneEnding");	
					}
					
				break;	
			}
			
			//未使用アセットの削除
			Resources.UnloadUnusedAssets();
		}
	}
	
	//次画面遷移メソッド
	private void ExitAnimation(string Type)
	{
		//ボタン押せないようにする
		AppMainManager.MsGameButtonFlg(false);

		//ズームを終了する
		GCzoommanager.BaseZoomALLEnd();
		goZoomObj.SetActive(false);
		//アイテムチェック全解除
		GCitemmanager.baseIconItemALLChoiceOff();
		//アニメしてる時は吹き出し消す
		GCtalkingframemanager.EndTalking();
		
		// iTween options; the oncomplete entries make the tween call back a method on this object
		// with the given parameter.
		Hashtable args = new Hashtable();
		//次画面遷移Animation
		switch(Type)
		{
			// Moves the sphinx to local y 365 over 3 seconds, then chains into the shake. Buttons
			// disabled above are re-enabled only at the chain's "End" step, so any other Type
			// leaves input off.
			case "View1Door":
				//判定ON
				goPanelObj.transform.FindChild("View1/vi1Sphinx1").GetComponent<BoxCollider>().enabled = true;
				//動作
				args.Add("Time",3);
				args.Add("y",365);
				args.Add("islocal", true);
				args.Add("easetype",iTween.EaseType.easeInBack);
				args.Add("oncomplete", "DoorOpenAnimeShake");
				args.Add("oncompleteparams","Shake");
				args.Add("oncompletetarget", gameObject);
				iTween.MoveTo(govi1Sphinx2, args);
	
				//SE修正
				GCaudiomanager.StopSE();
				GCaudiomanager.PlaySE( GCgamemanager.SE_DoorOpen );
				
				break;
				
			// Same chain as View1Door, but it moves View3's Door child to local y 430.
			case "View3Door":
				//判定ON
				goPanelObj.transform.FindChild("View3").GetComponent<BoxCollider>().enabled = true;
				GameObject JsVi3DoorAnime = goPanelObj.transform.FindChild("View3/Door").gameObject;
				args.Add("Time", 3);
				args.Add("y", 430);
				args.Add("islocal", true);
				args.Add("easetype", iTween.EaseType.easeInBack);
				args.Add("oncomplete","DoorOpenAnimeShake");
				args.Add("oncompleteparams", "Shake");
				args.Add("oncompletetarget", gameObject);
				iTween.MoveTo(JsVi3DoorAnime, args);

				//SE修正
				GCaudiomanager.StopSE();
				GCaudiomanager.PlaySE( GCgamemanager.SE_DoorOpen );
				
				break;
		}//END switch
		args = null;
	}
	
	//扉揺らすAnime
	private void DoorOpenAnimeShake(string Type)
	{
		Hashtable args = new Hashtable();
		switch(Type)
		{
			// Shakes the whole panel by 0.01 on x for 1 second, then calls this method again with
			// "End".
			case "Shake":
				args.Add("Time", 1);
				args.Add("x", .01f);
				args.Add("islocal", true);
				args.Add("easetype", iTween.EaseType.linear);
				args.Add("oncomplete", "DoorOpenAnimeShake");
				args.Add("oncompleteparams", "End");
				args.Add("oncompletetarget", gameObject);
				iTween.ShakePosition(goPanelObj, args);
				//SE修正
				GCaudiomanager.StopSE();
				GCaudiomanager.PlaySE( GCgamemanager.SE_DoorShake );
				break;
				
			case "End":
				// Lets ExitDoorClick proceed from now on.
				GCgamemanager.EscapeFlg = true;
				//ボタン押せるようにする
				AppMainManager.MsGameButtonFlg(true);
			break;
		}
		args = null;
	}
	#endregion
	
	#region Stage10 Choice処理

	//箱1タッチ処理（腕乗せる所の右側）
	private void vi0TreBox1TouchAnime(string Type)
	{
		Hashtable args = new Hashtable();

		// Chain: "Open" slides the box to x -390 over 1 second, "alpha" starts the fade coroutine,
		// the coroutine destroys the box and calls "Chandy", the candy tween ends in "End", and
		// that re-enables the buttons vi0TreBox1Touch disabled.
		switch(Type)
		{
			case "Open":
				//アニメに合わせてSE追加
				GCaudiomanager.PlaySE(SE_StoneDrag);
			
				args.Add("Time",1);
				args.Add("x",-390);
				args.Add("islocal",true);
				args.Add("oncomplete", "vi0TreBox1TouchAnime");
				args.Add("oncompleteparams", "alpha");
				args.Add("oncompletetarget", gameObject);
				iTween.MoveTo(govi0TreBox2,args);
			break;
			
			case "alpha":
				StartCoroutine("TreBox2AlphaAnime");
			break;
			
			case "Chandy":
				//safe プレハブからインスタンスを作って親を決める
				GameObject JsVi0GoChaTreIcon = (GameObject) Instantiate(Resources.Load("StageObj/st10/Vi0ItemCandy")) as GameObject;
				JsVi0GoChaTreIcon.transform.parent = goPanelObj.transform.FindChild("View0").transform ;
				// The candy prefab starts at local y -340 under View0 and rises to y 0 over 3
				// seconds.
				JsVi0GoChaTreIcon.transform.localPosition = new Vector3(0,-340,0) ;
				JsVi0GoChaTreIcon.transform.localScale = new Vector3(1,1,1) ;
				
				//SE修正
				GCaudiomanager.StopSE();
				GCaudiomanager.PlaySE(SE_st10_CandyGet);
				
				args.Add("Time",3);
				args.Add("y",0);
				args.Add("islocal",true);
				args.Add("easetype",iTween.EaseType.linear);
				args.Add("oncomplete", "vi0TreBox1TouchAnime");
				args.Add("oncompleteparams", "End");
				args.Add("oncompletetarget", gameObject);
				iTween.MoveTo(JsVi0GoChaTreIcon, args);
			break;
			
			case "End":
				//ボタン押せるようにする
				AppMainManager.MsGameButtonFlg(true);
			break;
		}//END switch
		args = null;
	}
	
	//箱が消えながら動く（コルーチン）
	private IEnumerator TreBox2AlphaAnime()
	{
		UISprite uisObj = govi0TreBox2.GetComponent<UISprite>();
		float WaitTime = 0.1f;
		do
		{
			// The step grows with Time.time (seconds since startup): 10 seconds in, each
			// 0.1-second tick removes 0.3. The do-while body runs at least once, and the loop
			// continues while alpha is zero or more.
			uisObj.alpha -= Time.time * 0.03f;
			yield return new WaitForSeconds (WaitTime);
		}
		while(uisObj.alpha >=  0);	

		// Alphaが0未満になったらObjectを削除する
		// ここで次の動作へいく
		Destroy (govi0TreBox2);
		//条件クリヤー（箱の下開けてます初期）
		vi0TreBox1TouchAnime("Chandy");
	}

	//エジプトが消えたら動くコルーチンタイマー（アヌビス）
	private IEnumerator Vi0TreBoxAnaAnime()
	{
		//ズームを終了する
		GCzoommanager.BaseZoomALLEnd();
		// Runs after both green Anubis sockets fill: it closes the zoom, plays the break sound and
		// waits 0.5 seconds. Then it starts talk 10 and re-enables the buttons that
		// vi3AnubisZoomTouch disabled.
		goZoomObj.SetActive(false);
		//アイテムチェック全解除
		GCitemmanager.baseIconItemALLChoiceOff();
		//SE修正
		GCaudiomanager.PlaySE(SE_st10CoffinBreak);
		//しばらくWAIT
		yield return new WaitForSeconds(0.5f);
		
		//発話リンク
		GCtalkingframemanager.StartTalking(10);
		
		//ボタン押せるようにする
		AppMainManager.MsGameButtonFlg(true);
	}

	
	//プレートをコレクション回収済みかのみチェック
	private bool PlateCheck()
	{
		// Characters 0, 1, 3, 4 and 5 must all be '1'; index 2 is not checked. A string shorter
		// than six characters makes the indexing throw.
		string c = GCgamedatamanager.ReturnGameData("GalleryData");
		if(c[0] == '1' && 
		   c[1] == '1' && 
		   c[3] == '1' && 
		   c[4] == '1' && 
		   c[5] == '1')
		{
			return true;
		}
		else
			return false;
	}
	
	//プレートをコレクションゲッドしたとき
	public void GetPlate(int Index)
	{
		//発話リンク
		GCtalkingframemanager.StartTalking(18);
		//プレートを＆ギャラリーを获得したぜ
		GCgamedatamanager.SAVEGameDate("GalleryData",Index - 1,'1');
		GCgamedatamanager.GalleryOpenFlg = true;
		
		//自分を削除とプレートのズームを表示
		Destroy(goPanelObj.transform.FindChild("View0/vi0Plare(Clone)").gameObject);
		GCzoommanager.BaseZoomStart("StageObj/st10/ZoomItemPlate6",100,true);
		
		//プレート回収チェック
		boPlateCompFlg = PlateCheck();
	}

	/// <summary>
	/// Rebuilds View3's gem objects from the four Anubis socket strings.
	/// </summary>
	private void HideObjPracticePlsy()
	{
		//アヌビスオブジェクト再格納
		vi3AnubisViewSeting();
	}

	private void HideObjPracticeArg(string ActionType)
	{
		switch (ActionType)
		{
			case "AnubisuZoomEnd":
			// Talk 20 is scheduled only while both red sockets are empty.
			if(string.Empty == Stvi3RedEyeL && string.Empty == Stvi3RedEyeR)
				StartCoroutine("IEAnubisuZoom");
				break;
		}
	}

	private IEnumerator IEAnubisuZoom()
	{
		float WaitTime = 0.2f;
		yield return new WaitForSeconds(WaitTime);
		GCtalkingframemanager.StartTalking(20);
	}

	#endregion
	
	#region Stage10 Touch処理
	//箱ボックス1
	private void vi0TreBox1Touch()
	{
		// Until the plate collection is complete, the box only starts talk 9.
		if(boPlateCompFlg)
		{
			//ボタン押せないようにする
			AppMainManager.MsGameButtonFlg(false);
		
			vi0TreBox1TouchAnime("Open");
		}
		else
		{
			GCtalkingframemanager.StartTalking(9);
		}
	}

	//視点１スフィンクス処理
	private void vi1SphinxTouch(string ActionType)
	{
		if(ViDoorOpenFlg)
			return;

		switch (ActionType)
		{
			// The sphinx is replaced by a red eye only while C_Item[3] is selected.
			case "vi1Sphinx3":
				//アイテム４（水晶ドクロを持っている場合）
				if(GCitemmanager.C_Item[3].boChoiceFlg == true)
				{
					//SE修正
					GCaudiomanager.PlaySE(SE_ItemDiscovery);

					//スフィンクス消して
					Destroy(govi1Sphinx2.transform.FindChild("vi1Sphinx3").gameObject);
					//レッドアイインスタンス作成
					GCgamemanager.ObjectInstanceStart("StageObj/st10/vi1RedEye",govi1Sphinx2.transform);

				}// END if
				else 	//駄目な時
				{
					GCtalkingframemanager.StartTalking(11);
				}// END else
				
			break;
			
			case "vi1RedEye":
				//アイテム１を持つ
				bool ret = GCitemmanager.baseItemGet("Item1");
				
				// If the item cannot be taken, the method returns before the door check below.
				if (!ret)
					return;

				//レッドアイ削除
				Destroy(govi1Sphinx2.transform.FindChild("vi1RedEye(Clone)").gameObject);
				//グリーンアイ表示
				govi1Sphinx2.transform.FindChild("vi1GreenEyeL").gameObject.SetActive(true);
				// Showing both green sockets makes the two vi1GreenEye cases reachable.
				govi1Sphinx2.transform.FindChild("vi1GreenEyeR").gameObject.SetActive(true);
			break;
			
			case "vi1GreenEyeL":
				if(string.Empty == Stvi1GreenEyeL)
				{
					// An empty socket accepts C_Item[6] as Item3 or C_Item[7] as Item4. If both
					// are selected, Item4 wins because it is checked last. The item leaves the
					// inventory and the socket sprite appears.
					if(GCitemmanager.C_Item[6].boChoiceFlg || GCitemmanager.C_Item[7].boChoiceFlg)
					{
						//SE修正
						GCaudiomanager.PlaySE(SE_SetItem1);
					
						//アイテム選択で違う宝石の指定
						if(GCitemmanager.C_Item[6].boChoiceFlg == true)
						{
							Stvi1GreenEyeL = "Item3";
						}
						if(GCitemmanager.C_Item[7].boChoiceFlg == true)
						{
							Stvi1GreenEyeL = "Item4";
						}
					
						GCitemmanager.baseIconItemDelete(Stvi1GreenEyeL);
						uisvi1GreenEyeL.atlas = uiaStage10Atlas;
						uisvi1GreenEyeL.spriteName="stg10_bg3_greeneye1";
					}
				}
				else if(string.Empty != Stvi1GreenEyeL)
				{
					// A filled socket returns its stored item on tap; if baseItemGet refuses, the
					// socket keeps it.
					if(!GCitemmanager.baseItemGet(Stvi1GreenEyeL))
						return;
					
					Stvi1GreenEyeL = string.Empty;
					uisvi1GreenEyeL.atlas = null;
					uisvi1GreenEyeL.spriteName="";
				}

			break;
			
			case "vi1GreenEyeR":
				// Mirrors the left socket, with its own sprite name.
				if(string.Empty == Stvi1GreenEyeR)
				{
					if(GCitemmanager.C_Item[6].boChoiceFlg || GCitemmanager.C_Item[7].boChoiceFlg)
					{
						//SE修正
						GCaudiomanager.PlaySE(SE_SetItem1);
					
						//アイテム選択で違う宝石の指定
						if(GCitemmanager.C_Item[6].boChoiceFlg == true)
						{
							Stvi1GreenEyeR = "Item3";
						}
						if(GCitemmanager.C_Item[7].boChoiceFlg == true)
						{
							Stvi1GreenEyeR = "Item4";
						}
					
						GCitemmanager.baseIconItemDelete(Stvi1GreenEyeR);
						uisvi1GreenEyeR.atlas = uiaStage10Atlas;
						uisvi1GreenEyeR.spriteName="stg10_bg3_greeneye2";
					}
				}
				else if(string.Empty != Stvi1GreenEyeR)
				{
					if(!GCitemmanager.baseItemGet(Stvi1GreenEyeR))
						return;
					
					Stvi1GreenEyeR = string.Empty;
					uisvi1GreenEyeR.atlas = null;
					uisvi1GreenEyeR.spriteName="";
				}
			break;
		}//END switch
		
		// Checked after every handled tap: both green sockets filled locks the sphinx and opens
		// the View1 door.
		if(string.Empty != Stvi1GreenEyeR && string.Empty != Stvi1GreenEyeL )
		{
			ViDoorOpenFlg = true;
			
			//次の画面遷移処理
			ExitAnimation("View1Door");
		}
	}
	
	//視点３アヌビス処理操作一覧
	private void vi3AnubisTouch(string ActionType)
	{
		switch (ActionType)
		{
			// Opens the zoom at 50 and re-adds the gem overlays for already-filled sockets, so the
			// zoom shows the current state of this side.
			case "vi3StandL":
				//どの部位を取るかの判定用
				boAnubisDirections = "Left";
				
				GCzoommanager.BaseZoomStart("StageObj/st10/Vi3ZoomAnubis",50,true);
				//アヌビス左目（青目線）何かを埋め込み式処理
				if(string.Empty != Stvi3GreenEyeL)
				{
					GCgamemanager.ObjectInstanceStart("StageObj/st10/Vi3ZoomGreenEye",goZoomObj.transform);
				}
				
				//赤目線
				if(string.Empty != Stvi3RedEyeL)
				{
					GCgamemanager.ObjectInstanceStart("StageObj/st10/Vi3ZoomRedEye",goZoomObj.transform);
				}
			break;
			
			case "vi3StandR":
				//どの部位を取るかの判定用
				boAnubisDirections = "Right";
				
				GCzoommanager.BaseZoomStart("StageObj/st10/Vi3ZoomAnubis",50,true);
				//アヌビス右目（青目線）
				if(string.Empty != Stvi3GreenEyeR)
				{
					GCgamemanager.ObjectInstanceStart("StageObj/st10/Vi3ZoomGreenEye",goZoomObj.transform);
				}
				
				//赤目線
				if(string.Empty != Stvi3RedEyeR)
				{
					GCgamemanager.ObjectInstanceStart("StageObj/st10/Vi3ZoomRedEye",goZoomObj.transform);
				}
			break;
		}
		
	}

	//視点３アヌビス、ズームした先の処理
	private void vi3AnubisZoomTouch(string ActionType)
	{
		// Both sides use the same rules. Green sockets accept C_Item[6] as Item3 or C_Item[7] as
		// Item4, and red sockets accept C_Item[4] as Item1 or C_Item[5] as Item2. In each pair the
		// second index wins when both are selected. Tapping a filled socket takes the item back
		// and removes the overlay clone.
		if( "Left" == boAnubisDirections )	//左向き(Zoomだと右画像が出る）
 		{
			switch (ActionType)
			{
				case "Vi3ZoomGreenEye":
					if(string.Empty == Stvi3GreenEyeL)
					{
						//アイテムの選択途中ならば
						if(GCitemmanager.C_Item[6].boChoiceFlg == true || GCitemmanager.C_Item[7].boChoiceFlg == true)
						{
							//SE修正
							GCaudiomanager.PlaySE(SE_SetItem1);
						
							//アイテム選択で違う宝石の指定
							if(GCitemmanager.C_Item[6].boChoiceFlg == true)
							{
								Stvi3GreenEyeL = "Item3";
							}
							if(GCitemmanager.C_Item[7].boChoiceFlg == true)
							{
								Stvi3GreenEyeL = "Item4";
							}
						
							GCitemmanager.baseIconItemDelete(Stvi3GreenEyeL);
							GCgamemanager.ObjectInstanceStart("StageObj/st10/Vi3ZoomGreenEye",goZoomObj.transform);
						}
					}
					else if(string.Empty != Stvi3GreenEyeL)
					{
						//一回現象して捨てる
						if(!GCitemmanager.baseItemGet(Stvi3GreenEyeL))
							return;
							
						Stvi3GreenEyeL = string.Empty;
						Destroy(goZoomObj.transform.FindChild("Vi3ZoomGreenEye(Clone)").gameObject);
					}
				break;

				case "Vi3ZoomRedEye":
					if(string.Empty == Stvi3RedEyeL)
					{
						if(GCitemmanager.C_Item[4].boChoiceFlg == true || GCitemmanager.C_Item[5].boChoiceFlg == true)
						{
							//SE修正
							GCaudiomanager.PlaySE(SE_SetItem1);
						
							//アイテム選択で違う宝石の指定
							if(GCitemmanager.C_Item[4].boChoiceFlg == true)
							{
								Stvi3RedEyeL = "Item1";
							}
							if(GCitemmanager.C_Item[5].boChoiceFlg == true)
							{
								Stvi3RedEyeL = "Item2";
							}
						
							GCitemmanager.baseIconItemDelete(Stvi3RedEyeL);
							GCgamemanager.ObjectInstanceStart("StageObj/st10/Vi3ZoomRedEye",goZoomObj.transform);
						}
					}
					else if(string.Empty != Stvi3RedEyeL)
					{
						if(!GCitemmanager.baseItemGet(Stvi3RedEyeL))
							return;
							
						Stvi3RedEyeL = string.Empty;
						Destroy(goZoomObj.transform.FindChild("Vi3ZoomRedEye(Clone)").gameObject);
					}
				break;
			}// END switch
		}
		else if( "Right" == boAnubisDirections )	//右向き
		{		
			switch (ActionType)
			{
				case "Vi3ZoomGreenEye":
					if(string.Empty == Stvi3GreenEyeR)
					{
						//アイテムの選択途中ならば
						if(GCitemmanager.C_Item[6].boChoiceFlg == true || GCitemmanager.C_Item[7].boChoiceFlg == true)
						{
							//SE修正
							GCaudiomanager.PlaySE(SE_SetItem1);
						
							//アイテム選択で違う宝石の指定
							if(GCitemmanager.C_Item[6].boChoiceFlg == true)
							{
								Stvi3GreenEyeR = "Item3";
							}
							if(GCitemmanager.C_Item[7].boChoiceFlg == true)
							{
								Stvi3GreenEyeR = "Item4";
							}
						
							GCitemmanager.baseIconItemDelete(Stvi3GreenEyeR);
							GCgamemanager.ObjectInstanceStart("StageObj/st10/Vi3ZoomGreenEye",goZoomObj.transform);
						}
					}
					else if(string.Empty != Stvi3GreenEyeR)
					{
						//一回現象して捨てる
						if(!GCitemmanager.baseItemGet(Stvi3GreenEyeR))
							return;
							
						Stvi3GreenEyeR = string.Empty;
						Destroy(goZoomObj.transform.FindChild("Vi3ZoomGreenEye(Clone)").gameObject);
					}
					
				break;

				case "Vi3ZoomRedEye":
					if(string.Empty == Stvi3RedEyeR)
					{
						if(GCitemmanager.C_Item[4].boChoiceFlg == true || GCitemmanager.C_Item[5].boChoiceFlg == true)
						{
							//SE修正
							GCaudiomanager.PlaySE(SE_SetItem1);
						
							//アイテム選択で違う宝石の指定
							if(GCitemmanager.C_Item[4].boChoiceFlg == true)
							{
								Stvi3RedEyeR = "Item1";
							}
							if(GCitemmanager.C_Item[5].boChoiceFlg == true)
							{
								Stvi3RedEyeR = "Item2";
							}
						
							GCitemmanager.baseIconItemDelete(Stvi3RedEyeR);
							GCgamemanager.ObjectInstanceStart("StageObj/st10/Vi3ZoomRedEye",goZoomObj.transform);
						}
					}
					else if(string.Empty != Stvi3RedEyeR)
					{
						if(!GCitemmanager.baseItemGet(Stvi3RedEyeR))
							return;
							
						Stvi3RedEyeR = string.Empty;
						Destroy(goZoomObj.transform.FindChild("Vi3ZoomRedEye(Clone)").gameObject);
					}
					
				break;
			}// END switch
		}//END else if
		
//03レッドが二つはまっている
		if(string.Empty != Stvi3RedEyeR && string.Empty != Stvi3RedEyeL && !Vi3DoorOpenFlg)
		{
			Vi3DoorOpenFlg = true;
			
			ExitAnimation("View3Door");
		}
//箱を開ける処理
		//グリーングリーンが入るとエジ消失
		if(!boPlareBreak && string.Empty != Stvi3GreenEyeR && string.Empty != Stvi3GreenEyeL)
		{
			//ボタン押せないようにする
			AppMainManager.MsGameButtonFlg(false);
			
			boPlareBreak = true;
			StartCoroutine("Vi0TreBoxAnaAnime");
		}
		
		//ヘッドライトバグ修正
		if((string.Empty == Stvi3RedEyeR &&
		    string.Empty == Stvi3RedEyeL))
		{
			if(null == goPanelObj.transform.FindChild("DarkBg(Clone)"))
			{
				GCgamemanager.ObjectInstanceStart("StageObj/st10/DarkBg",goPanelObj.transform);
				if(!GCitemmanager.C_Item[7].boGetFlg)
					GCgamemanager.ObjectInstanceStart("StageObj/st10/Vi3ItemGreenEye2",goPanelObj.transform.FindChild("View3").transform);
			}// END if
		}
		else
		{
			if(null != goPanelObj.transform.FindChild("DarkBg(Clone)"))
			{
				Destroy(goPanelObj.transform.FindChild("DarkBg(Clone)").gameObject);
				if(null != goPanelObj.transform.FindChild("View3/Vi3ItemGreenEye2(Clone)"))
					Destroy(goPanelObj.transform.FindChild("View3/Vi3ItemGreenEye2(Clone)").gameObject);
			}//END if
		}
	}

	//視点3のアヌビス設置（この処理だけを独立させることで、この上に来る処理が見やすくなりますな）
	private void vi3AnubisViewSeting()
	{
		// Makes each of the four View3 gem clones exist exactly when its socket is filled; the
		// existence checks keep repeated calls from stacking duplicates.
		Transform trVi3StandGame = goPanelObj.transform.FindChild("View3");
		//グリーンアイL
		if(string.Empty != Stvi3GreenEyeL)
		{
			if(null == trVi3StandGame.FindChild("vi3GreenEyeL(Clone)"))
			{
				GCgamemanager.ObjectInstanceStart("StageObj/st10/vi3GreenEyeL",trVi3StandGame);
			}
		}
		else if(string.Empty == Stvi3GreenEyeL)
		{
			if(null != trVi3StandGame.FindChild("vi3GreenEyeL(Clone)"))
			{
				Destroy(trVi3StandGame.FindChild("vi3GreenEyeL(Clone)").gameObject);
			}
		}
		
		//グリーンアイR
		if(string.Empty != Stvi3GreenEyeR)
		{
			if(null == trVi3StandGame.FindChild("vi3GreenEyeR(Clone)"))
			{
				GCgamemanager.ObjectInstanceStart("StageObj/st10/vi3GreenEyeR",trVi3StandGame);
			}
		}
		else if(string.Empty == Stvi3GreenEyeR)
		{
			if(null != trVi3StandGame.FindChild("vi3GreenEyeR(Clone)"))
			{
				Destroy(trVi3StandGame.FindChild("vi3GreenEyeR(Clone)").gameObject);
			}
		}
		
		//レッドアイL
		if(string.Empty != Stvi3RedEyeL)
		{
			if(null == trVi3StandGame.FindChild("vi3RedEyeL(Clone)"))
			{
				GCgamemanager.ObjectInstanceStart("StageObj/st10/vi3RedEyeL",trVi3StandGame);
			}
		}
		else if(string.Empty == Stvi3RedEyeL)
		{
			if(null != trVi3StandGame.FindChild("vi3RedEyeL(Clone)"))
			{
				Destroy(trVi3StandGame.FindChild("vi3RedEyeL(Clone)").gameObject);
			}
		}
		
		//レッドアイR
		if(string.Empty != Stvi3RedEyeR)
		{
			if(null == trVi3StandGame.FindChild("vi3RedEyeR(Clone)"))
			{
				GCgamemanager.ObjectInstanceStart("StageObj/st10/vi3RedEyeR",trVi3StandGame);
			}
		}
		else if(string.Empty == Stvi3RedEyeR)
		{
			if(null != trVi3StandGame.FindChild("vi3RedEyeR(Clone)"))
			{
				Destroy(trVi3StandGame.FindChild("vi3RedEyeR(Clone)").gameObject);
			}
		}
	}

	//インベントリのアイテム
	private void ItemTouch(string ItemName)
	{
	}
	
	//アイテム関係はここにはChoice処理をつっこまないこと
	//アイテムゲッイット致しました処理
	public void StItemGet(string ItemName)
	{
		// If the item cannot be taken, nothing in the scene changes.
		bool ret = GCitemmanager.baseItemGet(ItemName);
		
		if(!ret) 
			return;
		
		//解説：概念的には非表示になったなオブジェクトに触れても反応はしないことをしていして
        //      発見後例外として特別な処理が必要なもの
		switch(ItemName)
		{
			case "Item1":
			break;
			
			case "Item2":
			break;

			//以下表示対象のオブジェクト
			//グリーンアイアイテム
			case "Item3":
				// Item3 to Item5 remove the scene object they were picked from; Item1 and Item2
				// have no scene object to remove here.
				Destroy(goPanelObj.transform.FindChild("View0/Vi0ItemGreenEye1").gameObject);
			break;
		
			case "Item4":
				Destroy(goPanelObj.transform.FindChild("View3/Vi3ItemGreenEye2(Clone)").gameObject);
			break;

			case "Item5":
				Destroy(goPanelObj.transform.FindChild("View0/Vi0ItemCandy(Clone)").gameObject);
			break;
		}//END switch
	}

	private void ViChara()
	{
		// Starts talk 13.
		GCtalkingframemanager.StartTalking(13);
	}
	#endregion

	private void StFooterViewChangeClick(string direction)
	{
		//フッターの処理
		GCgamemanager.baseFooterViewChangeClick(direction);

//静的なオブジェクトの条件ラ描画
		switch(GCgamemanager.ViewNumber)
		{
			case 0:
				// After the coffin breaks, the open box is added to View0 once, using the clone
				// check.
				if(boPlareBreak)
				{
					//ジェムなし&&プレートなし
					if(null == goPanelObj.transform.FindChild("View0/vi0TreBoxAna3(Clone)"))
					{
						GCgamemanager.ObjectInstanceStart("StageObj/st10/vi0TreBoxAna3",goPanelObj.transform.FindChild("View0").transform);
						
						//プレート開放は後
						if(GCgamedatamanager.GameOneClear && 
						   GCgamedatamanager.ReturnGameOnlyData("GalleryData",5) == '0')
						   GCgamemanager.ObjectInstanceStart("StageObj/st10/vi0Plare",goPanelObj.transform.FindChild("View0").transform);
					}// END if
				}
			break;
			
			case 1:
			break;
			
			case 2:
				//会話ゲームオブジェクト
				GCgamemanager.ObjectInstanceStart("Prefabs/ViChara",goPanelObj.transform.FindChild("View2"));					
			break;
			
			case 3:
				// Restores View3's socket objects from their state strings.
				vi3AnubisViewSeting();
			break;
		}
	}
	
	//ズームアイテム処理文面
	private void StZoomObjTouch(string ItemName)
	{
		//解説：概念的には非表示になったなオブジェクトに触れても反応はしないことをしていして
        //      発見後例外として特別な処理が必要なもの
		switch(ItemName)
		{
			case "ZoomItem1":
			break;
			case "ZoomItem2":
			break;
			case "ZoomItem3":
			break;
			case "ZoomItem4":
				
			break;

		}//END switch
	}
}//Class
