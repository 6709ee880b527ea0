/*
 * Loads scenes and opens outside links in response to button presses. GameButtonManager's
 * SendMessage can reach the private scene methods by name. Every one of them except
 * AppLoadStageSelect stops all audio before asking AppMainManager to load a scene.
 * AwakeBtnActController is not a Unity message, so it must be called before any of these methods
 * run; until then both references stay null.
 */
using UnityEngine;

public class BtnActController : MonoBehaviour {
		private GameDataManager			GCgamedatamanager;										//ゲームデータ保存クラス格納配列
		private AudioManager			GCaudiomanager;											//オーディオマネージャ

		//GetComponentOnInStart
		public void AwakeBtnActController(){
				GCgamedatamanager	= GetComponent<GameDataManager>();	//ゲームデータ保存クラスを取得
				GCaudiomanager		= GameObject.FindGameObjectWithTag("AppManager").GetComponent<AudioManager>();
		}

		//-------------------------------------------------------------------------------------- 呼び出し関数

		//シーン移動用
		private void AppLoadTitle(){
				GCaudiomanager.StopALLAusio();
				AppMainManager.AppLoadScene("SceneTop");
		}
		private void AppLoadStart(){
				Resources.UnloadUnusedAssets();
				GCaudiomanager.StopALLAusio();
				// The scene name is "Stage" followed by the exact string ReturnLatestStageData
				// gives, so it must match a stage scene's suffix. Unused assets are released
				// before the load.
				AppMainManager.AppLoadScene( "Stage" + GCgamedatamanager.ReturnLatestStageData() );
		}
		
		private void AppLoadNextStage(){
				GCaudiomanager.StopALLAusio();
				AppMainManager.AppLoadScene( "Stage" + GCgamedatamanager.ReturnNextStageNo );	//ステージシーン読み込み
		}

		private void AppLoadSelectStart( int StageNo ){
				string StageName;
				// The "00" format pads to two digits, so 3 gives "Stage03" and 12 gives "Stage12".
				// Values of 100 or more give three digits.
				StageName = StageNo.ToString("00");
				GCaudiomanager.StopALLAusio();
				AppMainManager.AppLoadScene( "Stage" + StageName );	
		}

		private void AppLoadStageSelect(){
				AppMainManager.AppLoadScene( "SceneStageSelect" );
		}

		private void AppLoadReStart(){
				GCaudiomanager.StopALLAusio();
					AppMainManager.AppLoadScene( "Stage" + GCgamedatamanager.ReturnNowStageNo );
		}
		private void AppLoadIllustratedBook(){
				GCaudiomanager.StopALLAusio();
				AppMainManager.AppLoadScene("SceneGallery");	
		}

		public void callLine() {
				Application.OpenURL("http://links.example/line");
		}

		public void callTwitter() {
				Application.OpenURL("http://links.example/twitter");
		}

		public void callReview() {
				Application.OpenURL("http://links.example/review");
		}

		public void callAppliPromotion() {
				Debug.Log("[Button] callAppliPromotion");
				// This only works on Android. It fetches the current activity from UnityPlayer and
				// hands it to the plugin class's static showWall method.
				AndroidJavaClass  wallClass  = new AndroidJavaClass("com.amoad.amoadsdk.unity.WallPlugin");
				AndroidJavaClass  playerClass   = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity   = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
				wallClass.CallStatic("showWall", currentActivity);
		}

}
