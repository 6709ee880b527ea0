/*
 * Runs stage 08: ItemTouch, StZoomObjTouch and StItemGet respond to touches and pickups by
 * checking the selected slot in GCitemmanager.C_Item, then playing sounds, starting dialogue and
 * swapping prefabs under goPanelObj or goZoomObj. Two stands open a shared zoom showing either the
 * Anubis or the Sphinx ring; each touch turns that ring one twelfth of a turn, and
 * HideObjPracticePlsy opens the door when both counts match. Items combine on pickup, and using
 * slot 2 on ZoomItem2 turns Item3 into Item4. Once EscapeFlg is set, the door leads to the results
 * scene.
 */
using UnityEngine;

public class Stage08Controller : ClassSetting {

    //パネルオブジェクト
    [SerializeField] GameObject goPanelObj;
    //ズームオブジェクト
    [SerializeField] GameObject goZoomObj;
    //ズームオブジェクトリング
    [SerializeField] GameObject goZoomRingAnu;
    [SerializeField] GameObject goZoomRingSphi;
    /// <summary>
    /// Step counts of the two rings, 0 to 11, each step being -30 degrees of z rotation.
    /// </summary>
    int RingAnuCount;
    int RingSphiCount;

    //オーディオクリップ
    [SerializeField] AudioClip SE_StoneDrag;
    [SerializeField] AudioClip SE_FallPlate;
    [SerializeField] AudioClip SE_WallBreak;

    void Start () {
        InitClassSetting();

        //現在と次のシーン番号セット
        GCgamedatamanager.ReturnNowStageNo = "08";
        GCgamedatamanager.ReturnNextStageNo = "09";
    }

    /// <summary>
    /// 移動先がない次へはリザルトに飛ぶ
    /// </summary>
    void ExitDoorClick()
    {
        if (GCgamemanager.EscapeFlg)
        {
            // Records this stage at StageData index 7, one less than the stage number, as stage 07
            // does with 6.
            GCgamedatamanager.SAVEGameDate("StageData", 7, '1');
            Application.LoadLevel("SceneResults");
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// View0のDoorをクリックしてDoorを開き
    /// 扉に置くアイテムが無く移動先が決まっててただ終了する場合に行う
    /// </summary>
    void ExitAnimation()
    {
        // Input, zoom views, item selection and dialogue are all reset before the door animation,
        // so the player is returned to View0 with nothing selected.
        AppMainManager.MsGameButtonFlg(false);
        GCzoommanager.BaseZoomALLEnd();
        GCitemmanager.baseIconItemALLChoiceOff();
        GCgamemanager.ViewSetting(0);
        GCtalkingframemanager.EndTalking();

        //オブジェクトを開くアニメーション
        GCgamemanager.BaseDoorOpenAnime("Up");
        goPanelObj.transform.FindChild("View0").GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// ドアクリック時に脱出済みならリザルトへ
    /// </summary>
    void DoorTouchSetSon()
    {
        // This stage places nothing on the door; a click only has an effect once EscapeFlg is set.
        ExitDoorClick();
    }

    /// <summary>
    /// リングが正しい位置に揃ったら扉を開く
    /// </summary>
    void HideObjPracticePlsy()
    {
        // Example: ten Anubis touches give -300 degrees and one Sphinx touch gives -30; only those
        // exact counts, before escape, open the door. Thirteen Anubis touches wrap to 1, not 13.
        if (!GCgamemanager.EscapeFlg && RingAnuCount == 10 && RingSphiCount == 1)
        {
            ExitAnimation();
        }
    }

    /// <summary>
    /// アイテムビュータッチ
    /// </summary>
    /// <param name="ItemName"></param>
    void ItemTouch(string ItemName)
    {
        switch (ItemName)
        {
            // insOb is declared in this case but is in scope for the whole switch, so the later
            // cases reuse it; each assigns it before use.
            case "vi1Stand1":
                GCzoommanager.BaseZoomStart("StageObj/st08/Vi1ZoomStand", 50, true);
                // Both stands load the same Vi1ZoomStand zoom; only the activated ring and the
                // spawned figure differ.
                goZoomRingAnu.SetActive(true);
                GameObject insOb = Instantiate(Resources.Load("StageObj/st08/Vi1ZoomAnubis")) as GameObject;
                insOb.transform.parent = goZoomObj.transform;
                insOb.transform.localPosition = new Vector3(0, 0, 0);
                insOb.transform.localScale = new Vector3(1, 1, 1);
                insOb = null;
                break;
            case "vi1Stand2":
                GCzoommanager.BaseZoomStart("StageObj/st08/Vi1ZoomStand", 50, true);
                goZoomRingSphi.SetActive(true);
                insOb = Instantiate(Resources.Load("StageObj/st08/Vi1ZoomSphinx")) as GameObject;
                insOb.transform.parent = goZoomObj.transform;
                insOb.transform.localPosition = new Vector3(0, 0, 0);
                insOb.transform.localScale = new Vector3(1, 1, 1);
                insOb = null;
                break;
            case "vi1creck":
                // Slot 0 selected breaks the crack, replacing vi1creck with Vii1hall, which then
                // answers touches with dialogue 11.
                if (GCitemmanager.C_Item[0].boChoiceFlg)
                {
                    GCaudiomanager.PlaySE(SE_WallBreak);

                    GCtalkingframemanager.EndTalking();
                    //ひび割れを消して
                    Destroy(goPanelObj.transform.FindChild("View1/vi1creck").gameObject);

                    //隠れたオブジェクトを出現
                    insOb = Instantiate(Resources.Load("StageObj/st08/Vii1hall")) as GameObject;
                    insOb.transform.parent = goPanelObj.transform.FindChild("View1").transform;
                    insOb.transform.localPosition = new Vector3(0, 0, 0);
                    insOb.transform.localScale = new Vector3(1, 1, 1);
                    insOb = null;
                }
                else
                {
                    GCtalkingframemanager.StartTalking(10);
                }
                break;
            case "Vii1hall":
                GCtalkingframemanager.StartTalking(11);
                break;
            case "Vi0plate1":
                // Slot 7 destroys View0/Vi1plate1 and spawns Vi1plate2 in its place; StItemGet
                // removes that clone when Item5 is taken. Slots 4 or 5 get dialogue 13, anything
                // else 12.
                if (GCitemmanager.C_Item[7].boChoiceFlg)
                {
                    GCtalkingframemanager.EndTalking();

                    Destroy(goPanelObj.transform.FindChild("View0/Vi1plate1").gameObject);

                    GCaudiomanager.PlaySE(SE_FallPlate);
                    insOb = Instantiate(Resources.Load("StageObj/st08/Vi1plate2")) as GameObject;
                    insOb.transform.parent = goPanelObj.transform.FindChild("View0").transform;
                    insOb.transform.localPosition = new Vector3(0, 0, 0);
                    insOb.transform.localScale = new Vector3(1, 1, 1);
                    insOb = null;
                }
                else if (GCitemmanager.C_Item[4].boChoiceFlg || GCitemmanager.C_Item[5].boChoiceFlg)
                {
                    GCtalkingframemanager.StartTalking(13);
                }
                else
                {
                    GCtalkingframemanager.StartTalking(12);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// アイテムゲットする時に他のオブジェクト削除関係はここで処理する
    /// </summary>
    public void StItemGet(string ItemName)
    {
        // baseItemGet decides whether the pickup counts; on false, no scene object is removed and
        // no combination happens.
        bool SetIcon = GCitemmanager.baseItemGet(ItemName);
        if (!SetIcon)
        {
            return;
        }

        switch (ItemName)
        {
            case "Item1":

                //棒と取った時
                Destroy(goPanelObj.transform.FindChild("View3/vi3stick").gameObject);

                //4と取った時
                if (GCitemmanager.C_Item[5].boGetFlg)
                {
                    GCitemmanager.baseIconItemDelete("Item1");
                    GCitemmanager.baseIconItemDelete("Item2");
                    StItemGet("Item3");
                }
                break;
            case "Item2":
                //棒取ったとき
                Destroy(goPanelObj.transform.FindChild("View1/vi1stick").gameObject);

                //9と取った時
                if (GCitemmanager.C_Item[4].boGetFlg)
                {
                    GCitemmanager.baseIconItemDelete("Item1");
                    GCitemmanager.baseIconItemDelete("Item2");
                    StItemGet("Item3");
                }
                break;
            case "Item3":

                break;
            case "Item4":

                break;
            case "Item5":
                //8を取得した時
                Destroy(goPanelObj.transform.FindChild("View0/Vi1plate2(Clone)").gameObject);
                break;
            default:
                break;
        }
    }

    //次の部屋の説明
    void ViChara()
    {
        GCtalkingframemanager.StartTalking(15);
    }

    /// <summary>
    /// フッタービューチェンジ
    /// </summary>
    void StFooterViewChangeClick(string direction)
    {
        GCgamemanager.baseFooterViewChangeClick(direction);
        switch (GCgamemanager.ViewNumber)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                // Spawns a ViChara instance under View2 on each switch into view 2.
                GCgamemanager.ObjectInstanceStart("Prefabs/ViChara", goPanelObj.transform.FindChild("View2").transform);
                break;
            case 3:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// ズームビュータッチ時の出来事 
    /// </summary>
    void StZoomObjTouch(string ItemName)
    {
        switch (ItemName)
        {
            case "Vi1ZoomAnubis":
                // The rings stop turning once escape is set, keeping their solved positions.
                if (!GCgamemanager.EscapeFlg)
                {
                    GCaudiomanager.PlaySE(SE_StoneDrag);

                    // Pre-increment wraps at 12, so the ring cycles through twelve 30-degree steps
                    // to an absolute angle; from 11 the next touch gives 0 and the ring rotates
                    // back to 0.
                    if (++RingAnuCount >= 12) RingAnuCount = 0;
                    iTween.RotateTo(goZoomRingAnu, iTween.Hash("z", -30 * RingAnuCount, "time", 0.3f));
                }
                break;
            case "Vi1ZoomSphinx":
                if (!GCgamemanager.EscapeFlg)
                {
                    GCaudiomanager.PlaySE(SE_StoneDrag);

                    if (++RingSphiCount >= 12) RingSphiCount = 0;
                    iTween.RotateTo(goZoomRingSphi, iTween.Hash("z", -30 * RingSphiCount, "time", 0.3f));
                }
                break;
            case "ZoomItem1":
                break;
            case "ZoomItem2":
                // With slot 2 selected, the Item3 icon is removed and Item4 is granted through
                // StItemGet.
                if (GCitemmanager.C_Item[2].boChoiceFlg)
                {
                    GCitemmanager.baseIconItemDelete("Item3");
                    StItemGet("Item4");
                }
                break;
            case "ZoomItem3":
                break;
            case "ZoomItem4":
                break;
            default:
                break;
        }
    }

}
