/*
 * Computes static offsets from the screen size at start, and DisplaySetting later adds them to
 * object positions. For each axis enabled in the inspector, the offset is half of how far the
 * screen exceeds the standard size, capped at the maximum size. A screen at or below the standard
 * size, or a disabled axis, gets 0.
 */
using UnityEngine;

/// <summary>
/// ディスプレイ横幅変動に対応
/// </summary>
public class DisplaySettingManager : MonoBehaviour {

	//横幅座標を変更する場合はTrueにしておく
	[SerializeField]
	private bool ChangeWidthFlg;
	[SerializeField]
	private int MAXWidthSize = 640;
	[SerializeField]
	private int StandardsWidthSize = 640;

	//縦幅座標を変更する場合はTrueにしておく
	[SerializeField]
	private bool ChangeHeightFlg;
	[SerializeField]
	private int MAXHeightSize = 1136;
	[SerializeField]
	private int StandardsHeightSize = 960;

	[HideInInspector]
	public static float ChangeWidthSize = 0;
	[HideInInspector]
	public static float ChangeHeightSize;

	void Start () {
		float InitWidth = Screen.width;
		float InitHeight = Screen.height;
		float ExRate = 2;

		if(ChangeWidthFlg == true){
			if(StandardsWidthSize < InitWidth){
				if(MAXWidthSize > InitWidth){
					// With the defaults of 640 and 640 no width falls strictly between them, so a
					// 750 px screen takes the capped branch and gets 0. With a maximum of 800 it
					// would get (750-640)/2 = 55.
					ChangeWidthSize = (InitWidth - StandardsWidthSize) / ExRate;
				}else{
					ChangeWidthSize = (MAXWidthSize - StandardsWidthSize)/ ExRate;
				}
			}else{
				ChangeWidthSize = 0;
			}
		}else{
			ChangeWidthSize = 0;
		}

		if(ChangeHeightFlg == true){
			if(StandardsHeightSize < InitHeight){
				if(MAXHeightSize > InitHeight){
					// With the defaults of 960 and 1136, a 1000 px screen gives (1000-960)/2 = 20,
					// and a 1136 px screen is capped at (1136-960)/2 = 88.
					ChangeHeightSize = (InitHeight - StandardsHeightSize) / ExRate;
				}else{
					ChangeHeightSize = (MAXHeightSize - StandardsHeightSize)/ ExRate;
				}
			}else{
				ChangeHeightSize = 0;
			}
		}else{
			ChangeHeightSize = 0;
		}
		Debug.Log("DisplaySettingManager [InitWidth=" + InitWidth + "] [ConvertWidth=" + ChangeWidthSize + "]");
		Debug.Log("DisplaySettingManager [InitHeight=" + InitHeight + "] [ConvertHeight=" + ChangeHeightSize + "]");
	}
}
