/*
 * Destroys its whole game object as soon as this component is disabled.
 */
using UnityEngine;

public class HideObjDestroy : MonoBehaviour {
	void OnDisable(){
		Destroy (this.gameObject);
	}
}
