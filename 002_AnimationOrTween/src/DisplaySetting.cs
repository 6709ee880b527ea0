/*
 * Moves a list of objects by the offsets DisplaySettingManager computes from screen size. It does
 * this once at start and again in each frame where the shared static ChangeFlg is raised. Offsets
 * are added to the current local position, so every call shifts the objects further.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ディスプレイ横幅変動に応じて、オブジェクトの座標変更を行う
/// </summary>
public class DisplaySetting : MonoBehaviour {
	//動かしたい親のゲームオブジェクト
	public List<GameObject> ChangeObject;

	private static bool Flg;

	public static bool ChangeFlg {
		get {
			return Flg;
		}
		set{
			Flg = value;
		}
	}


	void Start () {
		MsChangeDisplay ();
	}


	//インスペクタで値が書き換わった時に実行
	void OnValidate(){
		// Keeps the inspector list ending in exactly one empty slot ready to fill. For example,
		// [A,B] becomes [A,B,null], [A,null,null] becomes [A,null], and an empty list gets a
		// single null.
		if(ChangeObject.Count == 0){
			ChangeObject.Add(null);
		}else{
			if(ChangeObject[ChangeObject.Count-1] != null){
				ChangeObject.Add(null);
			}else{
				for (int i = ChangeObject.Count-1; i >=0; i--) {
					if(ChangeObject[i] != null){
						ChangeObject.Add(null);
						break;
					}else{
						ChangeObject.RemoveAt(i);
					}
				}
			}

			if(ChangeObject.Count == 0){
				ChangeObject.Add(null);
			}
		}
	}

	void Update () {
		if (ChangeFlg) {
			MsChangeDisplay ();
		}
	}

	// Cleared after every instance's Update has moved its objects, so the offset is applied once
	// per raise of the flag.
	void LateUpdate () {
		ChangeFlg = false;
	}

	//設定したオブジェクトの座標を変更する。
	private void MsChangeDisplay(){
		float ApWidthSize = DisplaySettingManager.ChangeWidthSize;
		float ApHeightSize = DisplaySettingManager.ChangeHeightSize;
		// When both offsets are zero nothing moves; null entries are skipped and z keeps its
		// value.
		if(ApWidthSize != 0  || ApHeightSize != 0){
			for (int i = 0; i < ChangeObject.Count; i++) {
				if(ChangeObject[i] != null){
					float wx = ApWidthSize + ChangeObject[i].transform.localPosition.x;
					float wy = ApHeightSize + ChangeObject[i].transform.localPosition.y;
					float wz = ChangeObject[i].transform.localPosition.z;
					ChangeObject[i].transform.localPosition = new Vector3(wx,wy,wz);
				}
			}
		}
	}
}
