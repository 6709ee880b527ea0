/*
 * Runs stage 07's puzzle: ItemTouch, StZoomObjTouch and DoorTouchSetSon handle touches by name,
 * check the selected slot in GCitemmanager.C_Item, then play sounds, start dialogue or swap
 * prefabs from Resources under goPanelObj or goZoomObj. Steps unlock each other: breaking the
 * crack spawns vi3hall, whose children later paths rely on, and the fire and rock coroutines spawn
 * the objects that StItemGet destroys on pickup. Input is switched off before each animation and
 * back on when it ends. Four items placed on the door open it, and once EscapeFlg is set
 * ExitDoorClick leads to the results scene.
 */
using UnityEngine;
using System.Collections;

public class Stage07Controller : ClassSetting {

    //パネルオブジェクト
    [SerializeField] GameObject goPanelObj;
    //ズームオブジェクト
    [SerializeField] GameObject goZoomObj;
    //ウィンドウ３
    [SerializeField] GameObject govi3straw;
    /// <summary>
    /// Cached in Start; FireiAnime sets its spriteName before destroying govi3straw.
    /// </summary>
    private UISprite uisvi3straw;
    //ウィンドウ１
    [SerializeField] GameObject govi1rock;
    /// <summary>
    /// Cached in Start; FallOverAnime steps its spriteName through the rock frames before
    /// destroying govi1rock.
    /// </summary>
    private UISprite uisvi1rock;

    /// <summary>
    /// Number of items placed on the door, 0 to 4; DoorTouchSetSon sets it to -1 once the fourth is
    /// placed and the door animation has started.
    /// </summary>
    private int SetSonCount;

    //オーディオクリップ
    [SerializeField] AudioClip SE_SetItem2;
    [SerializeField] AudioClip SE_Fire;
    [SerializeField] AudioClip SE_VoiceKyaa;
    [SerializeField] AudioClip SE_StoneBreak;
    [SerializeField] AudioClip SE_Ignition;
    [SerializeField] AudioClip SE_WallBreak;
	[SerializeField] AudioClip SE_st7Mummy;

    /// <summary>
    /// Touch count of the mummy, incremented before each check in ItemTouch; only the values 1 and
    /// 2 play an animation.
    /// </summary>
    private int MummyCount;
    void Start () {
        // Called first, before any use of the GC manager references below.
        InitClassSetting();

        //現在と次のシーン番号セット
        GCgamedatamanager.ReturnNowStageNo = "07";
        GCgamedatamanager.ReturnNextStageNo = "08";

        //初期化必要
        uisvi3straw = govi3straw.GetComponent<UISprite>();
        uisvi1rock = govi1rock.GetComponent<UISprite>();
    }

    /// <summary>
    /// 移動先がない次へはリザルトに飛ぶ
    /// </summary>
    void ExitDoorClick()
    {
        // Does nothing until GCgamemanager.EscapeFlg is set; then records this stage in StageData
        // at index 6, one less than the stage number, loads the results scene and frees assets no
        // longer referenced.
        if (GCgamemanager.EscapeFlg)
        {
            GCgamedatamanager.SAVEGameDate("StageData", 6, '1');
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
        // Turns the View0 collider back on so the view takes clicks again after the door starts
        // opening.
        goPanelObj.transform.FindChild("View0").GetComponent<BoxCollider>().enabled = true;
    }

    //扉に置くオブジェクトセットされたらドアをクリックで行う
    void DoorTouchSetSon()
    {
        GameObject InsObj;
        //ドアにスロットオブジェクトインスタンス生成
        if (GCitemmanager.C_Item[4].boChoiceFlg)
        {
            GCaudiomanager.PlaySE(SE_SetItem2);

            InsObj = Instantiate(Resources.Load("StageObj/st07/DoorSon1")) as GameObject;
            InsObj.transform.parent = goPanelObj.transform.FindChild("View0/Door").transform;
            InsObj.transform.localPosition = new Vector3 (0, 0, 0);
            InsObj.transform.localScale = new Vector3 (1, 1, 1);
            InsObj = null;

            GCitemmanager.baseIconItemDelete("Item1");
            SetSonCount++;
        } else if (GCitemmanager.C_Item[5].boChoiceFlg)
        {
            GCaudiomanager.PlaySE(SE_SetItem2);

            InsObj = Instantiate(Resources.Load("StageObj/st07/DoorSon2")) as GameObject;
            InsObj.transform.parent = goPanelObj.transform.FindChild("View0/Door").transform;
            InsObj.transform.localPosition = new Vector3(0, 0, 0);
            InsObj.transform.localScale = new Vector3(1, 1, 1);
            InsObj = null;

            GCitemmanager.baseIconItemDelete("Item2");
            SetSonCount++;
        }
        else if (GCitemmanager.C_Item[6].boChoiceFlg)
        {
            GCaudiomanager.PlaySE(SE_SetItem2);

            InsObj = Instantiate(Resources.Load("StageObj/st07/DoorSon3")) as GameObject;
            InsObj.transform.parent = goPanelObj.transform.FindChild("View0/Door").transform;
            InsObj.transform.localPosition = new Vector3(0, 0, 0);
            InsObj.transform.localScale = new Vector3(1, 1, 1);
            InsObj = null;

            GCitemmanager.baseIconItemDelete("Item3");
            SetSonCount++;
        }
        else if (GCitemmanager.C_Item[7].boChoiceFlg)
        {
            GCaudiomanager.PlaySE(SE_SetItem2);

            InsObj = Instantiate(Resources.Load("StageObj/st07/DoorSon4")) as GameObject;
            InsObj.transform.parent = goPanelObj.transform.FindChild("View0/Door").transform;
            InsObj.transform.localPosition = new Vector3(0, 0, 0);
            InsObj.transform.localScale = new Vector3(1, 1, 1);
            InsObj = null;

            GCitemmanager.baseIconItemDelete("Item4");
            SetSonCount++;
        }
        else if (SetSonCount != -1)
        {
            GCtalkingframemanager.StartTalking(10);
        }

        //終わりのギミックに写る条件
        if (SetSonCount >= 4)
        {
            SetSonCount = -1;
            ExitAnimation();
        }
        else
        {
            ExitDoorClick();
        }
    }

    /// <summary>
    /// 岩崩れるアニメーション
    /// </summary>
    /// <returns></returns>
    IEnumerator FallOverAnime()
    {
        // Each of the three waits below lasts this long, so the whole sequence takes 1.5 seconds.
        float WaitTime = 0.5f;
        
        // The rope shows over View1 for one wait, then is replaced by vi1son3, which StItemGet
        // destroys when Item3 is picked up.
        GameObject InsObj = Instantiate(Resources.Load("StageObj/st07/vi1rope")) as GameObject;
        InsObj.transform.parent = goPanelObj.transform.FindChild("View1").transform;
        InsObj.transform.localPosition = new Vector3(0, 0, 0);
        InsObj.transform.localScale = new Vector3(1, 1, 1);

        yield return new WaitForSeconds(WaitTime);

        Destroy(InsObj);
        InsObj = null;
        InsObj = Instantiate(Resources.Load("StageObj/st07/vi1son3")) as GameObject;
        InsObj.transform.parent = goPanelObj.transform.FindChild("View1").transform;
        InsObj.transform.localPosition = new Vector3(0, 0, 0);
        InsObj.transform.localScale = new Vector3(1, 1, 1);
        InsObj = null;

        // Two sprite frames half a second apart, with the stone sound on the second, before the
        // rock object itself is removed.
        uisvi1rock.spriteName = "stg07_bg3_rock2";

        yield return new WaitForSeconds(WaitTime);
        uisvi1rock.spriteName = "stg07_bg3_rock3";

        GCaudiomanager.PlaySE(SE_StoneBreak);
        yield return new WaitForSeconds(WaitTime);

        Destroy(govi1rock);

        Resources.UnloadUnusedAssets();
        // ItemTouch switched input off before starting this coroutine; it is turned back on only
        // here at the end.
        AppMainManager.MsGameButtonFlg(true);
    }

    /// <summary>
    /// ウィンドウ３の発火装置クリックで発火する
    /// 発火装置を消して目の装飾を生成する
    /// </summary>
    /// <returns></returns>
    IEnumerator FireiAnime()
    {
        //アニメーションさせる
        uisvi3straw.spriteName = "stg07_bg2_straw2";

        // ItemTouch plays SE_Fire just before starting this coroutine, so waiting for that clip's
        // length holds the burning sprite until the sound ends.
        yield return new WaitForSeconds(GCaudiomanager.ReturnSELength(SE_Fire));

        //発火したらオブジェクトを削除する
        Destroy(govi3straw);


        // vi3son1 appears in View3 once the straw is gone; picking up Item1 destroys it by the
        // name vi3son1(Clone) that Instantiate gives it.
        GameObject InsObj = Instantiate(Resources.Load("StageObj/st07/vi3son1")) as GameObject;
        InsObj.transform.parent = goPanelObj.transform.FindChild("View3").transform;
        InsObj.transform.localPosition = new Vector3(0, 0, 0);
        InsObj.transform.localScale = new Vector3(1, 1, 1);
        InsObj = null;

        Resources.UnloadUnusedAssets();
        AppMainManager.MsGameButtonFlg(true);
    }

    /// <summary>
    /// ミイラを揺らして動かすアニメーション。タッチ回数で動きが変わる。
    ///　ウィンドウ３
    /// </summary>
    void vi3mummy1Anime(int Type)
    {
        // Runs as a chain through iTween's oncomplete, which calls this method again by name on
        // this object with the oncompleteparams value. Type 1 shakes, then calls 0. Type 2 shakes,
        // then calls 3. Type 3 drops 260 units on y while rotating to 330 on z, then calls 0. Type
        // 0 turns input back on, ending every chain.
        Hashtable args = new Hashtable();

        //ミイラのオブジェクト
        GameObject goRot;
        // This path only resolves after vi3hall has been instantiated by breaking the crack in
        // ItemTouch.
        goRot = goPanelObj.transform.FindChild("View3/vi3hall(Clone)/vi3mummy2").gameObject;

        switch (Type)
        {
            case 1:
                //ギイっと揺らすセリフではない
                GCaudiomanager.PlaySE(SE_st7Mummy);
                args.Add("Time", 1);
                args.Add("x", 0.01f);
                args.Add("islocal", true);
                args.Add("oncomplete", "vi3mummy1Anime");
                args.Add("oncompleteparams", 0);
                args.Add("oncompletetarget", gameObject);
                iTween.ShakePosition(goRot, args);
                break;
            case 2:
                GCaudiomanager.PlaySE(SE_st7Mummy);
                args.Add("Time", 1);
                args.Add("x", 0.01f);
                args.Add("islocal", true);
                args.Add("oncomplete", "vi3mummy1Anime");
                args.Add("oncompleteparams", 3);
                args.Add("oncompletetarget", gameObject);
                iTween.ShakePosition(goRot, args);
                break;
            case 3:
                //回転して位置を変えて乗る
                args.Add("Time", 0.5f);
                args.Add("y", -260);
                args.Add("islocal", true);
                args.Add("easetype", iTween.EaseType.easeInCubic);
                args.Add("oncomplete", "vi3mummy1Anime");
                args.Add("oncompleteparams", 0);
                args.Add("oncompletetarget", gameObject);

                iTween.MoveTo(goRot, args);
                // RotateTo has no oncomplete, so the chain continues from MoveTo; both last 0.5
                // seconds.
                iTween.RotateTo(goRot, iTween.Hash("z", 330, "time", 0.5f));
                break;
            case 0:
                // End of every chain: ItemTouch switched input off before the first call.
                AppMainManager.MsGameButtonFlg(true);
                break;
            default:
                break;
        }

        goRot = null;
        args = null;
    }
    
    /// <summary>
    /// アイテムビュータッチ
    /// </summary>
    /// <param name="ItemName"></param>
    void ItemTouch(string ItemName)
    {
        switch (ItemName)
        {
            case "vi1hall":
                GCzoommanager.BaseZoomStart("StageObj/st07/Vi1ZoomHall1", 50, true);
                GCtalkingframemanager.StartTalking(15);
                break;
            case "vi3creck":
                // Breaking the crack needs slot 0 selected; it removes the crack and spawns
                // vi3hall, the parent that the coffin, mummy and Item2 paths go through.
                if (GCitemmanager.C_Item[0].boChoiceFlg)
                {
                    GCaudiomanager.PlaySE(SE_StoneBreak);

                    GCtalkingframemanager.EndTalking();
                    //ひび割れを消して
                    Destroy(goPanelObj.transform.FindChild("View3/vi3creck").gameObject);

                    //隠れたオブジェクトを出現
                    GameObject insOb = Instantiate(Resources.Load("StageObj/st07/vi3hall")) as GameObject;
                    insOb.transform.parent = goPanelObj.transform.FindChild("View3").transform;
                    insOb.transform.localPosition = new Vector3(0, 0, 0);
                    insOb.transform.localScale = new Vector3(1, 1, 1);
                    insOb = null;
                }
                else
                {
                    GCtalkingframemanager.StartTalking(11);
                }
                break;
            case "vi3coffin":
                GCaudiomanager.PlaySE(SE_VoiceKyaa);

                //棺桶を消してセリフをだす。
                Destroy(goPanelObj.transform.FindChild("View3/vi3hall(Clone)/vi3coffin").gameObject);
                GCtalkingframemanager.StartTalking(13);
                break;
            case "vi3mummy1":
                // Pre-increment: the first touch passes 1, the second passes 2 (which also ends
                // with the drop and rotation), the third and later only show dialogue 14.
                if (++MummyCount < 3)
                {
                    AppMainManager.MsGameButtonFlg(false);
                    vi3mummy1Anime(MummyCount);
                }
                else
                {
                    GCtalkingframemanager.StartTalking(14);
                }
                break;
            case "vi3straw":
                // Slot 1 selected lights the straw and input stays off until FireiAnime ends. The
                // coroutine is started by its name string, so renaming FireiAnime breaks this call
                // without a compile error.
                if (GCitemmanager.C_Item[1].boChoiceFlg)
                {
                    GCtalkingframemanager.EndTalking();
                    
                    AppMainManager.MsGameButtonFlg(false);

                    GCaudiomanager.PlaySE(SE_Fire);
                    StartCoroutine("FireiAnime");
                }
                else
                {
                    GCtalkingframemanager.StartTalking(12);
                }
                break;
            case "vi1rock":
                // Slot 2 on the rock starts FallOverAnime, also started by name; input returns at
                // the end of that coroutine.
                if (GCitemmanager.C_Item[2].boChoiceFlg)
                {
                    GCtalkingframemanager.EndTalking();

                    //岩崩れるアニメーション
                    AppMainManager.MsGameButtonFlg(false);
                    StartCoroutine("FallOverAnime");

                    
                }
                else
                {
                    GCtalkingframemanager.StartTalking(17);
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
        // baseItemGet decides whether the pickup counts; on false, no scene object is removed.
        bool SetIcon = GCitemmanager.baseItemGet(ItemName);
        if (!SetIcon)
        {
            return;
        }

        // Each case destroys the object the item was taken from, found by name; the clone names
        // only exist after FireiAnime, the crack break, FallOverAnime or the ZoomHall1 touch have
        // spawned them.
        switch (ItemName)
        {
            case "Item1":
                //棺桶の装飾とらえた時
                Destroy(goPanelObj.transform.FindChild("View3/vi3son1(Clone)").gameObject);
                break;
            case "Item2":
                //発火装置と取った時
                Destroy(goPanelObj.transform.FindChild("View3/vi3hall(Clone)/vi3son2").gameObject);
                break;
            case "Item3":
                //ロープと取った
                Destroy(goPanelObj.transform.FindChild("View1/vi1son3(Clone)").gameObject);
                break;
            case "Item4":
                //石盤４
                Destroy(goZoomObj.transform.FindChild("Vi1ZoomSon4(Clone)").gameObject);
                break;
            default:
                break;
        }
    }

    //フッタービューチェンジ
    void StFooterViewChangeClick(string direction)
    {
        // All view switching is delegated; no view has stage-specific handling here.
        GCgamemanager.baseFooterViewChangeClick(direction);
        switch (GCgamemanager.ViewNumber)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            default:
                break;
        }
    }

    //プレートゲット時の出来事
    public void GetPlate()
    {
        GCtalkingframemanager.StartTalking(19);
        // Marks gallery entry 4 as '1', which also stops StZoomObjTouch from spawning the plate
        // again, since it requires that entry to be '0'.
        GCgamedatamanager.SAVEGameDate("GalleryData", 4, '1');
        GCgamedatamanager.GalleryOpenFlg = true;

        //レアお宝獲得時の宝を削除したら新しいプレートを出すために生成する
        Destroy(goZoomObj.transform.FindChild("Vi1ZoomPlate5(Clone)").gameObject);
        GCzoommanager.BaseZoomStart("StageObj/st07/ZoomItemPlate5", 100, true);
    }

    /// <summary>
    /// ズームビュータッチ時の出来事 
    /// </summary>
    void StZoomObjTouch(string ItemName)
    {
        switch (ItemName)
        {
            case "ZoomHall1":
                // Needs slot 1 selected, the same slot that lights the straw in ItemTouch; it
                // plays the ignition sound and swaps to the Vi1ZoomHall2 zoom.
                if (GCitemmanager.C_Item[1].boChoiceFlg)
                {
                    GCaudiomanager.PlaySE(SE_Ignition);
                    GCzoommanager.BaseZoomStart("StageObj/st07/Vi1ZoomHall2", 50, true);
                    GCtalkingframemanager.StartTalking(16);

                    // Vi1ZoomSon4 is only spawned while slot 7 is not yet obtained; StItemGet
                    // destroys this object when Item4 is taken.
                    if (!GCitemmanager.C_Item[7].boGetFlg)
                    {
                        //点灯するギミック生成
                        GameObject insOb = Instantiate(Resources.Load("StageObj/st07/Vi1ZoomSon4")) as GameObject;
                        insOb.transform.parent = goZoomObj.transform;
                        insOb.transform.localPosition = new Vector3(0, 0, 0);
                        insOb.transform.localScale = new Vector3(1, 1, 1);
                        insOb = null;

                    }

                    //レア宝生成
                    //ギャラリー必須プレートを生成する
                    if (GCgamedatamanager.GameOneClear && GCgamedatamanager.ReturnGameOnlyData("GalleryData", 4) == '0')
                    {
                        //プレートオブジェクトを生成
                        GCgamemanager.ObjectInstanceStart("StageObj/st07/Vi1ZoomPlate5", goZoomObj.transform);
                    }

                }
                break;
            default:
                break;
        }
    }

}
