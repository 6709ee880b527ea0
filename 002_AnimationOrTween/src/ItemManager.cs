/*
 * Tracks collectible items and the icon slots that show them. Items 0 to 3 fill the four header
 * slots in Awake, and later items take the first free slot of the four footer slots. baseItemGet
 * places a new item and zooms it. Icon taps reach baseIconItemChoiceOn: a first tap selects the
 * item and clones a decoration onto its slot, and a second tap calls ItemMagZoomStart. Zooming
 * starts the item's dialogue line in TalkingFrameManager and its view in ZoomManager, both found
 * on this GameObject. Flags in C_Item carry selection, zoom and slot between calls, and 999 means
 * no slot or no match.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour {
    public const int HEADERITEM_COUNT_MAX = 4;
    public const int FOOTEITEM_COUNT_MAX = 4;
    private enum enFrameType {
        Header,Footer
    }
    //スクリプト
    private ZoomManager GCzoommanager;
    private TalkingFrameManager GCtalkingframemanager;
    private AudioManager GCaudiomanager;
    //SE
    [SerializeField]
    private AudioClip SE_ItemSelect;
    //装飾用の背景
    public GameObject GoHChoiceBg;
    public GameObject GoFChoiceBg;

    //タイプフレーム
    private enFrameType enType;
    protected Vector3 v3DefaultPosition = new Vector3(0, 0, 0);
    protected Vector3 v3DefaultScale = new Vector3(1, 1, 1);
    //アイテム　選択肢の最大数
    public int ITEM_COUNT_MAX=8;
    //アイテム枠
    [SerializeField]
    public ClassIconItemSetting[] C_HeaderIconItem = new ClassIconItemSetting[HEADERITEM_COUNT_MAX];
    [SerializeField]
    public ClassIconItemSetting[] C_FooterIconItem = new ClassIconItemSetting[FOOTEITEM_COUNT_MAX];
    //アイテム枠の構築に必要な
    //Res/Choice/UI/　以下の画像を使用
    [SerializeField]
    public ClassItemSetting[] C_Item = new ClassItemSetting[8];

    public ItemManager()
    {      

    }

    [System.Serializable]
    public class ClassIconItemSetting
    {
        //スライドイン用アイコンオブジェクト ベースオブジェクト
        public GameObject GoIconObj;
        //装飾用インスタンスオブジェクト
        [HideInInspector]
        public GameObject InstantiateObj=null;
        //アイコンオブジェクトのコンポーネント取得
        [HideInInspector]
        public GameButtonManager GbmIcon;
        [HideInInspector]
        public UISprite UisIcon;
        //手持ちかどうかの判別
        [HideInInspector]
        public bool IconUseFlg = false;
        /// <summary>
        /// Looks up both components by type name, and they stay null when GoIconObj is unset. The
        /// footer slots get this call in ItemManagerAwake before FooterIconObjSet uses UisIcon and
        /// GbmIcon.
        /// </summary>
        public void InitGetComponent() {
            if (null != GoIconObj)
            {
                GbmIcon = GoIconObj.GetComponent("GameButtonManager") as GameButtonManager;
                UisIcon = GoIconObj.GetComponent("UISprite") as UISprite;
            }
        }
        public void InstanceChoiceObj(GameObject ChoiceObj) 
        {
             // Setting transform.parent keeps the world position, so the local position, scale and
             // rotation are reset afterwards to place the clone exactly on the icon, whatever the
             // prefab's own transform was.
             InstantiateObj = Instantiate(ChoiceObj) as GameObject;
             InstantiateObj.transform.parent = GoIconObj.transform;
             InstantiateObj.transform.localPosition = new Vector3(0,0,0);
             InstantiateObj.transform.localScale = new Vector3(1, 1, 1);
             InstantiateObj.transform.localRotation = Quaternion.identity;
        }
        public void InstanceChoiceObjDelete() 
        {
            if (InstantiateObj != null)
            {
                Destroy(InstantiateObj);
            }        
        }
    }
    /// <summary>
    /// Inspector data for one collectible plus its runtime state. Its array index is the item
    /// number used throughout, so indices 0 to 3 are the header items and the rest are footer
    /// items.
    /// </summary>
    [System.Serializable]
    public class ClassItemSetting
    {
        //アトラスイメージ
        public UIAtlas uiAtlas;
        //UI上の自身の名前
        public string SpriteIconName;
        //用途を終えた、アイテム表示用のリソースパス
        public string ItemZoomResPath;
        //使った会話ウィンドウのテキストのindex
        public int TextIndex;
        //自身の持ち替え位置が何番目か
        [HideInInspector]
        public int FrameIndex;
        //アイテムボタンのイベント発火内容
        [HideInInspector]
        public string IconGBMfunctionName = "baseIconItemChoiceOn";
        public string IconGBMstrArgument;        
        //アイテム入手判定
        [HideInInspector]
        public bool boGetFlg = false;
        //選択判定　これを見て装飾の背景を変更する
        [HideInInspector]
        public bool boChoiceFlg = false;
        //いわゆるアイテムアップのZoom中判定　選択状態にある場合は選べない
        [HideInInspector]
        public bool boZoomFlg = false;
        //Zoom後の最大拡大状態の判定　再度アイコンタップされて初めて選択出来る　これ用の戻りボタンがいる
        [HideInInspector]
        public bool boFixedFlg = false;
        /// <summary>
        /// Returns the item to unselected, unzoomed and unplaced, and leaves boGetFlg as it is.
        /// FrameIndex 999 is the no-slot value that baseIconItemDelete checks for.
        /// </summary>
        public void InitVariable()
        {
            boChoiceFlg = false;
            boZoomFlg = false;
            boFixedFlg = false;
            FrameIndex = 999;        
        }
   
    }

    private enFrameType FrameType()
    {
        return enType;
    }
    /// <summary>
    /// Classifies by item index and also stores the result in enType. Example: index 2 gives Header
    /// and index 5 gives Footer, since HEADERITEM_COUNT_MAX is 4.
    /// </summary>
    private enFrameType FrameType(int ItemIndex)
    {
        if (ItemIndex < HEADERITEM_COUNT_MAX)
        {
            enType =  enFrameType.Header;
        }
        else
        {
            enType =  enFrameType.Footer;
        }
        return enType;
    }
    /// <summary>
    /// Clears references back to front. Each loop reads every element, so all array entries must be
    /// assigned in the Inspector.
    /// </summary>
    void OnDestroy()
    {
        for (int i = C_HeaderIconItem.Length - 1; i >= 0; i--) 
        {
            C_HeaderIconItem[i].InstantiateObj = null;
            C_HeaderIconItem[i] = null;
        }
        for (int i = C_FooterIconItem.Length - 1; i >= 0; i--) 
        {
            C_FooterIconItem[i].InstantiateObj = null;
            C_FooterIconItem[i] = null;
        }
        for (int i = C_Item.Length - 1; i >= 0; i--) {
            C_Item[i] = null;
        }
    }
    public void HeaderIconObjSet(int F_Index,int I_Index)
    {      
        C_Item[I_Index].boGetFlg = true;
        C_Item[I_Index].FrameIndex = F_Index;
    }
    /// <summary>
    /// Shows footer slot F_Index and copies the item's atlas, sprite name, handler name and type
    /// string onto it, with intArgument holding the slot number. Example: FooterIconObjSet(1, 5)
    /// shows slot 1 with item 5's sprite and gives item 5 FrameIndex 1.
    /// </summary>
    public void FooterIconObjSet(int F_Index, int I_Index)
    {
        C_FooterIconItem[F_Index].GoIconObj.SetActive(true);
        C_FooterIconItem[F_Index].UisIcon.atlas = C_Item[I_Index].uiAtlas;
        C_FooterIconItem[F_Index].UisIcon.spriteName = C_Item[I_Index].SpriteIconName;
        C_FooterIconItem[F_Index].GbmIcon.functionName = C_Item[I_Index].IconGBMfunctionName;
        C_FooterIconItem[F_Index].GbmIcon.strArgument = C_Item[I_Index].IconGBMstrArgument;
        C_FooterIconItem[F_Index].GbmIcon.intArgument = F_Index;
        
        C_Item[I_Index].boGetFlg = true;
        C_Item[I_Index].FrameIndex = F_Index;
    }

    /// <summary>
    /// Reverses FooterIconObjSet: it clears the slot's atlas and arguments, hides the slot, frees
    /// it for FooterItemGetNo, then resets the item's selection, zoom and FrameIndex.
    /// </summary>
    public void FooterIconObjDellete(int F_Index,int I_Index) 
    {
        C_FooterIconItem[F_Index].UisIcon.atlas = null;
        C_FooterIconItem[F_Index].GbmIcon.strArgument =  string.Empty;
        C_FooterIconItem[F_Index].GbmIcon.intArgument = 999;
        C_FooterIconItem[F_Index].GoIconObj.SetActive(false);
        C_FooterIconItem[F_Index].IconUseFlg = false;

        C_Item[I_Index].InitVariable();
    }

	// Use this for initialization
    void Awake() 
    {
        GCzoommanager = GetComponent<ZoomManager>();
        GCtalkingframemanager = GetComponent<TalkingFrameManager>();
        GCaudiomanager = GameObject.FindGameObjectWithTag("AppManager").GetComponent<AudioManager>();
        
        ItemManagerAwake();

        // Set after ItemManagerAwake, so the item loops below cover every C_Item entry, whatever
        // value ITEM_COUNT_MAX had in the Inspector.
        ITEM_COUNT_MAX = C_Item.Length;

	}
    void Start() 
    {

    }
    void ItemManagerAwake()
    {
        for(int i = 0; i < HEADERITEM_COUNT_MAX;i++)
        {
            C_FooterIconItem[i].InitGetComponent();
        }
        for (int i = 0; i < C_Item.Length; i++)
        {
            C_Item[i].InitVariable();
        }
        //ヘッダーアイテムを初回追加
        HeaderIconObjSet(0, 0);
        HeaderIconObjSet(1, 1);
        HeaderIconObjSet(2, 2);
        HeaderIconObjSet(3, 3);
    }
    /// <summary>
    /// Claims the first unused footer slot by marking it used at once, or returns 999 when all four
    /// are taken. Example: with slots 0 and 1 in use it returns 2, and the next call returns 3.
    /// </summary>
    int FooterItemGetNo()
    {
        for (int i = 0; i < HEADERITEM_COUNT_MAX; i++)
        {
            if (false == C_FooterIconItem[i].IconUseFlg)
            {
                C_FooterIconItem[i].IconUseFlg = true;
                return i;
            }
        }
        return 999;
    }

    //自身の持ち索引開始位置からループ
    //引数で受け取ったアイテムタイプの文字列と同じ、アイテムガわかるアイテムのインデックスを返す
    int ConversionItemTypeIndex(string ItemType)
    {
        // Linear search; the first item whose IconGBMstrArgument equals ItemType wins, and 999
        // means no match.
        for (int i = 0; i < ITEM_COUNT_MAX; i++)
        {
            if (ItemType == C_Item[i].IconGBMstrArgument)
            {
                return i;
            }
        }
        return 999;
    }
    //フレーム指定アイテム追加処理
    public bool baseItemGet(string ItemType)
    {
        // The slot is reserved before the item type is checked, and freed again if the type is
        // unknown.
        int IntVariables=FooterItemGetNo();
        int ItemIndex = ConversionItemTypeIndex(ItemType);
        if (999 == IntVariables || 999 == ItemIndex)
        {
            if (999 != IntVariables)
            {
                C_FooterIconItem[IntVariables].IconUseFlg = false;
            }
            return false;
        }        
        // On success the item goes into the claimed slot and is zoomed at once, which also opens
        // its dialogue line.
        FooterIconObjSet(IntVariables, ItemIndex);
        ItemMagZoomStart(ItemType);
        return true;
    }
    /// <summary>
    /// argumentArr[0] must be the slot number as decimal text, since int.Parse throws otherwise,
    /// and argumentArr[1] must be the item type. Taps on a zoomed item are ignored, a tap on an
    /// unselected item selects it, and a tap on a selected item that is not zoomed starts its zoom.
    /// </summary>
    public void baseIconItemChoiceOn(string[] argumentArr)
    {        
        int	ItemIndex = ConversionItemTypeIndex(argumentArr[1]);
        int FrameIndex = int.Parse(argumentArr[0]);
        if (999 == FrameIndex || 999 == ItemIndex)
        {
            return;
        }
        if (C_Item[ItemIndex].boZoomFlg)
        {            
            return;
        }

        if(false == C_Item[ItemIndex].boChoiceFlg) 
        {            
            GCaudiomanager.PlaySE(SE_ItemSelect);

            // The highlight moves: every other item that is selected but not zoomed loses its flag
            // and its decoration, while a zoomed item keeps both.
            for(int index = 0; index < ITEM_COUNT_MAX; index++)
            {
                //選択中でZoom中でない背景装飾オブジェクトを削除
                if (C_Item[index].boChoiceFlg && false == C_Item[index].boZoomFlg)
                {
                    C_Item[index].boChoiceFlg = false;
                    C_Item[index].boZoomFlg = false;
                    if (enFrameType.Header == FrameType(index))
                    {
                        C_HeaderIconItem[C_Item[index].FrameIndex].InstanceChoiceObjDelete();
                    }
                    else
                    {
                        C_FooterIconItem[C_Item[index].FrameIndex].InstanceChoiceObjDelete();
                    }
                }
            }

            C_Item[ItemIndex].boChoiceFlg = true;
            if (enFrameType.Header == FrameType(ItemIndex))
            {
                C_HeaderIconItem[FrameIndex].InstanceChoiceObj(GoHChoiceBg);
            }
            else {
                C_FooterIconItem[FrameIndex].InstanceChoiceObj(GoFChoiceBg);
            }
        }
        //選択中でZoomしてない状態で該当アイテムが呼び出された場合、Zoom状態に移行する
        else if(false ==C_Item[ItemIndex].boZoomFlg)
        {
            ItemMagZoomStart(argumentArr[1]);
        }
    }
    /// <summary>
    /// ItemType must match an item, since no 999 check is made here. Selects the item if needed,
    /// ends every zoom active before this call by clearing that item's selection and decoration,
    /// then marks this item as the only zoomed one.
    /// </summary>
    public void ItemMagZoomStart(string ItemType)
    {
        int ItemIndex = ConversionItemTypeIndex(ItemType);
        GCaudiomanager.PlaySE(SE_ItemSelect);
        //まだ選択中でない場合
        if(false == C_Item[ItemIndex].boChoiceFlg)
        {
            C_Item[ItemIndex].boChoiceFlg = true;
            if (enFrameType.Header == FrameType(ItemIndex))
            {
                C_HeaderIconItem[C_Item[ItemIndex].FrameIndex].InstanceChoiceObj(GoHChoiceBg);
            }
            else
            {
                C_FooterIconItem[C_Item[ItemIndex].FrameIndex].InstanceChoiceObj(GoFChoiceBg);
            }
        }
        //選択中でZoom中判定のオブジェクトはZoomを抜けて
        //それ以外の背景装飾オブジェクトを削除する
        for (int index = 0; index < ITEM_COUNT_MAX; index++)
        {
            if (C_Item[index].boZoomFlg)
            {                
                C_Item[index].boChoiceFlg = false;
                C_Item[index].boZoomFlg = false;
                if (enFrameType.Header == FrameType(index))
                {
                    C_HeaderIconItem[C_Item[index].FrameIndex].InstanceChoiceObjDelete();
                }
                else {
                    C_FooterIconItem[C_Item[index].FrameIndex].InstanceChoiceObjDelete();                
                }
            }
        }
        C_Item[ItemIndex].boZoomFlg = true;
        GCtalkingframemanager.StartTalking(C_Item[ItemIndex].TextIndex);
        GCzoommanager.BaseZoomStart(C_Item[ItemIndex].ItemZoomResPath, 100,true);
    }
    //ALL背景装飾削除
    public void baseIconItemALLChoiceOff() 
    {
        for (int index = 0; index < ITEM_COUNT_MAX; index++)
        {
            // Unlike the single-item paths, this also clears boFixedFlg. Items that are not
            // selected are left alone.
            if(C_Item[index].boChoiceFlg)
            {
                C_Item[index].boChoiceFlg = false;
                C_Item[index].boZoomFlg = false;
                C_Item[index].boFixedFlg = false;
                if (enFrameType.Header == FrameType(index))
                {
                    C_HeaderIconItem[C_Item[index].FrameIndex].InstanceChoiceObjDelete();
                }
                else
                {
                    C_FooterIconItem[C_Item[index].FrameIndex].InstanceChoiceObjDelete();
                }
            }

        }
    }
    //自身のアイテムと同アイテムを削除する
    //構築位置が初期値の場合は終了
    public void baseIconItemDelete(string ItemType)
    {
        // Returns early for an unknown type, for header items 0 to 3, which can't be removed, and
        // for items with no footer slot.
        int ItemIndex = ConversionItemTypeIndex(ItemType);
        if (999 == ItemIndex)
        {
            return;
        }
        int FrameIndex = C_Item[ItemIndex].FrameIndex;
        //フッター側以外を指定された場合はイベントをキャンセル
        if (HEADERITEM_COUNT_MAX > ItemIndex)
        {
            return;
        }
        if (999 == FrameIndex)
        {
            return;
        }
        if (enFrameType.Header == FrameType(ItemIndex))
        {
            //装飾背景削除
            C_HeaderIconItem[FrameIndex].InstanceChoiceObjDelete();
        }
        else
        {
            //装飾背景削除
            C_FooterIconItem[FrameIndex].InstanceChoiceObjDelete();            
        }
        FooterIconObjDellete(FrameIndex, ItemIndex);
    }

}
