using UnityEngine;

public class AndroidBackBtn: MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, so a held key requests the interstitial
		// repeatedly.
		if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu)) {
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
