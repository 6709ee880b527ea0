/*
 * Runs a play scene: it shows one of four panel views, switches the footer arrows between changing
 * views and cancelling a zoom, plays the door-opening sequence, and opens header panels and hints.
 * Awake enables buttons, and ViewNumber is the state the view methods share. The door sequence is
 * a chain of iTween callbacks into BaseDoorOpenAnime, running from Up or Side to Shake to End.
 * Several methods find objects by fixed paths under UI Root (2D), so renaming those objects breaks
 * them.
 */
using UnityEngine;
using System.Collections;

public class GameManager : SettingManager {

		//呼び出すビュー配列の数は定数
		private const int VIEW_MAX = 4;
		[SerializeField] private GameObject MenuBar1;
		private GameObject MenuBar2;
		private GameObject Platebar;

		[SerializeField] AudioClip BGM_Pley;
		/// <summary>
		/// Must hold VIEW_MAX non-null panels set in the Inspector, because the view loops index
		/// all four.
		/// </summary>
		[SerializeField] private GameObject[] goPanelView = new GameObject[VIEW_MAX];
		[SerializeField]public ClassSettingItem C_FooterBtnLeft = new ClassSettingItem();
		[SerializeField]public ClassSettingItem C_FooterBtnRight = new ClassSettingItem();

		public AudioClip SE_DoorOpen;
		public AudioClip SE_DoorShake;
		[SerializeField] AudioClip SE_ZoomCancel;
		[SerializeField] AudioClip SE_ViewMove;

		[HideInInspector] public int ViewNumber;
		[HideInInspector] public bool EscapeFlg;

		void OnDestroy(){
				for ( int i = goPanelView.Length - 1; 0 <= i; i-- ){
						goPanelView[i] = null;
				}

				C_FooterBtnLeft = null;
				C_FooterBtnRight = null;
		}

		//------------------  このクラスのメソッド
		void Awake () {

				AppMainManager.MsGameButtonFlg(true);

				//各変数に値を設定
				InitGameManager();
				// InitGameManager runs first and shows only the panel for ViewNumber, which is 0
				// unless set otherwise.
				InitClassSetting();

		}

		//初期設定
		private void InitGameManager ( ) {

				//GetComponentOnInStart
				C_FooterBtnLeft.InitGetComponent ( );
				C_FooterBtnRight.InitGetComponent ( );
				//ViewNumberの区間を表示、そのほかは非表示
				for ( int i = 0; i < VIEW_MAX; i++ ) {
						if ( i == ViewNumber ) {
								goPanelView[i].SetActive ( true );
						} else {
								goPanelView[i].SetActive ( false );
						}
				}
		}

		void Start () {

				//BGMを設定し、再生し、ループするように
				GCaudiomanager.PlayBGM( BGM_Pley , 0.6f , true );

		}


		// -------- 呼び出し関数


		//-------------------------------------------------------------------------------------- ビュー用

		//右矢印が押されたら仮想区間を一つ右区間へ移動、移動すると最も右なら最も左になるように
		//左矢印が押されたら仮想区間を一つ左区間へ移動、移動すると最も左なら最も右になるように
		public void baseFooterViewChangeClick ( string direction ) {

				if ( direction == "Right" ) {
						// The increment inside the conditional yields the new value, so 1 becomes
						// 2 and 3 wraps to 0. Going left, 0 wraps to 3. Any direction other than
						// "Right" counts as left.
						ViewNumber = ( ViewNumber < 3 ) ? ViewNumber += 1 : 0 ;
				} else {
						ViewNumber = ( ViewNumber > 0 ) ? ViewNumber -= 1 : 3;
				}
				//カメラを変えるたびに吹き出しを削除する
				GCtalkingframemanager.EndTalking();
				//表示する
				ViewSetting ( ViewNumber );
		}

		//指定の区間のみ表示し、ほかは非表示
		public void ViewSetting ( int ViewNum ) {

				GCaudiomanager.PlaySE(SE_ViewMove);

				// A ViewNum outside 0 to 3 hides every panel and leaves ViewNumber unchanged.
				for ( int i = 0; i < VIEW_MAX; i++ ) {
						if ( i == ViewNum ) {
								goPanelView[i].SetActive ( true );
								ViewNumber = ViewNum;
						} else {
								goPanelView[i].SetActive ( false );
						}
				}
		}


		//-------------------------------------------------------------------------------------- 拡大縮小用

		public void baseFooterChangeZoomIn ( ){

				//右矢印左矢印の関数と表示スプライトネームの変更
				C_FooterBtnLeft.Changegbm("BaseZoomEnd",string.Empty,0,false);
				// Both arrows get BaseZoomEnd with an empty string, 0 and false, plus the cancel
				// sprite.
				C_FooterBtnLeft.ChangeUisName("play_camera_cancel");

				//右矢印左矢印の関数と表示スプライトネームの変更
				C_FooterBtnRight.Changegbm("BaseZoomEnd",string.Empty,0,false);
				C_FooterBtnRight.ChangeUisName("play_camera_cancel");

		}

		public void baseFooterChangeZoomOut ( ) {

				GCaudiomanager.PlaySE(SE_ZoomCancel);

				//部屋全体を見ている状態　左右矢印は部屋の移動
				//カメラを変えるたびに吹き出しを削除する
				GCtalkingframemanager.EndTalking();

				//右矢印左矢印の関数と表示スプライトネームの変更
				C_FooterBtnLeft.Changegbm("StFooterViewChangeClick","Left",0,false);
				C_FooterBtnLeft.ChangeUisName("play_camera_left");
				// The right arrow mirrors the left with "Right", so both arrows return to changing
				// views.
				C_FooterBtnRight.Changegbm("StFooterViewChangeClick","Right",0,false);
				C_FooterBtnRight.ChangeUisName("play_camera_rite");
		}

		//-------------------------------------------------------------------------------------- オブジェクト発生関連

		//イラスト帳の特定のプレートを取得済みとして保存する
		public void BassGetPlate(int Index){
				// Writes '1' at Index in GalleryData, the character that GalleryMenu and
				// CollectionClick test.
				GCgamedatamanager.SAVEGameDate("GalleryData",Index,'1');
		}

		public void BaseDoorOpenAnime( string Type ){
				Hashtable hash = new Hashtable ();

				switch( Type ){
						case "Up":

								//上に開く
								GameObject goDoor = GameObject.Find ("UI Root (2D)/Camera/Anchor/1_Panel/View0/Door").gameObject;
								// The door rises to local y 430 over 3 seconds, then iTween calls
								// this method on this object with "Shake".
								hash.Add ("Time",  3);
								hash.Add ("y",	  430);
								hash.Add ("islocal", true);			//親からの相対座標
								hash.Add ("easetype",  iTween.EaseType.linear);
								hash.Add ("oncomplete",  "BaseDoorOpenAnime");
								hash.Add ("oncompleteparams",  "Shake");
								hash.Add ("oncompletetarget",  this.gameObject);

								iTween.MoveTo (goDoor, hash);
								GCaudiomanager.StopSE();
								GCaudiomanager.PlaySE(SE_DoorOpen);
								break;
						case "Side":
								//左右に開く
								GameObject goDoorL = GameObject.Find ("UI Root (2D)/Camera/Anchor/1_Panel/View0/DoorL").gameObject;
								GameObject goDoorR = GameObject.Find ("UI Root (2D)/Camera/Anchor/1_Panel/View0/DoorR").gameObject;

								hash.Add ("Time",  3);
								hash.Add ("x",	   -165);
								hash.Add ("islocal", true);
								hash.Add ("easetype",  iTween.EaseType.linear);
								iTween.MoveTo (goDoorL, hash);

								// Hashtable.Add throws on a key that is already present, so the
								// right door needs a fresh table. Only this tween carries the
								// callback, and both doors take 3 seconds, so Shake starts once.
								hash = new Hashtable ();
								hash.Add ("Time",  3);
								hash.Add ("x",	  165);
								hash.Add ("islocal", true);
								hash.Add ("easetype",  iTween.EaseType.linear);
								hash.Add ("oncomplete",  "BaseDoorOpenAnime");
								hash.Add ("oncompleteparams",  "Shake");
								hash.Add ("oncompletetarget",  this.gameObject);
								iTween.MoveTo (goDoorR, hash);

								break;
						case "Shake":
								//Panel
								GameObject goPanel = GameObject.Find ("UI Root (2D)/Camera/Anchor/1_Panel").gameObject;

								hash.Add ("Time",  1);
								hash.Add ("x",		0.01f);
								hash.Add ("islocal", true);
								hash.Add ("easetype",  iTween.EaseType.easeOutQuad);
								hash.Add ("oncomplete", "BaseDoorOpenAnime");
								hash.Add ("oncompleteparams", "End");
								hash.Add ("oncompletetarget", this.gameObject);

								// Shakes the whole panel by 0.01 on x for 1 second, then continues
								// with "End", which sets EscapeFlg and re-enables buttons.
								iTween.ShakePosition (goPanel, hash);
								GCaudiomanager.StopSE();
								GCaudiomanager.PlaySE(SE_DoorShake);
								break;
						case "End":
								GCaudiomanager.StopSE();
								EscapeFlg = true;
								AppMainManager.MsGameButtonFlg(true);
								break;
				}

				hash	 = null;
		}

		//オブジェクトを生成し親をParentTransformに指定
		public void ObjectInstanceStart ( GameObject InstObj , Transform ParentTransform ) {
				GameObject goInstance;

				goInstance = Instantiate ( InstObj ) as GameObject;
				// Assigning parent keeps the world position. Local position and scale are reset
				// afterward so the copy sits at the parent's origin at unit size.
				goInstance.transform.parent					 = ParentTransform;
				goInstance.transform.localPosition			= new Vector3 (0, 0, 0);
				goInstance.transform.localScale				= new Vector3 (1f, 1f, 1f);

				goInstance = null;
		}

		//オブジェクトを生成し親をParentTransformに指定 取得は.prefabからResources.LoadでstringのResLoadNameからロードする
		public void ObjectInstanceStart ( string ResLoadName , Transform ParentTransform ) {
				GameObject goInstance;

				goInstance = Instantiate ( Resources.Load (ResLoadName) ) as GameObject;
				goInstance.transform.parent					 = ParentTransform;
				goInstance.transform.localPosition			= new Vector3 (0, 0, 0);
				goInstance.transform.localScale				= new Vector3 (1f, 1f, 1f);

				goInstance = null;
		}


		//-------------------------------------------------------------------------------------- ヘッダーフッター

		//イラスト帳アイテム探し帳の切り替えボタン
		void MenuButtonClick( int InType ){
				GCaudiomanager.PlaySE(SE_ViewMove);

				if(InType == 1){
						// Type 1 replaces the first header bar with a HeaderBg2 copy and caches
						// its platebar child. Any other value restores the first bar and destroys
						// the copy.
						MenuBar1.SetActive(false);

						MenuBar2 = Instantiate (Resources.Load ("Prefabs/HeaderBg2")) as GameObject;
						MenuBar2.transform.parent		 = GameObject.Find ("UI Root (2D)/Camera/Anchor/4_Header_Footer/0_Header").gameObject.transform;
						MenuBar2.transform.localScale	 = new Vector3 (1f, 1f, 1f);
						MenuBar2.transform.localPosition = new Vector3 (0f, 0f, 0f);

						Platebar = MenuBar2.transform.FindChild("platebar").gameObject;

				}else{
						MenuBar1.SetActive(true);
						Destroy(MenuBar2);
						MenuBar2 = null;
						Resources.UnloadUnusedAssets();
				}
		}


		//----- イラスト帳存在確認
		void CollectionClick(){
				// Platebar is set only by MenuButtonClick(1), so this needs the second header to
				// be open.
				if(!Platebar.activeSelf){
						Platebar.SetActive(true);
				}else{
						Platebar.SetActive(false);
				}

				string shopItemsArray = "";

				shopItemsArray = GCgamedatamanager.ReturnGameData("GalleryData");

				// Each GalleryData character maps to a child named palate1, palate2 and so on.
				// "101" shows palate1 and palate3 and hides palate2, and a missing child throws.
				for ( int j = shopItemsArray.Length, i = 1; i <= j; i++ ) {
						if ( shopItemsArray[i-1] == '1' ){
								Platebar.transform.FindChild("palate"+i.ToString()).gameObject.SetActive(true);
						}else{
								Platebar.transform.FindChild("palate"+i.ToString()).gameObject.SetActive(false);
						}
				}
		}

		void HintClick () {
				// Each click adds a new copy of the hint prefab under the anchor.
				ObjectInstanceStart( "Prefabs/5_Hint" , GameObject.Find ("UI Root (2D)/Camera/Anchor").gameObject.transform );
		}
}
