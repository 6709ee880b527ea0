/*
 * Gathers references to the scene's managers in one place. Four come from components on this
 * object, and the data and audio managers come from the object tagged AppManager. Awake fills
 * nothing, so InitClassSetting must run before any field is read.
 */
using UnityEngine;

public class ClassSetting : MonoBehaviour {

		//スクリプトの格納変数
		[HideInInspector]	public ZoomManager				GCzoommanager;
		[HideInInspector]	public ItemManager				GCitemmanager;
		[HideInInspector]	public GameDataManager			GCgamedatamanager;
		[HideInInspector]	public GameManager				GCgamemanager;
		[HideInInspector]	public AudioManager				GCaudiomanager;
		[HideInInspector]	public TalkingFrameManager		GCtalkingframemanager;

		void Awake () {
		}

		//-------------------------------------------------- Sceneに当てられたスクリプトの初期化
		public void InitClassSetting () {

				//他スクリプトの格納
				GCzoommanager				= GetComponent<ZoomManager>();				//拡大管理クラスを取得
				GCitemmanager				= GetComponent<ItemManager>();				//アイテム管理クラスを取得
				GCgamedatamanager			= GameObject.FindGameObjectWithTag("AppManager").GetComponent<GameDataManager>();	//ゲームデータ保存クラスを取得
				GCgamemanager				= GetComponent<GameManager>();				//ゲーム管理クラスを取得
				GCaudiomanager				= GameObject.FindGameObjectWithTag("AppManager").GetComponent<AudioManager>();
				GCtalkingframemanager		= GetComponent<TalkingFrameManager>();
		}
}
