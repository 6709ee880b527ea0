/*
 * Shows the title screen: it plays the looping title BGM, shows a talking frame once when the
 * shared GameDataManager's gallery flag is set, and moves to SceneOpening after 20 seconds.
 */
using UnityEngine;
using System.Collections;

public class TopSceneController : MonoBehaviour
{
    //ゲームオブジェクト格納用(ゲーム内情報)
    AudioManager GCaudiomanager;
    TalkingFrameManager GCtalkingframemanager;
    GameDataManager GCgamedatamanager;

    [SerializeField]
    AudioClip BGM_Title;//BGM
    private bool isUnRead = false;

    // Use this for initialization
    void Start()
    {
        //ゲームオブジェクト取得
        GCaudiomanager = GameObject.FindGameObjectWithTag("AppManager").GetComponent<AudioManager>();
        // TalkingFrameManager is looked up on this same GameObject, while the other two managers
        // come from the object tagged AppManager.
        GCtalkingframemanager = GetComponent<TalkingFrameManager>();
        GCgamedatamanager = GameObject.FindGameObjectWithTag("AppManager").GetComponent<GameDataManager>();

        //BGM
        GCaudiomanager.PlayBGM(BGM_Title, 1.0f, true);
        Serifu();
        // The coroutine is started by its name string, so renaming WaitOpening breaks this without
        // a compile error.
        StartCoroutine("WaitOpening");
        //広告全画面表示
        AndroidJavaClass wallplugin = new AndroidJavaClass ("com.amoad.amoadsdk.unity.WallPlugin");
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        bool wallisOn = wallplugin.CallStatic<bool>("isFirstOnToday", activity);
    }

    //立ち絵表示
    void Serifu(){
        // Clearing the flag after StartTalking(1) means the frame appears only once per time the
        // flag is set.
        if(GCgamedatamanager.GalleryOpenFlg == true){
            GCtalkingframemanager.StartTalking(1);
            GCgamedatamanager.GalleryOpenFlg = false;
        }
    }

    //遷移処理
    IEnumerator WaitOpening()
    {
     float WaitTime = 20;   // 20秒待つ
     yield return new WaitForSeconds(WaitTime);
     Application.LoadLevel ("SceneOpening");
    }
}
