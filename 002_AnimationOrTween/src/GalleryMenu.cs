/*
 * Builds six gallery buttons from a prefab when the menu appears. Each button gets its number 1 to
 * 6 as the integer argument its GameButtonManager sends. A button loses its NotButton child when
 * the matching GalleryData character is '1', so GalleryData must hold at least six characters.
 */
using UnityEngine;

public class GalleryMenu : MonoBehaviour {

		//他スクリプト格納用
		private GameDataManager			GCgamedatamanager;

		[SerializeField] private GameObject ParentObj;

		void Awake(){

				GCgamedatamanager	= GameObject.FindGameObjectWithTag("AppManager").GetComponent<GameDataManager>();	//ゲームデータ保存クラスを取得
		}

		void Start () {
				GameObject instantiateCube = Resources.Load ("Prefabs/GalleryS/GakkeryButton") as GameObject;
				GameObject Ins_Cube;

				string shopItemsArray = "";

				shopItemsArray = GCgamedatamanager.ReturnGameData("GalleryData");

				for ( int j = 6, i = 1; i <= j; i++ ) {
						// Button i reads character i-1, so "100001" unlocks buttons 1 and 6.
						Ins_Cube = Instantiate (instantiateCube) as GameObject;
						Ins_Cube.name = "gallery" + i.ToString("0"); // コピー名指定

						Ins_Cube.transform.GetComponent<UISprite>().spriteName = "galleryicon" +  i.ToString("0");
						Ins_Cube.GetComponent<GameButtonManager>().intArgument = i;

						Ins_Cube.transform.parent		  = ParentObj.transform;
						Ins_Cube.transform.localScale = new Vector3 (1f, 1f, 1f);

						//対象ギャラリーを所持している場合
						if ( shopItemsArray[i-1] == '1' ){
								//Notボタンを削除
								GameObject.Destroy(Ins_Cube.transform.FindChild("NotButton").gameObject);
						}

						ParentObj.GetComponent<UIGrid>().Reposition();

						Ins_Cube = null;
				}

				return;
		}

}
