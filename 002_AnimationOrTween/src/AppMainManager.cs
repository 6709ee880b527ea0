/*
 * Keeps one manager object alive across scenes and holds static state that other scripts share.
 * Awake sets up the attached GameDataManager, AudioManager and BtnActController in that order.
 * Every scene load re-enables the button flag. AppLoadScene stores the target name and loads
 * SceneLoad, and that scene then reads LoadSceneName.
 */
using UnityEngine;

public class AppMainManager : MonoBehaviour {

	 [HideInInspector]
	public static bool GamePlayFlg;

	[HideInInspector]
	public static string LoadSceneName;

	private static bool GameButtonFlg;

	private int Width;
	private int Height;
	private Rect rect1;

	public void Awake(){
		GameObject[] Chks = GameObject.FindGameObjectsWithTag ("AppManager");
		// The search includes this object, so a count above one means an earlier copy already
		// persists, and this copy removes itself before any setup.
		if (Chks.Length > 1) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);


		Width = Screen.width/2;
		Height = Screen.height;
	
		rect1 = new Rect (0, Height, 1, 1);

		//GameDataManagerの初期化
		GetComponent<GameDataManager>().AwakeGameDataManager();

		//AudioManagerの初期化
		GetComponent<AudioManager>().AwakeAudioManager();

		//BtnActControllerの初期化
		GetComponent<BtnActController>().AwakeBtnActController();


		GamePlayFlg = true;
		GameOneClearCheck();

		MsGameButtonFlg(true);
	}


	/// <summary>
	/// ゲームクリア状態の判定
	/// </summary>
	private void GameOneClearCheck(){
		GameDataManager GmDM = GetComponent<GameDataManager>();
		// GameOneClear is set only when ReturnGameOnlyData returns '1' for StageData with 9;
		// otherwise it keeps its current value.
		if (GmDM.ReturnGameOnlyData ("StageData", 9) == '1') {
			GmDM.GameOneClear = true;
		}
	}


	//シーン読み込みのたびに行う処理
	private void OnLevelWasLoaded(){
		MsGameButtonFlg(true);
	}

	private void OnGUI(){
		GUI.TextField (rect1, string.Empty);
	}

	/// <summary>
	/// ロード完了後に、ロードしたシーン名を格納し、暗転終了後、画面遷移をする
	/// </summary>
	public static void AppLoadScene (string SceneName){
		LoadSceneName = SceneName;
		Application.LoadLevel ("SceneLoad");
	}

	/// <summary>
	/// 押しっぱなしを適化させないようにする
	/// </summary>
	public static bool MsGameButtonFlg() {
		return GameButtonFlg;
	}

	public static void MsGameButtonFlg(bool Flg) {
		GameButtonFlg = Flg;
	}
		
}
