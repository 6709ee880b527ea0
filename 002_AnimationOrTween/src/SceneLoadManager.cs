/*
 * Runs in the in-between scene: it frees unused assets and garbage, then loads the scene name that
 * AppMainManager stored.
 */
using System;
using UnityEngine;

public class SceneLoadManager : MonoBehaviour {

	void Start () {
		Resources.UnloadUnusedAssets ();
		GC.Collect ();
		GC.WaitForPendingFinalizers ();
		GC.Collect ();
		Application.LoadLevel (AppMainManager.LoadSceneName);
	}

	private void Update(){

	}
}
