// Stand-ins for the two ad SDKs (the interstitial utility and the Aid dialog). Ad services are
// not rebuilt: these put in the engine log what was asked.
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
	public void showIntersAd(GameObject target, int index) { Debug.Log("AdfurikunUtility showIntersAd " + index); }
}

public static class Aid
{
	public static void showDialog() { Debug.Log("Aid showDialog"); }
}
