/*
 * Builds the stage select screen from the saved StageData string, which holds one character per
 * stage. Each '1' gets a button. The first '0' also gets a button, and then the loop stops, so no
 * later stages are shown. Any other character adds nothing. For example, stage i = 3 uses sprite
 * "stage03", position v3ButtonPos[2] and button argument 3.
 */
using UnityEngine;

//条件のステージ画面
public class StageSelect : MonoBehaviour
{
	private GameDataManager GCgamedatamanager = null;
	[SerializeField] private GameObject ParentObj;
	
	//セレクトステージボタンの座標
	[SerializeField]
	private Vector3[] v3ButtonPos = new Vector3[10]; 

	void Awake()
	{
		// Start reads save data through this reference, so it must be found in Awake first.
		GCgamedatamanager = GameObject.FindGameObjectWithTag("AppManager").GetComponent<GameDataManager>();
	}
	
	void Start ()
	{
		// プレハブからボタンを読み込む
		GameObject GoButt = Resources.Load("Prefabs/StageSelectButton") as GameObject;
		
		//クリアしたステージ（棺）の配列
		string t = GCgamedatamanager.ReturnGameData("StageData");
	
		// i is the 1-based stage number, and t[i-1] is its character.
		for(int i=1;i<=t.Length;i++)
		{
			//選択可能ステージ
			if(t[i-1]=='1')
			{
				GameObject Buttons = Instantiate(GoButt) as GameObject;
	
				//画像No
				Buttons.transform.GetComponent<UISprite>().spriteName = "stage" + i.ToString("00");
				//ステージNoを直接ボタンのスクリプトに受け渡し
				Buttons.GetComponent<GameButtonManager>().intArgument = i;
				
				Buttons.transform.parent = ParentObj.transform;
				Buttons.transform.localScale = new Vector3(1,1,1);
				Buttons.transform.localPosition = v3ButtonPos[i-1];
			}
			else
				if(t[i-1]=='0')
			{
				GameObject Buttons = Instantiate(GoButt) as GameObject;
	
				//画像No
				Buttons.transform.GetComponent<UISprite>().spriteName = "stage" + i.ToString("00");
				//ステージNoを直接ボタンのスクリプトに受け渡し
				Buttons.GetComponent<GameButtonManager>().intArgument = i;
				
				Buttons.transform.parent = ParentObj.transform;
				Buttons.transform.localScale = new Vector3(1,1,1);
				Buttons.transform.localPosition = v3ButtonPos[i-1];
				
				//選択していないのでリターン
				break;
			}
		}
		
	}
	
}
