/*
 * Unloads unused assets from OnDestroy, which also runs when this object's scene unloads.
 */
using UnityEngine;

/// <summary>
/// オブジェクト破棄時にUnityでつかってないResourcesを開放
/// </summary>
public class ResourcesRelease : MonoBehaviour {
	private void OnDestroy(){
		Resources.UnloadUnusedAssets ();
	}
}
