/*
 * Runs a stage whose exit opens after a five-step left/right door code. DoorTouchAnswer advances
 * AnswerCount while presses match DoorAnswer, and resets it on a miss or a view change. Treasure
 * boxes open a zoom view and add plate pickups to goZoomObj until the matching item is owned;
 * StItemGet removes the picked plate. Zoomed Item1 and Item2 combine into Item3, and
 * boPlateBeautiful records whether the third plate has reached its final look.
 */
using UnityEngine;

public class Stage05 : ClassSetting {
	
	[SerializeField]            GameObject	  goPanelObj;
	[SerializeField]            GameObject	  goZoomObj;
	                            bool		  boPlateBeautiful = false;
	[SerializeField] AudioClip SE_ItemDiscovery;
	[SerializeField] AudioClip SE_Switch;
	                            int			  AnswerCount = 0;
								/// <summary>
								/// The required press order; AnswerCount is the index of the next
								/// expected entry.
								/// </summary>
								string[]	  DoorAnswer = new string[5] {"R","L","R","L","L"};
	void Start(){
		InitClassSetting ();
		GCgamedatamanager.ReturnNowStageNo = "05";		//リターンするときのﾅﾝﾊﾞｰ
		GCgamedatamanager.ReturnNextStageNo= "06";		//次へ行くときのナンバー
	}
	//ドアタッチした時の処理
	void ExitDoorClick(){
		if(GCgamemanager.EscapeFlg == true){
			GCgamedatamanager.SAVEGameDate("StageData",4,'1');
			Application.LoadLevel("SceneResults");
			Resources.UnloadUnusedAssets();
			return;
		}
	}
	
	void ExitAnimation(){
		AppMainManager.MsGameButtonFlg(false);
		GCzoommanager.BaseZoomALLEnd();
		GCitemmanager.baseIconItemALLChoiceOff();
		GCgamemanager.ViewSetting(0);
		GCgamemanager.BaseDoorOpenAnime ("Up");
		goPanelObj.transform.FindChild("View0").GetComponent<BoxCollider>().enabled = true;
	}

	void DoorTouchAnswer(string Answer){
		GCaudiomanager.PlaySE(SE_Switch);
		// A miss resets to zero without counting the wrong press. For example, R, L, L leaves
		// AnswerCount at 0, so the next R counts as step 1. Five matches in a row (R, L, R, L, L)
		// reach DoorAnswer.Length and open the door.
		if(Answer == DoorAnswer[AnswerCount]){
			AnswerCount++;
			if(AnswerCount >= DoorAnswer.Length){
				// Both buttons are disabled after the final match, so no further press can index
				// DoorAnswer past its end.
				goPanelObj.transform.FindChild("View0/Door/LButton").GetComponent<BoxCollider>().enabled = false;
				goPanelObj.transform.FindChild("View0/Door/RButton").GetComponent<BoxCollider>().enabled = false;
				ExitAnimation();
			}
		}else{
			AnswerCount = 0;
		}
	}

	void ItemTouch(string ItemName){
		switch(ItemName){
			case "treasueBox1":
				GCzoommanager.BaseZoomStart("StageObj/st05/ZoomtreasueBox",10,true);
				// The plate is spawned only while C_Item[4] is not owned, and it keeps the (Clone)
				// suffix in its name.
				if(GCitemmanager.C_Item[4].boGetFlg == false){
					GameObject tes = (GameObject)Instantiate(Resources.Load("StageObj/st05/ZoomItemPlate1"));
					tes.transform.parent = goZoomObj.transform;
					tes.transform.localPosition = new Vector3(0,0,0);
					tes.transform.localScale    = new Vector3(1,1,1);
					tes = null;
				}
			break;
			case "treasueBox2":
				GCzoommanager.BaseZoomStart("StageObj/st05/ZoomtreasueBox",10,true);
				if(GCitemmanager.C_Item[5].boGetFlg == false){
					GameObject tes = (GameObject)Instantiate(Resources.Load("StageObj/st05/ZoomItemPlate2"));
					tes.transform.parent = goZoomObj.transform;
					tes.transform.localPosition = new Vector3(0,0,0);
					tes.transform.localScale    = new Vector3(1,1,1);
					tes = null;
				}
			break;

		}
	}

	//アイテムをｹﾞｯﾄした時の処理
	public void StItemGet(string ItemName){
		bool boGetFlg = GCitemmanager.baseItemGet (ItemName);
		if(boGetFlg == false) return;
		switch(ItemName){
			case "Item1":
				// These names include the (Clone) suffix because ItemTouch leaves Instantiate's
				// default names unchanged.
				Destroy(goZoomObj.transform.FindChild("ZoomItemPlate1(Clone)").gameObject);
				break;
			case "Item2":
				Destroy(goZoomObj.transform.FindChild("ZoomItemPlate2(Clone)").gameObject);
				break;
		}
	}
	//フッターを反転した時の処理
	void StFooterViewChangeClick(string direction){
		GCgamemanager.baseFooterViewChangeClick (direction);
		// Changing view discards a partly entered code.
		AnswerCount = 0;
		switch (GCgamemanager.ViewNumber) {
		case 0:
				break;
		case 1:
				break;
		case 2:
				break;
		case 3:
				break;
		}
	}
	//ズームしようobj
	void StZoomObjTouch(string ItemName){
		switch(ItemName){
		case "Item1"://アイテムストック１
		case "Item2"://アイテムストック２
				if(GCitemmanager.C_Item [4].boChoiceFlg == true 
				&& GCitemmanager.C_Item [5].boChoiceFlg == true){
					GCitemmanager.baseIconItemDelete ("Item1");
					GCitemmanager.baseIconItemDelete ("Item2");
					GCitemmanager.baseItemGet("Item3");
				}
				break;
		case "Item3a":
				// Shows plate view 3c once the plate has been improved, otherwise 3b.
				if(boPlateBeautiful == true){
					GCzoommanager.BaseZoomStart("StageObj/st05/ZoomPlate3c",100,true);
				}else{
					GCzoommanager.BaseZoomStart("StageObj/st05/ZoomPlate3b",100,true);
				}
				break;
		case "Item3b":
				// With C_Item[3] selected on an unimproved plate, this plays the discovery sound
				// and talk 11, sets boPlateBeautiful and shows 3c; any other touch shows 3a.
				if(boPlateBeautiful == false && GCitemmanager.C_Item [3].boChoiceFlg == true){
					GCaudiomanager.PlaySE(SE_ItemDiscovery);
					GCtalkingframemanager.StartTalking(11);
					boPlateBeautiful = true;
					GCzoommanager.BaseZoomStart("StageObj/st05/ZoomPlate3c",100,true);
				}else{
					GCzoommanager.BaseZoomStart("StageObj/st05/ZoomPlate3a",100,true);
				}
				break;
		}
	}
}
