/*
 * Runs the dialogue window from a CSV script that Awake loads into stLoadText. StartTalking opens
 * the frame for a row, picks the window style, shows the line's text and brings up the speaking
 * character, creating its prefab from Resources on first use, while the other character is dimmed
 * or hidden. FrameTap moves on while column 4 reads Next and otherwise calls EndTalking, which
 * destroys both characters and closes the frame. ItemManager enters through StartTalking with an
 * item's text index, and TempTextIndex keeps the current row between taps.
 */
using UnityEngine;

using System.Text.RegularExpressions;
using System.Linq;

public class TalkingFrameManager : MonoBehaviour
{
    //会話イベントのキャラクター設定のクラス
    //キャラクター参照
    [System.Serializable]
    public class ClassCharaSetting
    {
        //オブジェクト参照用
        //CSVファイル参照用 立ち絵
        //立ち絵の位置設定
        //Instance後も補完用にポジション参照する
        //アクセス用
        [HideInInspector]
        public GameObject goObject;
        [HideInInspector]
        public SwitchCharaFace CharaFace;
        public string ResPath = "Prefabs/Chara/";
        /// <summary>
        /// Compared with column 1 of each script row to decide which character speaks.
        /// </summary>
        public string CharaName;
        /// <summary>
        /// The last stand position given to this character. The character is dimmed there when the
        /// other one speaks, or hidden if the speaker takes that same place.
        /// </summary>
        [HideInInspector]
        public string TempPostion = "NoStand";
        /// <summary>
        /// Reparenting keeps the world position, so the local position and scale are reset
        /// afterwards to put the clone at the frame's origin.
        /// </summary>
        public void CCSInstantiateObject(GameObject Pearent)
        {
            goObject = Instantiate(Resources.Load(ResPath + CharaName)) as GameObject;
            goObject.transform.parent = Pearent.transform;
            goObject.transform.localPosition = new Vector3(0, 0, 0);
            goObject.transform.localScale = new Vector3(1, 1, 1);
            CharaFace = goObject.GetComponent<SwitchCharaFace>();
        }
        /// <summary>
        /// Clearing the field makes the next StartTalking create the prefab again.
        /// </summary>
        public void goObjectDelete() {
            Destroy(goObject);
            goObject = null;
            Resources.UnloadUnusedAssets();
        }

    }
    //会話フレームデータ格納
    [SerializeField]
    public ClassCharaSetting Zyosyu = new ClassCharaSetting();
    [SerializeField]
    public ClassCharaSetting Falao = new ClassCharaSetting();
    [SerializeField]
    private TextAsset csvFile;
    /// <summary>
    /// The script grid has one row per line: column 0 is the text, 1 the speaker name, 2 the face,
    /// 3 the stand position or NoStand, and 4 reads Next when another line follows.
    /// </summary>
    public string[,] stLoadText;

    //テキストフレーム親オブジェクト	
    public GameObject goParentObj;
    //テキストフィールド
    public GameObject goTextField;
    UILabel uLbTextField;

    //表示中のテキストのindex
    private int TempTextIndex;
    //締め切り防止フラグ、ゲッターセッターで
    //テキストが流れている間はtrue
    private bool boTalkFlg;
    public bool SetGetTalkFlg
    {
        get
        {
            return boTalkFlg;
        }
        set
        {
            boTalkFlg = value;
        }
    }

    void OnDestroy() 
    {
        Zyosyu.goObject = null;
        Zyosyu = null;
        Falao.goObject = null;
        Falao = null;

    }

    void Awake()
    {
        // Without a csvFile the grid stays null, and StartTalking and FrameTap cannot index it.
        if (null != csvFile)
        {
            stLoadText = CSVLoad(csvFile);
        }
        InitGetComponent();
        InitVariableSet();
    }
    void Start()
    {

    }
    //会話開始
    public void StartTalking(int TextIndex)
    {
        //テキストが動いている間はtrue
        SetGetTalkFlg = true;
        //会話用のフレームを開く
        goParentObj.SetActive(true);
        //立ち絵無しに限り小さい枠を表示する
        if ("NoStand" == stLoadText[TextIndex, 3])
        {
            // NoStand rows use the smaller window and all other rows the larger one. The unused
            // window is switched off so that only one shows.
            goParentObj.transform.FindChild("10_window").gameObject.SetActive(true);
            goParentObj.transform.FindChild("10_windowALLBoCor").gameObject.SetActive(false);
        }
        else {
            goParentObj.transform.FindChild("10_windowALLBoCor").gameObject.SetActive(true);
            goParentObj.transform.FindChild("10_window").gameObject.SetActive(false);
        }
        TempTextIndex = TextIndex;
        // Each character block writes its own text, so a row whose name matches neither character
        // opens the frame with the previous text and no face change.
        if (Zyosyu.CharaName == stLoadText[TextIndex, 1])
        {
            if (null == Zyosyu.goObject) 
            {
                Zyosyu.CCSInstantiateObject(goParentObj);
            }
            //表情調整
            Zyosyu.CharaFace.SwitchFace(stLoadText[TextIndex, 2]);
            //テキスト
            ViewText(stLoadText[TextIndex, 0]);
            //表示位置調整
            if (null != Zyosyu.goObject)
            {
                Zyosyu.TempPostion = stLoadText[TextIndex, 3];
                Zyosyu.CharaFace.CharaPosActiveSetting(true, stLoadText[TextIndex, 3]);   
            }
            //対象でないなら消す
            if (null != Falao.goObject)
            {
                // The listener stays dimmed at its last position, but is hidden when the speaker
                // now stands in that same place.
                if (stLoadText[TextIndex, 3] != Falao.TempPostion)
                {
                    Falao.CharaFace.CharaPosActiveSetting(false, Falao.TempPostion);   
                }
                else {
                    Falao.CharaFace.CharaPosActiveSetting(false, "NoStand");   
                }
                                
            }
        }
        // Mirrors the block above, except that here the listener is updated before the speaker is
        // placed.
        if (Falao.CharaName == stLoadText[TextIndex, 1])
        {
            if (null == Falao.goObject)
            {
                Falao.CCSInstantiateObject(goParentObj);
            }
            //表情調整
            Falao.CharaFace.SwitchFace(stLoadText[TextIndex, 2]);
            //テキスト
            ViewText(stLoadText[TextIndex, 0]);
            if (null != Zyosyu.goObject)
            {
                if (stLoadText[TextIndex, 3] != Zyosyu.TempPostion)
                {
                    Zyosyu.CharaFace.CharaPosActiveSetting(false, Zyosyu.TempPostion);   
                }
                else {
                    Zyosyu.CharaFace.CharaPosActiveSetting(false, "NoStand");   
                }

            }

            //表示位置調整
            if (null != Falao.goObject)
            {
                Falao.TempPostion = stLoadText[TextIndex, 3];
                Falao.CharaFace.CharaPosActiveSetting(true, stLoadText[TextIndex, 3]);   
            }
        }
    }
    //会話終了
    public void EndTalking()
    {
        SetGetTalkFlg = false;
        ViewText();
        if (null != Zyosyu.goObject)
        {
            Zyosyu.goObjectDelete();
        }
        if (null != Falao.goObject)
        {
            Falao.goObjectDelete();
        }
        goParentObj.SetActive(false);
    }
    void ViewText(string Text)
    {
        // An @ in the script marks a line break, and InitGetComponent caps the label at three
        // lines.
        Text = Text.Replace('@', '\n');
        uLbTextField.text = Text;
    }
    //テキストフレームを空にする
    void ViewText()
    {
        uLbTextField.text = string.Empty;
    }
    //フレームがタップされたら次の会話へ、続きが無ければ会話終了
    public void FrameTap()
    {
        // Example: if row 5 has Next in column 4, a tap shows row 6; any other value ends the
        // conversation.
        if ("Next" == stLoadText[TempTextIndex, 4])
        {
            TempTextIndex += 1;
            StartTalking(TempTextIndex);
        }
        else
        {
            EndTalking();
        }
    }
    public int ReturnTextIndex
    {
        get
        {
            return TempTextIndex;
        }
    }

    void InitGetComponent()
    {
        uLbTextField = (null != goTextField) ? goTextField.GetComponent("UILabel") as UILabel : null;
        if (null != uLbTextField)
        {
            uLbTextField.maxLineCount = 3;
        }
    }
    void InitVariableSet() { }
    //CSV読み込み用
    private string[,] CSVLoad(TextAsset csvtext)
    {
        string[,] csv_data = SplitCsvGrid(csvtext.text);
        return csv_data;

    }
    //改行まで読み取る
    private string[,] SplitCsvGrid(string csvText)
    {
        // Splits on the newline character only. A trailing carriage return stays in the line, and
        // the regex reads it as one more empty cell.
        string[] lines = csvText.Split("\n"[0]);
        // 1行ごとカンマで分割して、列数（カンマの数 + 1）の最大値を求める
        int Column_Num = 0;

        for (int i = 0; i < lines.Length; i++)
        {
            string[] cells = SplitCsvLine(lines[i]);
            Column_Num = Mathf.Max(Column_Num, cells.Length);
            //break単位の設定
            break;
        }
        // The loop above stops after the first line, so the column count comes from the first row
        // alone. The grid drops the final line and the final cell of each row. Example: two
        // six-cell rows with plain newline endings split into 3 lines, giving a 2 by 5 grid that
        // still holds columns 0 to 4.
        string[,] rowArray = new string[lines.Length - 1, Column_Num - 1];

        for (int i = 0; i < lines.Length - 1; i++)
        {
            string[] c = SplitCsvLine(lines[i]);
            for (int j = 0; j < c.Length - 1; j++)
            {
                rowArray[i, j] = c[j];
                //" → ""にエスケープされているので、" に戻します
                rowArray[i, j] = rowArray[i, j].Replace("\"\"", "\"");
            }
        }
        return rowArray;
    }
    //1行をカンマで分割
    private string[] SplitCsvLine(string line)
    {
        // With ExplicitCapture only the named group x captures, so it becomes group 1 and each
        // match yields one cell. Quoted cells come back without their outer quotes, and
        // SplitCsvGrid undoes the doubled quotes inside them.
        return (from Match m in Regex.Matches(line,
          @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
          RegexOptions.ExplicitCapture)
                select m.Groups[1].Value).ToArray();
    }
    //「,」で区切った時の列数
    //1	, →	["", ""]	2
    //a, →	["a", ""]	2
    //1,a	["1", "a"]	2
    //1,	["1", ""]	2
    //,1	["", "1"]	2
    //abc	["abc"]		1
    //	[""]		0
    //,,,	["", "", "", ""]	4
    //1,a,"b,c",,"	d	""e	f,,,"	["1", "a", "b,c", "", " d  ""e	f", ""]	6

    //(?<x>(?=[,\r\n]+))
    //カンマ、改行があれば=が現れた時点で処理を止める
    //|
    //もしくは
    //(?<x>[^,\r\n]+)
    //カンマと改行以外であれば、キャプチャー
    //|
    //もしくはもしくは
    //"(?<x>([^""]|"""")+)"
    //文頭に"(ダブルコーテーション)が二つあれば、二つ目のダブルコーテーションまでキャプチャー
    //上記の処理に加えて|
    //(?<x>(?=[,\r\n]+))の先行定義がある為
    //空白文字を取ってちゃんとカンマで区切る様に最終的になる　カナ？
}
