/*
 * Runs a 15-piece sliding puzzle on a 4 by 4 grid. Awake places each piece from InitName and
 * builds the PieceSetFlg occupancy map, leaving cell (4,4) free. Touching a piece calls
 * PazzleMain, which moves the piece into a free neighbouring cell, updates the map and tweens its
 * object. When the tween completes, PazzleAnimationEnd either re-enables input or, once every
 * piece is in its home cell, starts the ExitAnimation coroutine. Input is disabled during each
 * move, so only one piece moves at a time.
 */
using UnityEngine;
using System.Collections;

public class Stage06 : ClassSetting {
	/// <summary>
	/// Pairs a piece's scene object with its current cell; InitPazzle and PazzleMain set PosX and
	/// PosY at runtime.
	/// </summary>
	[System.Serializable]
	public class ClassSettingPazzle{
		public GameObject	goObject;
		//行（0を空けて実質１〜４）
		[HideInInspector]
		public int			PosX;
		//列（0を空けて実質１〜４）
		[HideInInspector]
		public int			PosY;
	}
	private const int		   MaxAspect	  =  4;
	[SerializeField]            GameObject	  goPanelObj;		//UI Panel
	[SerializeField]            GameObject	  goZoomObj;		//UI ZoonP
	[SerializeField]            GameObject	  goPazzleParent;	//Pazzleの親
	[SerializeField] AudioClip SE_StoneDrag;
	                            bool		  boPazzleCompleteFlg = false;
	/// <summary>
	/// Indexed by piece number; piece k is solved at row k/4+1, column k%4+1.
	/// </summary>
	[SerializeField]            ClassSettingPazzle[]
                                C_Pazzle		  = new ClassSettingPazzle[15];
	//座標に空いているかどうか
								bool[,]			PieceSetFlg	  = new bool[6,6]  {{false,false,false,false,false,false},
																				{false,false,false,false,false,false},
																				{false,false,false,false,false,false},
																				{false,false,false,false,false,false},
																				{false,false,false,false,false,false},
																				{false,false,false,false,false,false}};

	/// <summary>
	/// Starting label for each piece: label Pnn places it at row nn/4+1, column nn%4+1. For
	/// example, piece 0 gets P09 and starts at (3,2). No piece gets P15, so (4,4) starts empty.
	/// </summary>
	string[]	   InitName		  = new   string[15] {"P09",//0
													  "P14",//1
                                                      "P04",//2
                                                      "P06",//3
                                                      "P08",//4
													  "P05",//5
                                                      "P12",//6
                                                      "P02",//7
                                                      "P13",//8
                                                      "P00",//9
                                                      "P01",//10
                                                      "P07",//11
                                                      "P11",//12
                                                      "P10",//13
													  "P03",//14
													  };
	void OnValidate() {
	}
	void OnDestroy() {
		for(int i=C_Pazzle.Length-1; i>=0; i--){
			C_Pazzle[i] = null;
		}
	}
	/// <summary>
	/// Must run before any PazzleMain call, because it fills every piece's position and the
	/// occupancy map.
	/// </summary>
	void InitPazzle(){
		string[]   TemName	= new string[C_Pazzle.Length];		//ｲﾆｼｬﾙ時専用使用
		for(int i=0 ; C_Pazzle.Length > i ; i++){
			TemName [i] = "P"+i.ToString();
			switch(InitName[i]){
			case "P00":
				C_Pazzle[i].PosX     = 1;
				C_Pazzle[i].PosY     = 1;
				break;
			case "P01":
				C_Pazzle[i].PosX     = 1;
				C_Pazzle[i].PosY     = 2;
				break;
			case "P02":
				C_Pazzle[i].PosX     = 1;
				C_Pazzle[i].PosY     = 3;
				break;
			case "P03":
				C_Pazzle[i].PosX     = 1;
				C_Pazzle[i].PosY     = 4;
				break;
			case "P04":
				C_Pazzle[i].PosX     = 2;
				C_Pazzle[i].PosY     = 1;
				break;
			case "P05":
				C_Pazzle[i].PosX     = 2;
				C_Pazzle[i].PosY     = 2;
				break;
			case "P06":
				C_Pazzle[i].PosX     = 2;
				C_Pazzle[i].PosY     = 3;
				break;
			case "P07":
				C_Pazzle[i].PosX     = 2;
				C_Pazzle[i].PosY     = 4;
				break;
			case "P08":
				C_Pazzle[i].PosX     = 3;
				C_Pazzle[i].PosY     = 1;
				break;
			case "P09":
				C_Pazzle[i].PosX     = 3;
				C_Pazzle[i].PosY     = 2;
				break;
			case "P10":
				C_Pazzle[i].PosX     = 3;
				C_Pazzle[i].PosY     = 3;
				break;
			case "P11":
				C_Pazzle[i].PosX     = 3;
				C_Pazzle[i].PosY     = 4;
				break;
			case "P12":
				C_Pazzle[i].PosX     = 4;
				C_Pazzle[i].PosY     = 1;
				break;
			case "P13":
				C_Pazzle[i].PosX     = 4;
				C_Pazzle[i].PosY     = 2;
				break;
			case "P14":
				C_Pazzle[i].PosX     = 4;
				C_Pazzle[i].PosY     = 3;
				break;
			}
		}
		// Every cell, including the border rows and columns 0 and 5, is marked occupied.
		// PazzleMain's neighbour checks therefore treat the border as a wall and never index
		// outside the 6 by 6 array.
		for(int a=0 ; 6 > a ; a++){
			for(int b=0 ; 6 > b ; b++){
				PieceSetFlg[a,b] = true;
			}
		}
		// The only free cell, matching the cell that no InitName label uses.
		PieceSetFlg[4,4] = false;
		for(int a = TemName.Length-1 ; a >= 0 ; a--){
			TemName [a] = null;
		}
	}
	void PazzleMain(int IndexP){
		if(boPazzleCompleteFlg == true) return;
		// Piece numbers arrive 1-based, so 1 addresses C_Pazzle[0].
		IndexP --;
		int		  PosX = C_Pazzle[IndexP].PosX;
		int	      PosY = C_Pazzle[IndexP].PosY;
		//----↑値をｾｯﾄ
		if(PieceSetFlg[PosX - 1,PosY] == false){
			AppMainManager.MsGameButtonFlg(false);
			C_Pazzle[IndexP].PosX = PosX - 1;
			// Clearing the old cell and filling the new one keeps exactly one free cell on the
			// board.
			PieceSetFlg [PosX    ,PosY] = false;
			PieceSetFlg [PosX - 1,PosY] = true;
			PazzleAnimation (IndexP, "UP");
		}else if(PieceSetFlg[PosX + 1,PosY] == false){
			AppMainManager.MsGameButtonFlg(false);
			C_Pazzle[IndexP].PosX = PosX + 1;
			PieceSetFlg [PosX    ,PosY] = false;
			PieceSetFlg [PosX + 1,PosY] = true;
			PazzleAnimation (IndexP, "DOWN");
		}else if(PieceSetFlg[PosX,PosY + 1] == false){
			AppMainManager.MsGameButtonFlg(false);
			C_Pazzle[IndexP].PosY = PosY + 1;
			PieceSetFlg [PosX    ,PosY] = false;
			PieceSetFlg [PosX    ,PosY + 1] = true;
			PazzleAnimation (IndexP, "RIGHT");
		}else if(PieceSetFlg[PosX,PosY - 1] == false){
			AppMainManager.MsGameButtonFlg(false);
			C_Pazzle[IndexP].PosY = PosY - 1;
			PieceSetFlg [PosX    ,PosY] = false;
			PieceSetFlg [PosX    ,PosY - 1] = true;
			PazzleAnimation (IndexP, "LEFT");
		}
	}
	void PazzleAnimation(int IndexP, string AnimeType){
		GCaudiomanager.PlaySE(SE_StoneDrag);
		Hashtable hash = new Hashtable();
		// Each move shifts the object 120 local units over 0.25 s; a smaller row number sits
		// higher, so UP adds to y.
		hash.Add("Time"		, 0.25f);
		switch(AnimeType){
		case "UP":
			hash.Add("y", C_Pazzle[IndexP].goObject.transform.localPosition.y + 120);
			break;
		case "DOWN":
			hash.Add("y", C_Pazzle[IndexP].goObject.transform.localPosition.y - 120);
			break;
		case "RIGHT":
			hash.Add("x", C_Pazzle[IndexP].goObject.transform.localPosition.x + 120);
			break;
		case "LEFT":
			hash.Add("x", C_Pazzle[IndexP].goObject.transform.localPosition.x - 120);
			break;
		}
		hash.Add("islocal"	, true);
		// On completion, PazzleAnimationEnd is called on this object, and it either restores input
		// or finishes the puzzle.
		hash.Add("oncomplete", "PazzleAnimationEnd");
		hash.Add("oncompletetarget", this.gameObject);
		iTween.MoveTo(C_Pazzle[IndexP].goObject,hash);
		hash = null;
	}

	void PazzleAnimationEnd(){
		// Walks the cells in row order and requires the piece at position IndexKazu in the walk to
		// sit in that cell; for example, C_Pazzle[5] must be at (2,2). The first mismatch
		// re-enables input and returns. After 15 matches, the free cell can only be (4,4), so the
		// puzzle is solved and input stays disabled while the exit runs.
		int IndexKazu = 0;
		for(int a = 1 ; a <= 4 ; a ++ ){
			for(int b = 1 ; b <= 4 ; b ++ ){
				if(a == C_Pazzle[IndexKazu].PosX && b == C_Pazzle[IndexKazu].PosY){
					IndexKazu ++;
					if(IndexKazu >= C_Pazzle.Length){
						boPazzleCompleteFlg = true;
						StartCoroutine("ExitAnimation");
						return;
					}
				}else{
					AppMainManager.MsGameButtonFlg(true);
					return;
				}
			}
		}
	}

	void Awake(){
		InitClassSetting ();
		GCgamedatamanager.ReturnNowStageNo = "06";		//リターンするときのﾅﾝﾊﾞｰ
		GCgamedatamanager.ReturnNextStageNo= "07";		//次へ行くときのナンバー

		goPanelObj.transform.FindChild("View1").gameObject.SetActive(true);
		InitPazzle ();
		goPanelObj.transform.FindChild("View1").gameObject.SetActive(false);
	}
	#region ドアをﾀｯﾁﾄﾞｱｱﾆﾒﾀｰｼｮﾝ処理

	//ドアの作動処理
	void ExitDoorClick(){
		if(GCgamemanager.EscapeFlg == true){
			// Stores '1' at StageData position 5, then loads the results scene.
			GCgamedatamanager.SAVEGameDate("StageData",5,'1');
			Application.LoadLevel("SceneResults");
			Resources.UnloadUnusedAssets();
			return;
		}
	}
	
	//ドアの作動処理　終わり
	#endregion
	IEnumerator ExitAnimation(){
		// Started after the final piece lands: waits 0.8 s, then closes zooms, hides goZoomObj,
		// clears selections and talk, and opens the door from view 0.
		yield return new WaitForSeconds (0.8f);
		GCzoommanager.BaseZoomALLEnd();
		goZoomObj.SetActive(false);
		GCitemmanager.baseIconItemALLChoiceOff();
		GCgamemanager.ViewSetting(0);
		GCtalkingframemanager.EndTalking();
		GCgamemanager.BaseDoorOpenAnime ("Up");
	}


	void HideObjPracticePlsy(){
	}
	//さわった時の処理
	void ItemTouch(string ItemName){
		switch(ItemName){
		case "KanseiPanel":
				GCtalkingframemanager.StartTalking(6);
				break;
		}
	}
	//アイテムをｹﾞｯﾄした時の処理
	public void StItemGet(string ItemName){
		bool boGetFlg = GCitemmanager.baseItemGet (ItemName);
		if(boGetFlg == false) return;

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
		}
	}

	//ViCharaタップしたとき
	void ViChara(){
		GCtalkingframemanager.StartTalking (8);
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
		case "ZoomItem1":
				break;
		case "ZoomItem2":
				break;
		case "ZoomItem3":
				break;
		case "ZoomItem4":
				break;
		}
	}
}
