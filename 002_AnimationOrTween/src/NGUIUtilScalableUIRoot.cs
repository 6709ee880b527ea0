/*
 * Every frame, forces the UIRoot on this object into fixed-size scaling and clears its minimum and
 * maximum height limits. When the screen is taller than the manual aspect, it raises the manual
 * height so the full manual width stays in view.
 */
using UnityEngine;

public class NGUIUtilScalableUIRoot : MonoBehaviour
{
	public int manualWidth = 640;
	public int manualHeight = 960;
	
	private UIRoot uiRoot_ = null;
	public float ratio
	{
		get
		{
			if(! (bool)uiRoot_) return 1;
			return (float)Screen.height/(float)uiRoot_.manualHeight;
		}
	}
	
	void Awake() 
	{
		uiRoot_ = GetComponent<UIRoot>();
	}
	
	void Update()
	{
		if(! (bool)uiRoot_ || manualWidth <= 0 || manualHeight <= 0) return;
		int actualHeight = manualHeight;
		// Example: a 640x1136 screen with a manual size of 640x960 gives 1136*640/(640*960) ≈
		// 1.18, so the height becomes 1136. Screens wider than the manual aspect keep 960.
		float ratio = (float)(Screen.height * manualWidth)/(float)(Screen.width * manualHeight);	// 想定外比率
		if(ratio > 1.0f) actualHeight = (int)(actualHeight * ratio);
		if(uiRoot_.scalingStyle != UIRoot.Scaling.FixedSize)
		{
			// 強制固定サイズ化
			uiRoot_.scalingStyle = UIRoot.Scaling.FixedSize;
		}
		if(uiRoot_.manualHeight != actualHeight)
		{
			// UIRoot.manualHeight 値の自動変更
			uiRoot_.manualHeight = actualHeight;
		}
		if(uiRoot_.minimumHeight > 1)
		{
			// 画面サイズ低下時の最小値を強制的に無効化させる
			uiRoot_.minimumHeight = 1;
		}
		if(uiRoot_.maximumHeight < int.MaxValue)
		{
			// 画面サイズ増大時の最大値を強制的に無効化させる
			uiRoot_.maximumHeight = int.MaxValue;
		}
	}
}
