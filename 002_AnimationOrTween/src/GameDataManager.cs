/*
 * Keeps save data as strings of '0'/'1' flags, one string per ClassGameData entry, stored in
 * PlayerPrefs under each entry's PrsDataName. LOADGameDate writes the initial string for any key
 * not yet saved, then reads every entry into memory. SAVEGameDate changes a single character and
 * writes the string back at once. The Return methods read from the in-memory copies, so
 * LOADGameDate must have run first.
 */
using UnityEngine;

public  class GameDataManager : MonoBehaviour {
	private const int MAX_PrsDATA = 2;	//保存データ数の定数
	[SerializeField]
	public ClassGameData[] C_GameData = new ClassGameData[ MAX_PrsDATA ];
	/// <summary>DataClass</summary>
	[System.Serializable]
	public class ClassGameData {
		public string PrsDataName;			//PrsData名
		[HideInInspector]
		public string PrsData;				//保存データ用
		[SerializeField]
		private string PrsDataInit = "000";//初期化
		[SerializeField]
		private string PrsDataMAX = "111";	//MAX全開放
		/// <summary>初期化</summary>
	public void InitData() {		//初期化
		PrsData = PrsDataInit;
	}
	/// <summary>MAX</summary>
	public void MaxData() {		//MAX
			PrsData = PrsDataMAX;
		}
	}

	[HideInInspector]
	public string stEndType;			//エンディングの種類
	[HideInInspector]
	public bool GalleryOpenFlg;			//ギャラリーに関する情報
	[HideInInspector]
	public bool GameOneClear;			//クリアフラグです。
	private string NowStageNo;
	private string NextStageNo;

	///////////////////////////////
	public void AwakeGameDataManager() {
		LOADGameDate();
	}
	/// <summary>今のステージ番号</summary>
	public string ReturnNowStageNo {
		get{ return NowStageNo;}
		set{NowStageNo = value;}
	}
	/// <summary>次のステージ番号</summary>
	public string ReturnNextStageNo {
		get{ return NextStageNo;}
		set{NextStageNo = value;}
	}
	//==============================================================================================
	/// <summary>データをプレイヤープレファへロードメソッド</summary>
	public void LOADGameDate() {			//今、シーン切り替え後で呼ばれてますので注意。
		for( int i = 0; i < MAX_PrsDATA; i ++ ) {
			// Writing the initial value for a missing key means GetPrsDate reads a full-length
			// string for every entry.
			if( !PlayerPrefs.HasKey( C_GameData[i].PrsDataName ) ) {
				C_GameData[i].InitData();
				SetPrsDate(C_GameData[i].PrsDataName , C_GameData[i].PrsData);	//SET
			}
		}
		GetPrsDate();
	}
	/// <summary>セーブメソッド</summary>
	/// <param name="prsName">プレファ名</param>
	public void SAVEGameDate(string prsName, int Index , char Data = '1') {
		for( int i = 0; i < MAX_PrsDATA; i ++ ) {
			if( prsName == C_GameData[i].PrsDataName ) {
				string PrsData = C_GameData[i].PrsData;
				// The character at Index is replaced; e.g. "000" with Index 1 and '1' gives "0" +
				// "1" + "0" = "010". An Index past the string's end makes Substring throw.
				C_GameData[i].PrsData = PrsData.Substring( 0 , Index ) + Data + PrsData.Substring ( Index + 1 );
				SetPrsDate(C_GameData[i].PrsDataName , C_GameData[i].PrsData);	//SET
				return;
			}
		}
		// When no entry has that name, nothing is changed or saved.
		Debug.Log("Don't_SAVE-DATA");
	}
	/// <summary>プレイヤープレファrensSET</summary>
	/// <param name="prsName">プレファ名</param>
	/// <param name="prsData">プレファデータ</param>
	private void SetPrsDate(string prsName , string prsData) {
		PlayerPrefs.SetString(prsName , prsData);
	}
	/// <summary>プレイヤープレファrensGet</summary>
	private void GetPrsDate() {
		for( int i = 0; i < MAX_PrsDATA; i ++ ) {
			C_GameData[i].PrsData = PlayerPrefs.GetString(C_GameData[i].PrsDataName);
		}
	}
	//============================================
	/// <summary>データ取得メソッド</summary>
	/// <param name="prsName">プレファ名</param>
	public string ReturnGameData(string prsName) {
		for( int i = 0; i < MAX_PrsDATA; i ++ ) {
			if( prsName == C_GameData[i].PrsDataName ) {
				return C_GameData[i].PrsData;
			}
		}
		return string.Empty;
	}
	public char ReturnGameOnlyData(string prsName, int Index) {
		for( int i = 0; i < MAX_PrsDATA; i ++ ) {
			if( prsName == C_GameData[i].PrsDataName ) {
				// Index must fall inside the stored string; the blank ' ' below stands for "no
				// such entry".
				return C_GameData[i].PrsData[ Index ];
			}
		}
		return ' ';
	}
	/// <summary>本ステージデータ取得メソッド</summary>
	public string ReturnLatestStageData() {
		for( int i = 0; i < MAX_PrsDATA; i ++ ) {
			if( "StageData" == C_GameData[i].PrsDataName ) {
				// Returns the two-digit number of the first stage whose flag is '0'; e.g.
				// "1110000000" gives j = 3, so "04". When no flag is '0', the result is "10".
				for( int j = 0; j < C_GameData[i].PrsData.Length; j ++ ) {
					if(C_GameData[i].PrsData[j] == '0') {
						if( j == 9 )return "10";
						return (j + 1).ToString("00");
					}
				}
				return "10";
			}
		}
		return string.Empty;
	}
	//============================================
	/// <summary>DeleteKey</summary>
	public void deleteAllPlayerPrefs() {	//すべてのデータをDeleteする
		// DeleteAll clears every PlayerPrefs key, not only these entries, and then the initial
		// strings are written back.
		PlayerPrefs.DeleteAll();
		for( int i = 0; i < MAX_PrsDATA; i ++ ) {
			C_GameData[i].InitData();
			SetPrsDate(C_GameData[i].PrsDataName , C_GameData[i].PrsData);
		}
	}
	/// <summary>全開放</summary>
	public void setAllPlayerPrefs() {
		for(int i = 0; i < MAX_PrsDATA; i ++) {
			// Every entry is set to its full-unlock string and saved.
			C_GameData[i].MaxData();
			SetPrsDate(C_GameData[i].PrsDataName , C_GameData[i].PrsData);
		}
	}
}
