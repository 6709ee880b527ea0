/*
 * Holds a stage number and loads the results scene on request.
 */
using UnityEngine;

public class BtnMoveResultsController : MonoBehaviour {
		[HideInInspector] public int	stageNum;

		void MoveResultsActionNomal(){
				Application.LoadLevel("SceneResults");
		}
}
