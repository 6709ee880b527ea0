/*
 * On wake, sets a static flag when the screen height is exactly 1.5 times its width. Also offers a
 * static helper that sets an object's local position, rotation and scale.
 */
using UnityEngine;

public class JudgeDeviceController : MonoBehaviour {


	static GameObject targetObject;
	static Vector3 objectPosition;
	static Vector3 objectRotation;
	static Vector3 objectScale;
	

	private static bool flag4s;

	void Awake()
	{
		float height = Screen.height;
		float width = Screen.width;
		// Example: a width of 640 gives 960, so a 640x960 screen sets the flag, while 640x1136
		// leaves it unset.
		float h = 3.0f*width / 2.0f;	//端末の位置を判定

		if (h == height) {	//	iPhone4s
			flag4s = true;
		}//	iPhone5

	}

	// Use this for initialization
	void Start () {


	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static bool getFlag4s(){
		return flag4s;
	}
	public static void ObjectPositionSetting(GameObject tmpObject, Vector3 tmpPosition, Vector3 tmpRotation, Vector3 tmpScale){
		
		targetObject = tmpObject;
		objectPosition = tmpPosition;
		objectRotation = tmpRotation;
		objectScale = tmpScale;
		
		targetObject.transform.localPosition = objectPosition;
		targetObject.transform.localRotation = Quaternion.Euler(objectRotation);
		targetObject.transform.localScale = objectScale;
		
	}
}
