/*
 * On disable, sends the configured message name to the target, which defaults to the object tagged
 * GameManager.
 */
using UnityEngine;

public class HideObjPractice : MonoBehaviour {

	[SerializeField]
	private GameObject TargetObj;

	[SerializeField]
	string functionName = "HideObjPracticePlsy"; 

	private void OnDisable(){
			if(null == TargetObj){
			TargetObj = GameObject.FindGameObjectWithTag("GameManager");
			}
			TargetObj.SendMessage (functionName);
	}
}
