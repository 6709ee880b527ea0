/*
 * Runs the gallery screen: it shows a menu prefab, replaces it with one of six gallery prefabs
 * when a number is chosen, and rebuilds the menu on close. In galleries four and five a child
 * sprite is animated by changing its sprite name, and a coroutine drives a blink loop while the
 * face index GalleryCount is 1. GalleryCount is shared by the blink loop, the face cycling in
 * ChangeGallery and the gallery6 toggle, and CloseGallery resets it to 1. Secret content opens
 * only when the first six GalleryData flags are all '1'.
 */
using UnityEngine;
using System.Collections;

public class GalleryManager : MonoBehaviour {
		private GameDataManager			GCgamedatamanager;										//ゲームデータ保存クラス格納配列
		private AudioManager				GCaudiomanager;											//オーディオマネージャ

		[SerializeField] private GameObject ParentObj;

		private GameObject goGalleryMenu;														//ギャラリー本体
		private GameObject goGalleryObj;														//ギャラリー本体
		private GameObject goChildgallery;														//ギャラリーボタン格納配列
		private UISprite   uisChildgallery;														//ギャラリーボタン格納配列

		private string NowGalleryType;

		private bool	SecretOpenFlg;

		[SerializeField] private string[] Gallery1spriteName;
		[SerializeField] private string[] Gallery2spriteName;
		[SerializeField] AudioClip BGM_Sound;

		private int GalleryCount = 1;


		//プレートを全て所持しているか確認
		private bool	PlateCheck(){

				string shopItemsArray = "";

				shopItemsArray = GCgamedatamanager.ReturnGameData("GalleryData");

				// Only the first six characters are checked, so the string must be at least six
				// long. "111111" gives true and "111110" gives false.
				if( shopItemsArray[0] == '1' && shopItemsArray[1] == '1' && shopItemsArray[2] == '1' && shopItemsArray[3] == '1' && shopItemsArray[4] == '1' && shopItemsArray[5] == '1' ){
						return true;
				}else{
						return false;
				}
		}

		void Awake () {
				GCgamedatamanager				= GameObject.FindGameObjectWithTag("AppManager").GetComponent<GameDataManager>();	//ゲームデータ保存クラスを取得
				GCaudiomanager					= GameObject.FindGameObjectWithTag("AppManager").GetComponent<AudioManager>();

		}

		void Start () {
				GalleryMenu();
				// OpenGallery reads SecretOpenFlg for galleries five and six, so it must be set
				// here before any gallery can be opened.
				SecretOpenFlg = PlateCheck();

				//BGMを設定し、再生し、ループするように
				GCaudiomanager.PlayBGM( BGM_Sound , 1f , true );
		}

		void OnDestroy(){
				goGalleryMenu = null;
				Resources.UnloadUnusedAssets();
		}

		public void GalleryMenu(){

				//オブジェクトを作る
				goGalleryMenu = Instantiate (Resources.Load ("Prefabs/GalleryS/1_GalleryMenu")) as GameObject;
				goGalleryMenu.transform.parent		 = ParentObj.transform;
				goGalleryMenu.transform.localScale	 = new Vector3 (1f, 1f, 1f);
				goGalleryMenu.transform.localPosition	= new Vector3 (0f, 0f, 0f);

		}

		private void OpenGallery(int OpenNo){
				Destroy(goGalleryMenu);
				// The "Button" child of ParentObj is visible only while a gallery is open;
				// CloseGallery hides it again.
				ParentObj.transform.FindChild("Button").gameObject.SetActive(true);
				goGalleryObj = Instantiate (Resources.Load ("Prefabs/GalleryS/gallery" + OpenNo.ToString() )) as GameObject;
				goGalleryObj.transform.parent		 = ParentObj.transform;
				goGalleryObj.transform.localScale	 = new Vector3 (1f, 1f, 1f);
				goGalleryObj.transform.localPosition = new Vector3 (0f, 0f, 0f);

				// Childgallery is optional in the prefab. When it is absent, the references from
				// the previous gallery are kept.
				if( null != goGalleryObj.transform.FindChild("Childgallery") ){
						goChildgallery				 = goGalleryObj.transform.FindChild("Childgallery").gameObject;
						uisChildgallery				 = goChildgallery.GetComponent<UISprite>();
				}

				switch( OpenNo ){
						case 1:
								NowGalleryType		 = "gallery1";
								break;
						case 2:
								NowGalleryType		 = "gallery2";
								break;
						case 3:
								NowGalleryType		 = "gallery3";
								break;
						case 4:
								NowGalleryType		 = "gallery4";
								SwitchFace(1);
								break;
						case 5:
								NowGalleryType		 = "gallery5";
								if( SecretOpenFlg ){
										SwitchFace(1);
								}else{
										// Without the secret, gallery5 shows face 5, which is
										// sprite index 6, and no blinking starts.
										SwitchFace(5);
								}
								break;
						case 6:
								NowGalleryType		 = "gallery6";
								goChildgallery.SetActive(false);
								break;
				}
		}

		//モードを変更
		private void ChangeGallery( string GalleryType ){

				switch( GalleryType ){
						case "gallery1":
								break;
						case "gallery2":
								break;
						case "gallery3":
								break;
						case "gallery4":
								// Cycles faces 1 to 9. From 9 the increment gives 10, which wraps
								// to 1, and SwitchFace(1) restarts blinking.
								if( ( GalleryCount += 1 ) > 9 ){
										GalleryCount = 1;
								}
								SwitchFace(GalleryCount);
								break;
						case "gallery5":
								if( SecretOpenFlg ){
										if( ( GalleryCount += 1 ) > 5 ){
												GalleryCount = 1;
										}
										SwitchFace(GalleryCount);
								}
								break;
						case "gallery6":
								// Here GalleryCount is a two-state toggle: 1 means the child is
								// hidden, as OpenGallery leaves it, and 2 means it is shown.
								if( SecretOpenFlg ){
										if( GalleryCount == 1 ){
												goChildgallery.SetActive(true);
												GalleryCount = 2;
										}else{
												goChildgallery.SetActive(false);
												GalleryCount = 1;
										}
								}
								break;
				}
		}

		private void CloseGallery(){
				GalleryCount = 1;
				// The coroutine is always started by its string name, which is what allows
				// StopCoroutine to stop it by name.
				StopCoroutine("MabatakiAnime");
				Destroy(goGalleryObj);
				goGalleryObj = null;
				ParentObj.transform.FindChild("Button").gameObject.SetActive(false);
				GalleryMenu();
		}

		//回すスプライトネームを変える
		private void SwitchSpriteName( int No ){
				// No indexes the Inspector array for the open gallery. Gallery1spriteName needs at
				// least 11 entries, because SwitchFace(9) asks for index 10. Gallery2spriteName
				// needs at least 7 for faces up to 5. All other galleries ignore the call.
				switch( NowGalleryType ){
						case "gallery1":
								break;
						case "gallery2":
								break;
						case "gallery3":
								break;
						case "gallery4":
								uisChildgallery.spriteName = Gallery1spriteName[No];
								break;
						case "gallery5":
								uisChildgallery.spriteName = Gallery2spriteName[No];
								break;
						case "gallery6":
								break;
				}
		}

		//瞬きアニメ
		IEnumerator MabatakiAnime(){
				// Integer Random.Range excludes its maximum, so this first wait is always 1
				// second.
				int X = Random.Range(1,2);
				float WaitTime = 0.08f;

				yield return new WaitForSeconds((float)X);

				// Indexes 1 then 2 at 0.08 seconds each, then back to 0, make one blink. It runs
				// twice with 0.13 seconds between.
				for( int i = 1; i < 3; i++ ){
						SwitchSpriteName(i);
						yield return new WaitForSeconds(WaitTime);
				}

				SwitchSpriteName(0);

				yield return new WaitForSeconds(WaitTime+0.05f);

				for( int i = 1; i < 3; i++ ){
						SwitchSpriteName(i);
						yield return new WaitForSeconds(WaitTime);
				}

				SwitchSpriteName(0);

				// Range(2,4) gives 2 or 3 seconds of open eyes.
				X = Random.Range(2,4);
				yield return new WaitForSeconds((float)X);



				// The loop continues only while GalleryCount is still 1: SwitchFace(1) stops this
				// run and starts a fresh one.
				if( GalleryCount == 1 ){
						SwitchFace(1);
				}

				yield break;
		}

		/// <summary>
		/// Face 1 restarts the blink loop from sprite 0. Faces 2 to 9 stop blinking and show the
		/// still sprite at index F_Type + 1, so face 4 shows index 5. Any other value only stops
		/// blinking and stores the number.
		/// </summary>
		public void SwitchFace(int F_Type){
				GalleryCount = F_Type;
				if( F_Type == 1 ){
						StopCoroutine("MabatakiAnime");
						SwitchSpriteName(0);
						StartCoroutine("MabatakiAnime");
				}else{
						StopCoroutine("MabatakiAnime");
						switch( F_Type ){
								case 2:
										SwitchSpriteName(3);
										break;
								case 3:
										SwitchSpriteName(4);
										break;
								case 4:
										SwitchSpriteName(5);
										break;
								case 5:
										SwitchSpriteName(6);
										break;
								case 6:
										SwitchSpriteName(7);
										break;
								case 7:
										SwitchSpriteName(8);
										break;
								case 8:
										SwitchSpriteName(9);
										break;
								case 9:
										SwitchSpriteName(10);
										break;
						}
				}
		}

}
