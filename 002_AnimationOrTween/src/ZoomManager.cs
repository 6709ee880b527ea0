/*
 * Manages a stack of zoom-in views laid over the game screen. Each level instantiates a Resources
 * prefab under ParentObj, places it just above a shared dark backdrop, and raises the backdrop's
 * depth while saving the old depth. ZoomOut pops one level, restoring the saved depth and showing
 * the object beneath; BaseZoomALLEnd clears every level at once. The public Base methods wrap
 * these steps with footer switching, ending the current talk, clearing item selection and
 * unloading unused assets.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class ZoomManager : MonoBehaviour {
	private GameManager GCgamemanager;
	private ItemManager GCitemmanager;
	private TalkingFrameManager GCtalkingframemanager;
	[SerializeField]
	private GameObject ParentObj;	//親オブジェクト
	[SerializeField]
	private GameObject goZmBg;		//黒い光背オブジェ
	private UISprite uisZmBg;
	/// <summary>
	/// ZoomCount, LiZmDepth.Count and LiZmObj.Count stay equal: each new level adds one to each, a
	/// replacement keeps all three unchanged, and ZoomOut removes one from each.
	/// </summary>
	private int ZoomCount;
	private List<int> LiZmDepth = new List<int>();
	private List<GameObject> LiZmObj = new List<GameObject>();

	///////////////////////////////
	private void OnDestroy() {		//シーンoff時に呼ばれる
		LiZmDepth = null;
		LiZmObj = null;
	}

	/// <summary>初期化</summary>
	void Awake () {
		GCgamemanager = GetComponent<GameManager>();
		GCitemmanager = GetComponent<ItemManager>();
		GCtalkingframemanager = GetComponent<TalkingFrameManager>();
		uisZmBg = goZmBg.GetComponent<UISprite>();
		ZoomCount = 0;
	}
	//////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>ズームインオブジェクト生成</summary>
	/// <param name="ResPath">ロードするプレハブの相対パス＆パネル名</param>
	/// <param name="depth">UIの奥行き</param>
	/// <param name="LeaveFlg">前のオブジェを表示したままにするか</param>
	private void ZoomIn(string ResPath , int depth , bool LeaveFlg) {
		// With LeaveFlg false, the object beneath a deeper level is hidden, and ZoomOut shows it
		// again.
		if(ZoomCount != 0) {
			// At the same or a lower depth than the current backdrop, the new object replaces the
			// top one instead of stacking on it.
			if(depth <= uisZmBg.depth) ResourecesZmObjDelete();
			else if(!LeaveFlg) LiZmObj.Last().SetActive(false);
		}
		if(!goZmBg.activeSelf) goZmBg.SetActive(true);

		// Example: backdrop depth 5, ZoomIn at depth 10 saves 5, sets the backdrop to 10 and
		// places the object at 11; a second ZoomIn at 10 only replaces the object at 11.
		if(ZoomCount == 0 || depth > uisZmBg.depth) {
			LiZmDepth.Add(uisZmBg.depth);
			ZoomCount ++;
			uisZmBg.depth = depth;
		}
		GameObject goInst = Instantiate (Resources.Load (ResPath)) as GameObject;
		goInst.transform.parent = ParentObj.transform;
		goInst.transform.localPosition = new Vector3(0f, 0f, 0f);
		goInst.transform.localScale = new Vector3(1f, 1f, 1f);

		// One above the backdrop, so the loaded object draws over it.
		goInst.GetComponent<UISprite>().depth = depth + 1;
		LiZmObj.Add(goInst);

		goInst = null;
	}



	//////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>ズームアウト＆OFF</summary>
	private void ZoomOut() {
		if(ZoomCount != 0) {
			// Restores the depth saved when this level opened, then drops it.
			uisZmBg.depth = LiZmDepth.Last();
			LiZmDepth.RemoveAt(LiZmDepth.Count - 1);
			ResourecesZmObjDelete();
			ZoomCount --;
			// The level beneath becomes visible again even if LeaveFlg had hidden it.
			if(ZoomCount != 0) LiZmObj.Last().SetActive(true);
		}
		if(ZoomCount == 0) {
			goZmBg.SetActive(false);
		}
	}

	/// <summary>ロードオブジェDELETE</summary>
	private void ResourecesZmObjDelete() {
		if(LiZmObj.Count != 0) {
			Destroy(LiZmObj.Last());
			LiZmObj[LiZmObj.Count - 1] = null;
			LiZmObj.RemoveAt(LiZmObj.Count - 1);
		}
	}
	/// <summary>ロードオブジェAllDELETE</summary>
	private void ResourecesZmObjALLDelete() {
		while(LiZmObj.Count != 0) {
			Destroy(LiZmObj.Last());
			LiZmObj[LiZmObj.Count - 1] = null;
			LiZmObj.RemoveAt(LiZmObj.Count - 1);
		}
	}
	//ゲーム内からズーム生成させるメソッド////////////////////////////////////////////////////////////////////
	/// <summary>ズームイン生成メソッド</summary>
	/// <param name="spriteName">ロードするプレハブのパス</param>
	/// <param name="depth">オブジェDepth</param>
	/// <param name="LeaveFlg">前のオブジェを表示したままにするか</param>
	public void BaseZoomStart(string spriteName , int depth, bool LeaveFlg = true) {
		ParentObj.SetActive(true);
		// The footer switches to zoom mode only when the first level opens.
		if(ZoomCount <= 0)GCgamemanager.baseFooterChangeZoomIn();//ゲームボタン非表示、階数がゼロなら一回だけ
		ZoomIn(spriteName,depth,LeaveFlg);

	}
	/// <summary>ズームアウトメソッド</summary>
	public void BaseZoomEnd() {//一つ下へ
		GCtalkingframemanager.EndTalking();
		ZoomOut();
		GCitemmanager.baseIconItemALLChoiceOff();
		// Only when the last level closes are the parent and footer restored and unused assets
		// released.
		if(ZoomCount <= 0) {
			ParentObj.SetActive(false);
			GCgamemanager.baseFooterChangeZoomOut();
			Resources.UnloadUnusedAssets();
		}
	}
	 //メソッド//////////////////////////////////////////////////////////////////////////////
	/// <summary>ズームアウトメソッド</summary>
	public void BaseZoomALLEnd() {//ALL削除
		GCtalkingframemanager.EndTalking();

		if(LiZmDepth.Count != 0) {
			// The first saved depth is the backdrop's depth from before any zoom.
			uisZmBg.depth = LiZmDepth.First();
			LiZmDepth.Clear();
		}
		
		ResourecesZmObjALLDelete();
		// Counters and lists are reset together, so the next BaseZoomStart opens a fresh first
		// level.
		ZoomCount = 0;
		goZmBg.SetActive(false);
		GCitemmanager.baseIconItemALLChoiceOff();
		Resources.UnloadUnusedAssets();
		GCgamemanager.baseFooterChangeZoomOut();

	}

}
