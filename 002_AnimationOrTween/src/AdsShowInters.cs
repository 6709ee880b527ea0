/*
 * Runs only when GameinfoScript's stored flag is false. After 0.78 seconds it finds the
 * AdfurikunUtility object, if the scene has one, and asks it to show an interstitial ad.
 */
using UnityEngine;
using System.Collections;

public class AdsShowInters : MonoBehaviour {
	// Use this for initialization
	IEnumerator Start () {
		bool AidFlg = GameinfoScript.getAidFlg ();
		if (AidFlg == false) {
			yield return new WaitForSeconds (0.78f);
			GameObject Adfurikun= GameObject.Find("AdfurikunUtility");
			if(null != Adfurikun){
				Debug.Log("StartAd");
				AdfurikunUtility au = (AdfurikunUtility)Adfurikun.GetComponent("AdfurikunUtility");
				au.showIntersAd(Adfurikun,(int)0);
			}
		}
	}
}
