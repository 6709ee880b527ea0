/*
 * Responds to the OnClick message sent to this object, as NGUI sends it for taps.
 */
using UnityEngine;

/// <summary>
/// オブジェクトをタッチするとそのオブジェクト自身を削除する。ボタンなどにアタッチしてください。
/// </summary>
public class TachDestroyObj : MonoBehaviour {
	void OnClick(){
		Destroy (this.gameObject);
	}
}
