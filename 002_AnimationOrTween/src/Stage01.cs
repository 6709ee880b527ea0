/*
 * Stage 1 puzzle: touching both torches while the item in slot 7 is selected lights them, and once
 * both burn the door-opening sequence plays. After that, a door click saves the stage as cleared
 * and goes to SceneResults. Item pickups remove their scene sprites, and the zoom view combines
 * items 1 and 2 into item 3 and turns item 3 into item 4. The shared managers come from
 * ClassSetting through InitClassSetting, which Start calls before using them.
 */
using UnityEngine;

public class Stage01 : ClassSetting {

	//外部参照ゲームオブジェクト
	[SerializeField]
	private GameObject goPanelObj;

	[SerializeField]
	private GameObject goDoorObj;

	//宣言
	[SerializeField]
	private AudioClip SE_Fire;

	/// <summary>
	/// One flag per torch, index 0 for torch1 and index 1 for torch2.
	/// </summary>
	private bool[] FireFlg=new bool[2];

	// Use this for initialization
	void Start () {
		InitClassSetting();
		GCgamedatamanager.ReturnNowStageNo="01";
		GCgamedatamanager.ReturnNextStageNo="02";
		GCtalkingframemanager.StartTalking(12);
	}
	//end

	private void ExitDoorClick(){
		// A door click does nothing until EscapeFlg is set.
		if(GCgamemanager.EscapeFlg){
			// Writes '1' at position 0 of StageData; Stage02 and Stage03 use positions 1 and 2.
			GCgamedatamanager.SAVEGameDate("StageData",0,'1');
			Application.LoadLevel("SceneResults");
			Resources.UnloadUnusedAssets();
			return;
		}
	}
	//end

	//ドアオープンアニメ
	private void ExitAnimation(){
		// Turns off the game buttons, closes zooms, deselects item icons and returns to view 0
		// before the door animation.
		AppMainManager.MsGameButtonFlg(false);
		GCzoommanager.BaseZoomALLEnd();
		GCitemmanager.baseIconItemALLChoiceOff();
		GCgamemanager.ViewSetting(0);
		GCgamemanager.BaseDoorOpenAnime("Up");
	}

	//場面毎の
	private void ItemTouch(string ItemName){
		switch(ItemName){
		case "torch1":
			// Lighting needs the slot 7 item selected, and without it talk 6 plays. The collider
			// is turned off so each torch lights only once.
			if(GCitemmanager.C_Item[7].boChoiceFlg){
				GCaudiomanager.StopSE();
				GCaudiomanager.PlaySE(SE_Fire);
				FireFlg[0]=true;
				goPanelObj.transform.FindChild("View0/bg_torch1/Fire1").gameObject.SetActive(true);
				goPanelObj.transform.FindChild("View0/bg_torch1").GetComponent<BoxCollider>().enabled =false;
			}
			else{
				GCtalkingframemanager.StartTalking(6);
			}
			break;
		case "torch2":
			if(GCitemmanager.C_Item[7].boChoiceFlg){
				FireFlg[1]=true;
				GCaudiomanager.StopSE();
				GCaudiomanager.PlaySE(SE_Fire);
				goPanelObj.transform.FindChild("View0/bg_torch1/Fire2").gameObject.SetActive(true);
				goPanelObj.transform.FindChild("View0/bg_torch1/bg_torch2").GetComponent<BoxCollider>().enabled =false;
			}
			else{
				GCtalkingframemanager.StartTalking(6);
			}
			break;
		}
		// Checked after every touch, so the exit starts on whichever torch is lit second.
		if(FireFlg[0] && FireFlg[1]){
			ExitAnimation();
		}
	}
	//end

	//オブジェクトにタッチ時、アイテム取得時に呼ばれる
	public void StItemGet(string ItemName)
	{
		// When baseItemGet returns false, the scene sprite is left in place.
		bool a = GCitemmanager.baseItemGet(ItemName);
		if(a == false)return;
		switch(ItemName){
		case "Item1":
			Destroy(goPanelObj.transform.FindChild("View1/bg_Item1").gameObject);
			break;
		case "Item2":
			Destroy(goPanelObj.transform.FindChild("View3/bg_Item2").gameObject);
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
		case "Item2":
			// Slots 4 and 5 must both be selected; both icons are then removed and item 3 is
			// given.
			if(GCitemmanager.C_Item[4].boChoiceFlg && GCitemmanager.C_Item[5].boChoiceFlg){
				GCitemmanager.baseIconItemDelete("Item1");
				GCitemmanager.baseIconItemDelete("Item2");
				bool a = GCitemmanager.baseItemGet("Item3");
			}
			break;
		case "Item3":
			if(GCitemmanager.C_Item[1].boChoiceFlg){
				GCitemmanager.baseIconItemDelete("Item3");
				bool a = GCitemmanager.baseItemGet("Item4");
			}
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
