/*
 * Applies a local position, Euler rotation and scale to the given object, and keeps the values
 * last passed in in fields.
 */
using UnityEngine;

public class DeviceObjectController : MonoBehaviour {

    GameObject targetObject;
    Vector3 objectPosition;
    Vector3 objectRotation;
    Vector3 objectScale;
	
	public void ObjectPositionSetting(GameObject tmpObject, Vector3 tmpPosition, Vector3 tmpRotation, Vector3 tmpScale){

        targetObject = tmpObject;
        objectPosition = tmpPosition;
        objectRotation = tmpRotation;
        objectScale = tmpScale;

        targetObject.transform.localPosition = objectPosition;
        // The rotation arrives as Euler angles in degrees and is turned into the quaternion that
        // localRotation takes.
        targetObject.transform.localRotation = Quaternion.Euler(objectRotation);
        targetObject.transform.localScale = objectScale;
	}
}
