/*
 * Holds an inspector list of objects and a BGM clip for other scripts to read.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeObjectHolder : MonoBehaviour {

	public List<GameObject> ChangeObject;

	public AudioClip BGM;

	//インスペクタで値が書き換わった時に実行
	void OnValidate(){
	
	}


	//書き換わった後の挙動
	private void SetValidates(ref List<GameObject> list){
		// Leaves exactly one trailing null. Example: [A,null,null] becomes [A,null], and [A,B]
		// becomes [A,B,null].
		if(list[list.Count-1] != null){
			list.Add(null);
		}else{
			for (int i = list.Count-1; i >=0; i--) {
				if(list[i] != null){
					list.Add(null);
					break;
				}else{
					list.RemoveAt(i);
				}
			}
		}
		
		if(list.Count == 0){
			list.Add(null);
		}
	}

	// Use this for initialization
	void Start () {
	}


}
