/*
 * Every frame, a press of Home, Escape or Menu makes the scene's AdfurikunUtility object, if there
 * is one, show an interstitial ad. The pause and quit handlers do nothing.
 */
using UnityEngine;

public class AndroidBackBtn: MonoBehaviour {
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)) {
			GameObject Adfurikun= GameObject.Find("AdfurikunUtility");
			if(null != Adfurikun){
				Debug.Log("StartAd");
				AdfurikunUtility au = (AdfurikunUtility)Adfurikun.GetComponent("AdfurikunUtility");
				au.showIntersAd(Adfurikun,(int)0);
			}
			return;
		}
	}
	void OnApplicationPause(bool pause) {
		if(pause) {

		} else {

		}
	}

	void OnApplicationQuit() {
	
	}

}
