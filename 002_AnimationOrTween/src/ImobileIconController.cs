/*
 * Calls static methods of an Android Java plugin class through Unity's AndroidJavaClass. Each call
 * looks up the current activity from UnityPlayer and passes it to the plugin. Creation also passes
 * the publisher and spot ids held here, and sets up an icon ad view under a numeric id chosen by
 * the caller. The show or hide call then refers to that view by the same id, as AdsManager does
 * with 1.
 */
using UnityEngine;

public class ImobileIconController : MonoBehaviour {
	private const int ImobilePublisherId = 0; // placeholder: YOUR_IMOBILE_PUBLISHER_ID
	private const int ImobileSpotId = 0; // placeholder: YOUR_IMOBILE_SPOT_ID

	public static void createAdIcon( int adIconViewId,int iconNumber,int adLayoutWidth,int marginTop,int marginLeft,int marginRight,int iconSize,int iconSpace, bool titleEnable ) {
		AndroidJavaClass javaObjectIconController= new AndroidJavaClass("com.garvolio.imoblieiconplugin.IconController");
		AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
		// The arguments are matched to the Java method by their order, so the fixed trailing false
		// must stay after titleEnable.
		javaObjectIconController
			.CallStatic("createAdIcon", javaObject, ImobilePublisherId,ImobileSpotId,adIconViewId,iconNumber, adLayoutWidth,marginTop,marginLeft,marginRight,iconSize,iconSpace,titleEnable,false);
	}
	public static void setIconViewEnabled( int viewId, bool enable) {
		AndroidJavaClass javaObjectIconController= new AndroidJavaClass("com.garvolio.imoblieiconplugin.IconController");
		AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
		javaObjectIconController
			.CallStatic("enableAdIcon", javaObject, viewId, enable);
	}

}
