/*
 * Runs one stage's puzzle of placing items on stands, a wall and an oasis. Each touch handler
 * checks which inventory slot is selected, consumes that item, then spawns or reskins a sprite and
 * records the result in flags; taking a piece back returns an item through baseItemGet. AubeFlg
 * tracks the two View0 stands and opens the exit once both are filled. RedAubeState is shared by
 * View0, View1 and View3 and decides whether a removed piece comes back as Item1 or Item2. Start
 * must run first because the handlers use the button and sprite references it caches.
 */
using UnityEngine;
using System.Collections;

public class Stage04 : ClassSetting {
	
	[SerializeField]            GameObject	  goPanelObj;
	[SerializeField]            GameObject	  goDoorObj;
	                            /// <summary>
	                            /// Index 0 is Stand1 and index 1 is Stand2; when both are true,
	                            /// View0StandTouch starts the exit.
	                            /// </summary>
	                            bool[]		  AubeFlg          = new bool[2] {false,false};
	                            /// <summary>
	                            /// Set when the water fade ends, so later Item2 placements in View3
	                            /// skip the fade and the View3Aube2 spawn.
	                            /// </summary>
	                            bool		  boOasisuMizu     = false;
                            	/// <summary>
                            	/// Becomes true only in View1's GetRedaube branch, and nothing here
                            	/// sets it back to false.
                            	/// </summary>
                            	bool		  RedAubeState	   = false;
								bool		  boWallRaSetRedaubeFlg;
	[SerializeField] AudioClip SE_SetItem1;
	[SerializeField] AudioClip SE_st4FireAube;
	
	/// <summary>
	/// Filled in Start, except uisMizu, which the Start branch of OasisuAnime fills; the handlers
	/// switch the two buttons' strArgument between SetRedaube and GetRedaube.
	/// </summary>
	GameButtonManager gbmbg_GodRa;
	GameButtonManager bomView3aube1;
	UISprite		  uisView3aube1;
	UISprite		  uisMizu;
	
	void Start(){
		InitClassSetting ();
		GCgamedatamanager.ReturnNowStageNo = "04";		//リターンするときのﾅﾝﾊﾞｰ
		GCgamedatamanager.ReturnNextStageNo= "05";		//次へ行くときのナンバー
		// UIをセットするためにアクティブをONにする
		goPanelObj.transform.FindChild("View1").gameObject.SetActive(true);
		goPanelObj.transform.FindChild("View3").gameObject.SetActive(true);
		gbmbg_GodRa 	= goPanelObj.transform.FindChild("View1/aube1").GetComponent<GameButtonManager>();
		bomView3aube1 	= goPanelObj.transform.FindChild("View3/aube1").GetComponent<GameButtonManager>();
		uisView3aube1	= goPanelObj.transform.FindChild("View3/aube1/img").GetComponent<UISprite>();
		// UIをセットが終わったらUIをOFFにする
		goPanelObj.transform.FindChild("View1").gameObject.SetActive(false);
		goPanelObj.transform.FindChild("View3").gameObject.SetActive(false);
	}
	//ドアタッチした時の処理
	void ExitDoorClick(){
		// Acts only once the exit is open: stores '1' at StageData position 3, then loads the
		// results scene.
		if(GCgamemanager.EscapeFlg == true){
			GCgamedatamanager.SAVEGameDate("StageData",3,'1');
			Application.LoadLevel("SceneResults");
			Resources.UnloadUnusedAssets();
			return;
		}
	}
	
	/// <summary>
	/// Runs when both stands hold a piece: it disables the game buttons, closes zooms, clears the
	/// item selection and returns to view 0 before playing the door animation.
	/// </summary>
	void ExitAnimation(){
		AppMainManager.MsGameButtonFlg(false);
		GCzoommanager.BaseZoomALLEnd();
		GCitemmanager.baseIconItemALLChoiceOff();
		GCgamemanager.ViewSetting(0);
		GCgamemanager.BaseDoorOpenAnime ("Up");
	}
	
	//さわった時の処理
	void View0StandTouch(string EvTyop){
		// The stands are frozen once the exit is open.
		if (GCgamemanager.EscapeFlg == true) {
			return;
		}
		switch (EvTyop) {
		case "Stand1":
				if (AubeFlg [0] == false) {
						// Placing on Stand1 needs C_Item[6] selected; the Item3 icon is consumed
						// and the aube2 prefab is spawned into View0 with a reset local transform.
						if (GCitemmanager.C_Item [6].boChoiceFlg == true) {
							GCaudiomanager.PlaySE(SE_SetItem1);
								AubeFlg [0] = true;
							
							GCitemmanager.baseIconItemDelete("Item3");
							GameObject tes = (GameObject)Instantiate (Resources.Load ("StageObj/st04/View0/aube2"));
							tes.transform.parent = goPanelObj.transform.FindChild("View0").transform;
							tes.transform.localPosition =new Vector3(0,0,0);
							tes.transform.localScale    =new Vector3(1,1,1);
							// Renaming removes the (Clone) suffix that Instantiate adds, so
							// FindChild("View0/aube2") in the removal branch can find the object.
							tes.name = "aube2";
							tes = null;
						}
				}else{
						// Removal first gives Item3 back; if baseItemGet returns false, the stand
						// keeps its piece and its flag.
						if (GCitemmanager.baseItemGet ("Item3") == false) {
								return;
						}
						Destroy (goPanelObj.transform.FindChild("View0/aube2").gameObject);
						AubeFlg [0] = false;
				}
				break;
		case "Stand2":
				if (AubeFlg [1] == false) {
						if (GCitemmanager.C_Item [5].boChoiceFlg == true) {
								GCaudiomanager.PlaySE(SE_SetItem1);
								AubeFlg [1] = true;
							GCitemmanager.baseIconItemDelete("Item2");
							GameObject tes = (GameObject)Instantiate (Resources.Load ("StageObj/st04/View0/aube1"));
							tes.transform.parent = goPanelObj.transform.FindChild("View0").transform;
							tes.transform.localPosition =new Vector3(0,0,0);
							tes.transform.localScale    =new Vector3(1,1,1);
							tes.name = "aube1";
							tes.transform.GetComponent<UISprite>().spriteName = "stg04_bg1_aube1b" ;
							tes = null;
						}
				}else{
						// The item given back depends on RedAubeState: Item2 once the red state is
						// set, otherwise Item1.
						if(RedAubeState == true){
							if (GCitemmanager.baseItemGet ("Item2") == false) {
								return;
							}
						}else{
							if (GCitemmanager.baseItemGet ("Item1") == false) {
								return;
							}
						}
						Destroy(goPanelObj.transform.FindChild("View0/aube1").gameObject);
						AubeFlg[1] = false;
				}
				break;
		//View0
		}
		// Checked after every touch, but only a placement that fills the second stand makes both
		// true. For example, filling Stand1 and then Stand2 calls ExitAnimation.
		if (AubeFlg [0] == true && AubeFlg [1] == true) {
			ExitAnimation ();
		}
	}
	
	//ヴぃらの部屋の時の処理
	void View1RaTouch(string EvType){
		// The SetRedaube and GetRedaube branches each set gbmbg_GodRa.strArgument to the other's
		// case label, which toggles the button's argument between placing and removing.
		switch(EvType){
		case "SetRedaube":
				// With C_Item[4] selected, the piece is placed with the aube1 sprite and Item1 is
				// consumed; with C_Item[5], it uses aube2 and Item2 is consumed; with neither
				// selected, nothing changes.
				if (GCitemmanager.C_Item [4].boChoiceFlg == true) {
						GCaudiomanager.PlaySE(SE_SetItem1);
						gbmbg_GodRa.strArgument = "GetRedaube";
						GameObject tes = (GameObject)Instantiate (Resources.Load ("StageObj/st04/View1/bg_Item1"));
						tes.transform.parent = goPanelObj.transform.FindChild("View1").transform;
						tes.transform.localPosition =new Vector3(0,0,0);
						tes.transform.localScale    =new Vector3(1,1,1);
						tes.name = "bg_Item1";
						tes.transform.GetComponent<UISprite>().spriteName = "stg04_bg3_aube1" ;
						tes = null;
						GCitemmanager.baseIconItemDelete("Item1");
				}else if(GCitemmanager.C_Item [5].boChoiceFlg == true){
					GCaudiomanager.PlaySE(SE_SetItem1);
					gbmbg_GodRa.strArgument = "GetRedaube";
					GameObject tes = (GameObject)Instantiate (Resources.Load ("StageObj/st04/View1/bg_Item1"));
					tes.transform.parent = goPanelObj.transform.FindChild("View1").transform;
					tes.transform.localPosition =new Vector3(0,0,0);
					tes.transform.localScale    =new Vector3(1,1,1);
					tes.name = "bg_Item1";
					tes.transform.GetComponent<UISprite>().spriteName = "stg04_bg3_aube2" ;
					tes = null;
					GCitemmanager.baseIconItemDelete("Item2");
				}
				break;
		case "GetRedaube":
				// Selecting C_Item[1] on a placed piece, only while it is not yet red, swaps its
				// sprite and sets RedAubeState, which every removal branch in this class reads.
				if(RedAubeState == false && GCitemmanager.C_Item [1].boChoiceFlg == true){
					GCaudiomanager.PlaySE(SE_st4FireAube);
					goPanelObj.transform.FindChild("View1/bg_Item1").gameObject.transform.GetComponent<UISprite>().spriteName = "stg04_bg3_aube2";
					RedAubeState = true;
				}else{
						if (RedAubeState == true) {
								if (GCitemmanager.baseItemGet ("Item2") == false) {
										return;
								}
						} else {
								if (GCitemmanager.baseItemGet ("Item1") == false) {
										return;
								}
						}
						// The argument and object are reset only after an item was returned, so a
						// failed baseItemGet leaves the piece placed.
						gbmbg_GodRa.strArgument = "SetRedaube";

						Destroy (goPanelObj.transform.FindChild("View1/bg_Item1").gameObject);
 				}
			break;
		case "wall"	:
			GCtalkingframemanager.StartTalking(10);
			break;
		//View1
		}
	}

	/// <summary>
	/// Two-phase fade driven by iTween. "Start" spawns View3Aube2 into View3 and tweens a value
	/// from 1 to 0 linearly over 0.4 s, passing each value to UpdateAlphaChange. On completion,
	/// iTween calls this method again with "End", which sets boOasisuMizu, destroys bg_Mizu and
	/// re-enables the buttons the caller disabled.
	/// </summary>
	void OasisuAnime(string Type){
		Hashtable hash = new Hashtable ();
		switch (Type) {
			case "Start":
				GameObject tes = (GameObject)Instantiate (Resources.Load ("StageObj/st04/View3Aube2"));
				tes.transform.parent = goPanelObj.transform.FindChild("View3").transform;
				tes.transform.localPosition =new Vector3(0,0,0);
				tes.transform.localScale    =new Vector3(1,1,1);
				tes.name = "View3Aube2";
				tes = null;
				uisMizu = goPanelObj.transform.FindChild("View3/bg_Mizu").GetComponent<UISprite>();
				// oncompleteparams supplies the "End" argument to the oncomplete call on this
				// gameObject.
				hash.Add("oncompleteparams", "End");
				hash.Add("from", 1);
				hash.Add("to", 0);
				hash.Add("time", 0.4f);
				hash.Add("easetype", iTween.EaseType.linear);
				hash.Add("onupdate","UpdateAlphaChange");
				hash.Add("oncomplete","OasisuAnime");
				hash.Add("oncompletetarget",this.gameObject);
				iTween.ValueTo(gameObject,hash);

			break;
			case "End":
				boOasisuMizu = true;
				Destroy (goPanelObj.transform.FindChild("View3/bg_Mizu").gameObject);
				AppMainManager.MsGameButtonFlg(true);
			break;
		}
		hash = null;
	}

	/// <summary>
	/// Relies on uisMizu having been cached by the Start branch of OasisuAnime before the tween
	/// runs.
	/// </summary>
	void UpdateAlphaChange(float value) {
		uisMizu.alpha = value;
    }
	
	//おしすさわった時の処理
	void View3OasisTouch(string EvType){
		switch(EvType){
			case "SetRedaube":
				// Placing Item2 (C_Item[5]) shows the aube3 sprite and, only on the first time,
				// locks the buttons and starts the water fade; Item1 (C_Item[4]) just shows aube1.
				if(GCitemmanager.C_Item[5].boChoiceFlg == true){
					GCaudiomanager.PlaySE(SE_SetItem1);
					bomView3aube1.strArgument = "GetRedaube";
					uisView3aube1.enabled = true;
					uisView3aube1.spriteName = "stg04_bg2_aube3";
					GCitemmanager.baseIconItemDelete("Item2");
					if(boOasisuMizu == false){
						AppMainManager.MsGameButtonFlg(false);
						OasisuAnime("Start");
					}
				}else if(GCitemmanager.C_Item[4].boChoiceFlg == true){
					GCaudiomanager.PlaySE(SE_SetItem1);
					bomView3aube1.strArgument = "GetRedaube";
					uisView3aube1.enabled = true;
					GCitemmanager.baseIconItemDelete("Item1");
					uisView3aube1.spriteName = "stg04_bg2_aube1";
				}
				break;
			case "GetRedaube":
				if(RedAubeState == true){
					if(GCitemmanager.baseItemGet ("Item2") == false) {
						return;
					}
				}else{
					if(GCitemmanager.baseItemGet ("Item1") == false) {
							return;
					}				
				}
				// The sprite is disabled rather than destroyed, because the cached uisView3aube1
				// is re-enabled and reused by the next placement.
				bomView3aube1.strArgument = "SetRedaube";
				uisView3aube1.enabled = false;
				break;
			case "GetBlueaube":
				// Destroys the View3Aube2 spawned by the fade, but only once Item3 is back in the
				// inventory.
				if(GCitemmanager.baseItemGet ("Item3") == false) {
						return;
				}
				Destroy(goPanelObj.transform.FindChild("View3/View3Aube2").gameObject);
				break;
			//View3
			case "Oasisu":
				GCtalkingframemanager.StartTalking(11);
				break;
			//Oasisu
			}
	}
	//アイテムをｹﾞｯﾄした時の処理
	public void StItemGet(string ItemName){
		// If baseItemGet returns false, the method stops before any scene object is destroyed.
		bool boGetFlg = GCitemmanager.baseItemGet (ItemName);
		if(boGetFlg == false) return;
		int View = GCgamemanager.ViewNumber;
		switch(View){
		case 0:	//ViewPoint - 0
			break;
		case 1:	//ViewPoint - 1
			break;
		case 2:	//ViewPoint - 2
			break;
		case 3:	//ViewPoint - 3
			break;
		}
        // The picked-up sprite is removed from its view; Item3 has no scene object to remove here.
        switch (ItemName)
        {
            case "Item1":
				Destroy(goPanelObj.transform.FindChild("View1/bg_Item1").gameObject);
                break;
            case "Item2":
				Destroy(goPanelObj.transform.FindChild("View3/bg_Item2").gameObject);
                break;
            case "Item3":
                break;
        }
	}
	//ViCharaタップしたとき
	void ViChara(){
		GCtalkingframemanager.StartTalking (13);
	}
	//フッターを反転した時の処理
	void StFooterViewChangeClick(string direction){
		GCgamemanager.baseFooterViewChangeClick (direction);
		switch (GCgamemanager.ViewNumber) {
		case 0:
				break;
		case 1:
				break;
		case 2:
				// Each entry into view 2 spawns the ViChara prefab under View2.
				GCgamemanager.ObjectInstanceStart("Prefabs/ViChara",goPanelObj.transform.FindChild("View2").transform);
				break;
		case 3:
				break;
		}
	}
	//ズームしようobj
	void StZoomObjTouch(string ItemName){
		switch(ItemName){
		case "Tool0":	//ツールストック０
				break;
		case "Tool1":	//ツールストック１
				break;
		case "Tool2":	//ツールストック２
				break;
		case "Tool3":	//ツールストック３
				break;
		case "Item1":	//アイテムストック１
		case "Item2":	//アイテムストック２
				// Combining needs both C_Item[4] and C_Item[5] selected; Item1 and Item2 are then
				// consumed and replaced by Item3, which is shown zoomed.
				if(GCitemmanager.C_Item [4].boChoiceFlg == true 
				&& GCitemmanager.C_Item [5].boChoiceFlg == true){
						GCitemmanager.baseIconItemDelete ("Item1");
						GCitemmanager.baseIconItemDelete ("Item2");
						GCitemmanager.baseItemGet("Item3");
                        GCitemmanager.ItemMagZoomStart("Item3");
						
				}
				break;
		case "Item3":	//アイテムストック３
				// With C_Item[1] selected, Item3 is consumed and replaced by Item4, which is shown
				// zoomed.
				if(GCitemmanager.C_Item [1].boChoiceFlg == true){
						GCitemmanager.baseIconItemDelete ("Item3");
						GCitemmanager.baseItemGet("Item4");
                        GCitemmanager.ItemMagZoomStart("Item4");
				}
				break;
		case "Item4":	//アイテムストック４
				break;
		case "Item5":	//アイテムストック５
				break;
		case "Item6":	//アイテムストック６
				break;
		}
	}
}
