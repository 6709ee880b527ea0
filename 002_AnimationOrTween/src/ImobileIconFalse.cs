/*
 * Hides ad icon view 1 on wake, then destroys its own object.
 */
using UnityEngine;

public class ImobileIconFalse : MonoBehaviour {
	void  Awake (){
		ImobileIconController.setIconViewEnabled(1, false);
		GameObject.Destroy(this.gameObject);
	}
}
