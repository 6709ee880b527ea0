/*
 * When this component is disabled, also deactivates its game object if that object is still
 * active.
 */
using UnityEngine;

public class HideObjNonIndication : MonoBehaviour {
	private void OnDisable(){
		if (this.gameObject.activeSelf) {
			this.gameObject.SetActive (false);
		}
	}
}
