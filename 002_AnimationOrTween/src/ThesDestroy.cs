/*
 * Destroys its own GameObject when ThisObjDestroy is invoked.
 */
using UnityEngine;

public class ThesDestroy : MonoBehaviour {

		//オブジェクトを削除
		void ThisObjDestroy () {
				Destroy(this.gameObject);
		}
}
