/*
 * Stays alive across scenes and, every frame, writes used heap in megabytes against system memory
 * size to setobj's UILabel.
 */
using UnityEngine;

public class DebugScript : MonoBehaviour {
	 private UILabel Label ;
	private string str;

	public GameObject setobj;

	private void Awake(){
		DontDestroyOnLoad (this);
		Label = (UILabel)setobj.GetComponent ("UILabel");
	}

	// Update is called once per frame
	void Update () {
		MemoriCheck ();
	}

	//物理メモリ容量対容量使用率を表示
	private void MemoriCheck(){
		// 1048576 bytes make a megabyte; integer division drops the fraction.
		str = (Profiler.usedHeapSize / 1048576) + " / " + SystemInfo.systemMemorySize + " MB";
		Label.text = str;
	}
}
