/*
 * Holds static values shared across scenes: a spot id, a reload flag and an ad flag behind static
 * accessors.
 */
using UnityEngine;

public class GameinfoScript : MonoBehaviour {
	public static string imobileSpotId = "YOUR_IMOBILE_SPOT_ID";
	
	private static bool AidFlg;
    
    public static bool reloadFlg;

	// Use this for initialization
	void Start () {
	
    
	}
	public static void setAidFlg(bool disaAid){
		AidFlg = disaAid;
	}
	public static bool getAidFlg(){
		return AidFlg;
	}
}
