/*
 * At start, sets this object's material render queue to the serialized value, 4000 by default,
 * which decides its drawing order.
 */
using UnityEngine;

public class RenderNGUI : MonoBehaviour {

	[SerializeField]
	private int _RenderQueue = 4000;

	void Start () {
		renderer.material.renderQueue = _RenderQueue;
		Transform tr = transform;
		for(int i=0; i<tr.childCount; i++){

		}
	}
}
