/*
 * Creates ad icon view 1 with a zero top margin on wake, then shows it at once.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		int adMarginTop = 0;
		int adLayoutSize = Screen.width;
		// 広告アイコン情報の設定
		ImobileIconController.createAdIcon (1,5,0,adMarginTop,0,0,0,0,false);
		// 広告アイコンの画面表示
		ImobileIconController.setIconViewEnabled(1, true);
	}
		

}
