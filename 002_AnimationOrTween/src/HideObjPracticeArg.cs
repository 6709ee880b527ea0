/*
 * On disable, sends HideObjPracticeArg with the configured string to the target, which falls back
 * to the object tagged GameManager.
 */
using UnityEngine;

public class HideObjPracticeArg : MonoBehaviour {

	[SerializeField]
	private GameObject TargetObj;
	[SerializeField]
	private string strArgument;

	string functionName = "HideObjPracticeArg"; 

	void OnDisable(){
		if(null == TargetObj){
			TargetObj = GameObject.FindGameObjectWithTag("GameManager");
		}
		TargetObj.SendMessage (functionName, strArgument);
	}
}
