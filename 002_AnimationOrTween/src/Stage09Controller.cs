/*
 * Runs stage 09's puzzle room. Start records the current and next stage numbers and caches the
 * four dial sprites on the door. The handlers then turn dials, open zooms and pass items to the
 * shared managers. Each dial touch wraps its counter within 0–9; when all four match the
 * combination, the dials lock and the exit sequence runs. The exit door click saves progress and
 * loads the results scene only if the game manager's escape flag is set. The treasure box zoom
 * first shows the scorpion, and later the memo once boScopionHideFlg is cleared.
 */
using UnityEngine;

public class Stage09Controller : ClassSetting
{
	[SerializeField]
	private GameObject goPanelObj = null;

	[SerializeField]
	private GameObject goZoomObj = null;

	UISprite uisNumberA;
	UISprite uisNumberB;
	UISprite uisNumberC;
	UISprite uisNumberD;

	/// <summary>
	/// Dial counters begin at 1 and stay within 0–9 because DoorTouchSetNum wraps them; the
	/// combination check reads them directly.
	/// </summary>
	private int NumberACount = 1;
	private int NumberBCount = 1;
	private int NumberCCount = 1;
	private int NumberDCount = 1;
	/// <summary>
	/// Stays true until the scorpion zoom object is touched while item slot 5 is chosen. ItemTouch
	/// uses it to choose between spawning the scorpion or the memo.
	/// </summary>
	private bool boScopionHideFlg = true;								// スコーピオン発見フラグ

	[SerializeField]
	private AudioClip SE_Switch = null;      				// ボタンスイッチSE

	[SerializeField]
	private AudioClip SE_ItemDiscovery = null;      		// アイテム発見音SE

	void Start()
	{
		InitClassSetting();

		GCgamedatamanager.ReturnNowStageNo = "09";
		GCgamedatamanager.ReturnNextStageNo = "10";

		// Paths are relative to the panel. If a child is not found, FindChild returns null and
		// GetComponent then throws, so these names must match the scene hierarchy.
		uisNumberA = goPanelObj.transform.FindChild("View0/Door/vi0NumberA").GetComponent<UISprite>();
		uisNumberB = goPanelObj.transform.FindChild("View0/Door/vi0NumberB").GetComponent<UISprite>();
		uisNumberC = goPanelObj.transform.FindChild("View0/Door/vi0NumberC").GetComponent<UISprite>();
		uisNumberD = goPanelObj.transform.FindChild("View0/Door/vi0NumberD").GetComponent<UISprite>();
	}




/*************************************
 * 
 * ドアイベント
 * 
 */
	void ExitDoorClick()															// 脱出
	{
		// Without the escape flag the click does nothing, so the door only leads out after that
		// flag is set.
		if (GCgamemanager.EscapeFlg) {
			// Marks stage slot 8 with '1' under the StageData key before the scene changes.
			GCgamedatamanager.SAVEGameDate ("StageData", 8, '1');

			Application.LoadLevel("SceneResults");								// Resultsにシーン移動
			Resources.UnloadUnusedAssets();
		}
	}




/*************************************
 * 
 * ドードアニメーションイベント
 * 
 */
	void ExitAnimation()				// 時限装置 正解後脱出になる時
	{
		// Input, zooms, item choices and talk are all shut down before the door animation starts,
		// so the player can't act during it.
		AppMainManager.MsGameButtonFlg(false);

		GCzoommanager.BaseZoomALLEnd();								// 全てのズームを解除する

		GCitemmanager.baseIconItemALLChoiceOff();							// アイテム選択のチョイスを全て解除する

		GCgamemanager.ViewSetting(0);												// 元に戻る前にフッター部の三角ボタンなどタッチさせない

		GCtalkingframemanager.EndTalking();										// トークメッセージを閉じる

		GCgamemanager.BaseDoorOpenAnime("Up");									// ドアを開き上方向に閉じる
		// Re-enables the View0 box collider so the view takes touches again after the dials are
		// locked.
		goPanelObj.transform.FindChild("View0").GetComponent<BoxCollider>().enabled = true;	// View0当たりBOXColliderをオンにする
	}




/********************************
 * 
 * ドア パターンボタンタッチ時
 * 
 */
	void DoorTouchSetNum(string NumberT)
	{
		GCaudiomanager.PlaySE(SE_Switch);

		switch (NumberT) {
		case "numA":
			// Pre-increment then wrap: a counter at 9 becomes 10 and resets to 0, so sprite names
			// run from number_a0 to number_a9. From the starting value 1, dial A needs nine
			// touches to read 0.
			if (10 <= ++NumberACount) {
				NumberACount = 0;
			}

			uisNumberA.spriteName = "number_a" + NumberACount.ToString();
			break;

		case "numB":
			if (10 <= ++NumberBCount) {
				NumberBCount = 0;
			}

			uisNumberB.spriteName = "number_b" + NumberBCount.ToString();
			break;

		case "numC":
			if (10 <= ++NumberCCount) {
				NumberCCount = 0;
			}

			uisNumberC.spriteName = "number_c" + NumberCCount.ToString();
			break;

		case "numD":
			if (10 <= ++NumberDCount) {
				NumberDCount = 0;
			}

			uisNumberD.spriteName = "number_d" + NumberDCount.ToString();
			break;
		}

		// Checked after every touch, even for a name that changes no counter. On a match, all four
		// dial colliders are turned off so the combination can't change again, and then the exit
		// sequence runs.
		if (NumberACount == 0 && NumberBCount == 5 && NumberCCount == 6 && NumberDCount == 6) {
			goPanelObj.transform.FindChild("View0/Door/vi0NumberA").GetComponent<BoxCollider>().enabled = false;
			goPanelObj.transform.FindChild("View0/Door/vi0NumberB").GetComponent<BoxCollider>().enabled = false;
			goPanelObj.transform.FindChild("View0/Door/vi0NumberC").GetComponent<BoxCollider>().enabled = false;
			goPanelObj.transform.FindChild("View0/Door/vi0NumberD").GetComponent<BoxCollider>().enabled = false;

			ExitAnimation();
		}
	}




/********************************
 * 
 * 本棚5 隠しオブジェタッチしたら内部のオブジェを消して隠しオブジェ出現を再生する
 * 
 */
    void HideObjPracticePlsy()
	{
	}




/********************************
 * 
 * 選択したアイテムと挙動
 * 
 */
	void ItemTouch(string ItemName)
	{
		switch (ItemName) {
		case "vi1treasueBox":
			GCzoommanager.BaseZoomStart("StageObj/st09/Vi1ZoomtreasueBox", 50, true);

			if (boScopionHideFlg) {
				GameObject goScopion = Instantiate(Resources.Load("StageObj/st09/Vi1ZoomScopion")) as GameObject;
				// Parented under goZoomObj at local origin with unit scale. StZoomObjTouch later
				// finds it there by its "(Clone)" name.
				goScopion.transform.parent = goZoomObj.transform;
				goScopion.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				goScopion.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				goScopion = null;

			} else if (!boScopionHideFlg && !GCitemmanager.C_Item[6].boGetFlg) {
				GCtalkingframemanager.StartTalking(10);

				GameObject goMemo = Instantiate(Resources.Load("StageObj/st09/Vi1ZoomMemo")) as GameObject;
				goMemo.transform.parent = goZoomObj.transform;
				goMemo.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				goMemo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				goMemo = null;
			}
			break;

		case "vi3grafitti":
			GCtalkingframemanager.StartTalking(12);
			break;
		}
	}




/**************************
 * 
 * アイテムゲット
 * @param str アイテム名
 * 
 */
	public void StItemGet(string ItemName)
	{
		// If the item manager refuses the item, none of the scene removals below run.
		bool boItem = GCitemmanager.baseItemGet(ItemName);					// アイテム取得関数を呼び出す、戻り値 bool
		if (boItem == false) {
			return;
		}

		switch (ItemName) {
		case "Item1":
			Destroy(goPanelObj.transform.FindChild("View2/vi2stick").gameObject);				// 棒を消す
			break;

		case "Item2":
			break;

		case "Item3":								// コードを組み合わせたら
			// Expects the memo spawned by ItemTouch or StZoomObjTouch to still exist under
			// goZoomObj.
			Destroy(goZoomObj.transform.FindChild("Vi1ZoomMemo(Clone)").gameObject);	// 暗号を消す
			break;

		case "Item4":
			break;

		case "Item5":
			break;
		}
	}




/*************************************
 * 
 * フロアビュー切り替え矢印ボタンイベント
 * @param direction 移動方向 left right
 * 
 */
	void StFooterViewChangeClick(string direction)
	{
		GCgamemanager.baseFooterViewChangeClick(direction);					// 共通フロアビュー切り替え関数を呼び出す

		switch (GCgamemanager.ViewNumber) {
		case 0: 									// 部屋の扉側
			break;

		case 1: 									// コーナー1
			break;

		case 2:										// コーナー2
			break;

		case 3:
			break;
		}
	}




/**************************
 * 
 * ズームオブジェタッチ時
 * @param str アイテム名
 * 
 */
	void StZoomObjTouch(string ItemName)
	{
		switch (ItemName) {
		case "Vi1ZoomScopion":					// 金庫の中にあるスコーピオンをタッチしたら
			// Works only while item slot 5 is the chosen item; otherwise talk entry 9 is shown and
			// nothing changes.
			if (GCitemmanager.C_Item[5].boChoiceFlg) {							// スティックがセットされていたら
				GCaudiomanager.PlaySE(SE_ItemDiscovery);

				// Cleared first so that later treasure box openings take the memo branch in
				// ItemTouch.
				boScopionHideFlg = false;										// フラグをfalseにする
				GCitemmanager.baseIconItemDelete("Item2");						// アイテムバーのスコーピオンを消す
				Destroy(goZoomObj.transform.FindChild("Vi1ZoomScopion(Clone)").gameObject);		// ズームのスコーピオンを消す

				// ズーム内にメモを表示する
				GameObject goMemo = Instantiate(Resources.Load("StageObj/st09/Vi1ZoomMemo")) as GameObject;
				goMemo.transform.parent = goZoomObj.transform;
				goMemo.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				goMemo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				goMemo = null;

				GCtalkingframemanager.StartTalking(10);										// スコーピオンを見つけた
			} else {
				GCtalkingframemanager.StartTalking(9);										// スティックが必要
			}
			break;

		case "ZoomItem1":															// スティック
			// Needs item slot 1 chosen. The Item1 icon is removed and Item2 is granted through
			// StItemGet, whose Item2 case changes nothing in the scene.
			if (GCitemmanager.C_Item[1].boChoiceFlg) {							// 太い方が選択されていたら
				GCitemmanager.baseIconItemDelete("Item1");							// アイテムバーのスティック消す
				StItemGet("Item2");										// アイテムを取得して所持させる
			}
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
