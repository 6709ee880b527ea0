/*
 * Places a copy of the zoom object under the parent with local origin, unit scale and no rotation,
 * so the how-to-play image can be enlarged.
 */
using UnityEngine;

public class HowToPlayButton : MonoBehaviour {
		[SerializeField] private GameObject	goParentObj;
		[SerializeField] private GameObject	goZoomObj;
	
		//画像を拡大するのに必要なオブジェクトを
		void OpenObj(){
				GameObject goIns;

				goIns = Instantiate( goZoomObj ) as GameObject;
				goIns.transform.parent			= goParentObj.transform;
				goIns.transform.localPosition	= new Vector3 (0, 0, 0);
				goIns.transform.localScale		= new Vector3 (1,1,1);
				goIns.transform.localRotation	= Quaternion.identity;

				goIns				= null;
		}
}
