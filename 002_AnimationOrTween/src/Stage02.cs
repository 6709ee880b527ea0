/*
 * Stage 2 puzzle: the door has to be struck five times with the slot 0 item selected. Each strike
 * shakes the door, and the completion of the fifth shake plays the door-opening sequence. Once
 * EscapeFlg is set, a door click saves position 1 of StageData as '1' and loads SceneResults.
 */
using UnityEngine;
using System.Collections;

public class Stage02 : ClassSetting {

	//外部参照ゲームオブジェクト
	[SerializeField]
	private GameObject goPanelObj;

	[SerializeField]
	private GameObject goDoorObj;

	//宣言
	private int		BreakCount		=5;
	private bool	BreakAnime;
	[SerializeField]
	private AudioClip SE_DoorClick;


	// Use this for initialization
	void Start () {
		InitClassSetting();
		GCgamedatamanager.ReturnNowStageNo="02";
		GCgamedatamanager.ReturnNextStageNo="03";
	}
	//end

	private void ExitDoorClick(){
		if(GCgamemanager.EscapeFlg){
			GCgamedatamanager.SAVEGameDate("StageData",1,'1');
			Application.LoadLevel("SceneResults");
			Resources.UnloadUnusedAssets();
			return;
		}
		// A strike needs no running shake, at least one strike left and the slot 0 item selected.
		// Otherwise, when idle, talk 10 plays, including after all strikes are spent.
		if(BreakAnime==false && 0 < BreakCount && GCitemmanager.C_Item[0].boChoiceFlg){
			GCaudiomanager.StopSE();
			GCaudiomanager.PlaySE(SE_DoorClick);
			BreakAnime=true;
			Hashtable ht = new Hashtable();
			// Finds the door by its full scene path, not through goDoorObj.
			GameObject go = GameObject.Find("UI Root (2D)/Camera/Anchor/1_Panel/View0/Door").gameObject  ;
			ht.Add("Time",0.5f);
			ht.Add("x",0.01f);
			ht.Add("islocal",true);
			ht.Add("easetype",iTween.EaseType.easeOutQuad);
			ht.Add("oncomplete","BreakCountAnimeEnd");
			ht.Add("oncompletetarget",gameObject);
			iTween.ShakePosition(go,ht);
			ht=null;
		}
		else if (BreakAnime==false){
			GCtalkingframemanager.StartTalking(10);
		}

	}
	//end

	private void BreakCountAnimeEnd(){
		BreakAnime=false;
		// Pre-decrement: starting at 5, the first four shakes leave 4, 3, 2 and 1 and return, and
		// the fifth leaves 0 and opens the door.
		if(0 < --BreakCount){
			return;
		}else{
			ExitAnimation();
		}
	}

	//ドアオープンアニメ
	private void ExitAnimation(){
		AppMainManager.MsGameButtonFlg(false);
		GCzoommanager.BaseZoomALLEnd();
		GCitemmanager.baseIconItemALLChoiceOff();
		GCgamemanager.ViewSetting(0);
		GCgamemanager.BaseDoorOpenAnime("Up");
	}
	//end

	//場面毎の
	private void ItemTouch(string ItemName){
		switch(ItemName){
			//TorchOBJ
		case "torch1":
			// The torch only speaks, and only while SetGetTalkFlg is false.
			if(!GCtalkingframemanager.SetGetTalkFlg)GCtalkingframemanager.StartTalking(6);
			break;
		}
	}
	//end

	//オブジェクトにタッチ時、アイテム取得時に呼ばれる
	public void StItemGet(string ItemName)
	{
		bool a = GCitemmanager.baseItemGet(ItemName);
		if(a == false)return;
		switch(ItemName){
		case "Item1":
			break;
		case "Item2":
			break;
		case "Item3":
			break;
		case "Item4":
			break;
		case "Item5":
			break;
		case "Item6":
			break;
		}
	}
	//end

	private void StFooterViewChangeClick(string direction){
		GCgamemanager.baseFooterViewChangeClick(direction);
		switch(GCgamemanager.ViewNumber)
		{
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
	//end

	//ズームオブジェクト（アイテム）にタッチ時、アイテム取得時に呼ばれる
	private void StZoomObjTouch(string ItemName)
	{
		switch(ItemName){
		case "Tool0":
		                break;
		case "Tool1":
		                break;
		case "Tool2":
		                break;
		case "Tool3":
		                break;
		case "Item1":
		                break;
		case "Item2":
		                break;
		case "Item3":
		                break;
		case "Item4":
		                break;
		case "Item5":
		                break;
		case "Item6":
		                break;
		}
	}
	//end

}
