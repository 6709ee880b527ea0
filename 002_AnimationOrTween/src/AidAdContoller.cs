/*
 * Calls Aid.showDialog once when this object starts, to check how it behaves.
 */
using UnityEngine;

public class AidAdContoller : MonoBehaviour {
	//挙動確認用にAidCall
	void Start(){
		Aid.showDialog();

	}
}
