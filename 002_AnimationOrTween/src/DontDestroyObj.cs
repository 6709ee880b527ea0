/*
 * Persists across scenes, but destroys itself when more than one object tagged AppManager exists.
 */
using UnityEngine;

public class DontDestroyObj : MonoBehaviour {
	
	void Awake(){
		GameObject[] Chks = GameObject.FindGameObjectsWithTag ("AppManager");
		if (Chks.Length > 1) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}
}
