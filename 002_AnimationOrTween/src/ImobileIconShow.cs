using UnityEngine;

public class ImobileIconShow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ImobileIconController.setIconViewEnabled(1, true);
	}
	

}
