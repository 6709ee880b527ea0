/*
 * Stage 3 puzzle: placing the pot (slot 4 item) on the snake and then using the slot 5 item plays
 * a melody. KoburaSAnime then changes the snake sprites and sets EscapeFlg, after which a door
 * click saves position 2 of StageData and loads SceneResults. Breaking the wall crack with the
 * slot 0 item reveals the Item2 sprite. Once GameOneClear is set, view 2 can spawn a plate, and
 * picking it up records gallery entry 3.
 */
using UnityEngine;
using System.Collections;

public class Stage03 : ClassSetting {

	//外部参照ゲームオブジェクト
	[SerializeField]
	private GameObject goPanelObj;

	private UISprite		uisKoburaS;
	/// <summary>
	/// boTuboSetFlg orders the two snake steps, and boKiretuFlg lets the wall break only once.
	/// </summary>
	private bool			boKiretuFlg,boTuboSetFlg;
	[SerializeField]
	private AudioClip SE_st3FluteMelody,SE_WallBreak;

	// Use this for initialization
	void Start () {
		InitClassSetting();
		GCgamedatamanager.ReturnNowStageNo="03";
		GCgamedatamanager.ReturnNextStageNo="04";
		uisKoburaS=goPanelObj.transform.FindChild("View0/KoburaS").GetComponent<UISprite>();
	}
	//end

	private void ExitDoorClick(){
		if(GCgamemanager.EscapeFlg){
			GCgamedatamanager.SAVEGameDate("StageData",2,'1');
			Application.LoadLevel("SceneResults");
			Resources.UnloadUnusedAssets();
			return;
		}
	}
	//end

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
		case "KoburaS":
			// The snake needs steps in order: first the pot, which removes the Item1 icon and
			// shows Tubo, then the slot 5 item with the pot placed. Any other touch plays talk 9.
			if(!boTuboSetFlg && GCitemmanager.C_Item[4].boChoiceFlg){
				boTuboSetFlg=true;
				GCitemmanager.baseIconItemDelete("Item1");
				goPanelObj.transform.FindChild("View0/Tubo").gameObject.SetActive(true);
			}
			else if(boTuboSetFlg&&GCitemmanager.C_Item[5].boChoiceFlg)
			{
				// Buttons stay off while the melody plays; KoburaSAnime turns them back on at its
				// end.
				AppMainManager.MsGameButtonFlg(false);
				GCaudiomanager.StopSE();
				GCaudiomanager.PlaySE(SE_st3FluteMelody);
				StartCoroutine("KoburaSAnime");
			}else{
				GCtalkingframemanager.StartTalking(9);
			}
			break;
		case "Kiretu":
			// Touches after the wall has broken play talk 8.
			if(!boKiretuFlg && GCitemmanager.C_Item[0].boChoiceFlg){
				GCaudiomanager.StopSE();
				GCaudiomanager.PlaySE(SE_WallBreak);
				boKiretuFlg=true;
				goPanelObj.transform.FindChild("View3/bg_Kiretu").GetComponent<UISprite>().spriteName="stg03_bg2_hall";
				goPanelObj.transform.FindChild("View3/bg_Item2").gameObject.SetActive(true);
			}
			else{
				GCtalkingframemanager.StartTalking(8);
			}
			break;
		}
	}
	//end

	IEnumerator KoburaSAnime ()
	{
		// The collider goes off first, so the snake cannot be tapped again while the coroutine
		// runs.
		goPanelObj.transform.FindChild("View0/KoburaS").GetComponent<BoxCollider>().enabled=false;
		GCtalkingframemanager.EndTalking();
		// The first wait lasts as long as the melody clip, so the sprite change follows the end of
		// the tune.
		yield return new WaitForSeconds(GCaudiomanager.ReturnSELength(SE_st3FluteMelody));
		uisKoburaS.depth=14;
		uisKoburaS.spriteName="stg03_bg1_snake2";
		yield return new WaitForSeconds(0.8f);
		uisKoburaS.spriteName="stg03_bg1_snake3";
		yield return new WaitForSeconds(0.5f);
		GCitemmanager.baseIconItemDelete("Item2");
		// With EscapeFlg set, the next ExitDoorClick saves and leaves.
		GCgamemanager.EscapeFlg=true;
		GCtalkingframemanager.StartTalking(10);
		AppMainManager.MsGameButtonFlg(true);
	}
	//plateゲットメソッド
	public void GetPlate(){
			// Marks gallery entry 3 as '1', so StFooterViewChangeClick no longer spawns the plate;
			// then removes the spawned plate and opens its zoom view.
			GCtalkingframemanager.StartTalking(12);
			GCgamedatamanager.SAVEGameDate("GalleryData",3,'1');
			GCgamedatamanager.GalleryOpenFlg=true;
			Destroy(goPanelObj.transform.FindChild("View2/vi2Plate(Clone)").gameObject);
			GCzoommanager.BaseZoomStart("StageObj/st03/ZoomItemPlate",100,true);
	}

	//オブジェクトにタッチ時、アイテム取得時に呼ばれる
	public void StItemGet(string ItemName)
	{
		bool a = GCitemmanager.baseItemGet(ItemName);
		if(a == false)return;
		switch(ItemName){
		case "Item1":
			// Item1's sprite lies in view 2, and Item2's lies in view 3, where the wall break
			// makes it visible.
			Destroy(goPanelObj.transform.FindChild("View2/bg_Item1").gameObject);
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
			// The plate appears in view 2 only after GameOneClear is set and while gallery entry 3
			// is still '0'.
			if(GCgamedatamanager.GameOneClear && GCgamedatamanager.ReturnGameOnlyData("GalleryData",3)=='0'){
				GCgamemanager.ObjectInstanceStart("StageObj/st03/vi2Plate",goPanelObj.transform.FindChild("View2").transform);
			}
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
