/*
 * Drives one character's standing sprite pair and icon sprite pair. TalkingFrameManager calls
 * SwitchFace to set the expression and CharaPosActiveSetting to show, place and brighten or dim
 * the character. Expression names map to indices in the face-name arrays: 0 is the resting face, 1
 * and 2 are the blink frames that MabatakiAnime uses for Face01, and Face02 to Face09 map to 3 to
 * 10. The two serialized flags decide in Awake which child sprites are looked up, and the later
 * methods check the same flags before touching them.
 */
using UnityEngine;
using System.Collections;

public class SwitchCharaFace : MonoBehaviour {
    [SerializeField]
    private bool blCharaflg=true;
    [SerializeField]
    private bool blIconflg=true;
    //差分ファイルを格納する派生オブジェクト
    [SerializeField]
    private string[] stCharaFaceName;
    [SerializeField]
    private string[] stIconFaceName;
    //表情差分親オブジェクト
    [SerializeField]
    private GameObject goStandChara;
    [SerializeField]
    private GameObject goStandCharaFace;

    //立ち絵　STとST親
    UISprite uisChara;
    UISprite uisCharaFace;
    //アイコン　ICとIC親
    UISprite uisIcon;
    UISprite uisIconFace;
    //プロンプトから参照しておこう
    [SerializeField]
    private Vector3 v3LeftPos;
    [SerializeField]
    private Vector3 v3CenterPos;
    [SerializeField]
    private Vector3 v3RightPos;

    string FaceType;
    //これで各立ち絵の位置を特定する
    string TempPostion;
	// Use this for initialization
	void Awake ()
    {
        // The child names are fixed, Chara and CharaFace for the stand and IconFaceBack and
        // IconFace for the icon, so each enabled pair's children must exist under this object.
        if (blCharaflg)
        {
            uisChara = transform.FindChild("Chara").GetComponent<UISprite>();
            uisCharaFace = transform.FindChild("CharaFace").GetComponent<UISprite>();
        }
        if (blIconflg)
        {
            uisIcon = transform.FindChild("IconFaceBack").GetComponent<UISprite>();
            uisIconFace = transform.FindChild("IconFace").GetComponent<UISprite>();
        }
	}

    //会話を受けたらアクティブ立ち絵かどうかで表示を明暗変更する
    public void CharaPosActiveSetting(bool ActiveFlg,string StandPostion)
    {
        // NoStand hides the stand sprites. In both branches the icon follows ActiveFlg, so only
        // the speaking character shows an icon.
        if ("NoStand" == StandPostion)
        {
            //非表示
            if (blCharaflg)
            {
                uisChara.enabled = false;
                uisCharaFace.enabled = false;
            }
            if (blIconflg)
            {
                uisIconFace.enabled = ActiveFlg;
                uisIcon.enabled = ActiveFlg;
            }
        }
        else 
        {
            //会話を受けたので表示
            if (blCharaflg)
            {
                uisChara.enabled = true;
                uisCharaFace.enabled = true;
                PosSetting(StandPostion);
                // A character who isn't speaking is tinted half grey rather than hidden, so it
                // stays visible but dim.
                if (ActiveFlg)
                {
                    uisChara.color = Color.white;
                    uisCharaFace.color = Color.white;
                }
                else
                {
                    uisChara.color = new Color(0.5f, 0.5f, 0.5f);
                    uisCharaFace.color = new Color(0.5f, 0.5f, 0.5f);
                }
            }
            if (blIconflg)
            {
                uisIconFace.enabled = ActiveFlg;
                uisIcon.enabled = ActiveFlg;
            }
        }

    }
    
    //各キャラクターが表示される位置をセットする
    public void PosSetting(string PosTypes)
    {
        // Moves the stand only when PosTypes differs from the last position applied, so repeated
        // lines at one place skip the transform writes. An unrecognised name is still remembered
        // but moves nothing.
        if (string.Empty == TempPostion || PosTypes != TempPostion)
        {
            TempPostion = PosTypes;
            switch (PosTypes)
            {
                    //分割オブジェクトの親のトランスフォームを変更する
                case "Right":                
                goStandChara.transform.localPosition = v3RightPos;                
                goStandCharaFace.transform.localPosition = v3RightPos;                
                break;
                case "Left":
                goStandChara.transform.localPosition = v3LeftPos;
                goStandCharaFace.transform.localPosition = v3LeftPos;                
                break;
                case "Center":
                goStandChara.transform.localPosition = v3CenterPos;                
                goStandCharaFace.transform.localPosition = v3CenterPos;                
                break;
            }
        }

    }

    
    /// <summary>
    /// Uses the same index in both name arrays, so each enabled array needs an entry for every
    /// index used, up to 10 when Face09 is used.
    /// </summary>
    void SwitchSpriteName(int No)
    {
        if (blCharaflg)
        {
            uisCharaFace.spriteName = stCharaFaceName[No];
        }
        if (blIconflg)
        {
            uisIconFace.spriteName = stIconFaceName[No];
        }
    }
    /// <summary>
    /// After its first wait, the cycle shows two blink frames for 0.08 s each, the resting face, a
    /// 0.13 s pause and the two frames again. It then rests 2 or 3 s, since the integer
    /// Random.Range excludes its upper bound. If the face is still Face01 at that point, it
    /// restarts itself through SwitchFace.
    /// </summary>
    IEnumerator MabatakiAnime()
    {
        //まばたきアニメ
        int X = Random.Range(1, 2);        
        float WaitTime=0.08f;
        yield return new WaitForSeconds(X);
        for(int i=1;i<3;i++)
        {
            SwitchSpriteName(i);
            yield return new WaitForSeconds(WaitTime);            
        }        
        SwitchSpriteName(0);           
        yield return new WaitForSeconds(WaitTime+0.05f);
        for (int i = 1; i < 3; i++)
        {
            SwitchSpriteName(i);
            yield return new WaitForSeconds(WaitTime);
        }        
        SwitchSpriteName(0);     
        X = Random.Range(2, 4);
        yield return new WaitForSeconds(X);

        if ("Face01" == FaceType)
        {
            SwitchFace(FaceType);
        }
        
    }
    public void SwitchFace(string F_Type)
    {
        FaceType = F_Type;
        if ("Face01" == F_Type)
        {
            // The coroutine is started and stopped by name, so StopCoroutine with the same string
            // can end it, and a restart begins the cycle from its first wait.
            StopCoroutine("MabatakiAnime");
            StartCoroutine("MabatakiAnime");   
        }
        else
        {
            StopCoroutine("MabatakiAnime");
            // Other faces stop blinking and show a fixed sprite; an unknown name only stops the
            // blink and leaves the current sprite in place.
            switch (F_Type)
            {
                case "Face02":
                    SwitchSpriteName(3);
                    break;
                case "Face03":
                    SwitchSpriteName(4);
                    break;
                case "Face04":
                    SwitchSpriteName(5);
                    break;
                case "Face05":
                    SwitchSpriteName(6);
                    break;
                case "Face06":
                    SwitchSpriteName(7);
                    break;
                case "Face07":
                    SwitchSpriteName(8);
                    break;
                case "Face08":
                    SwitchSpriteName(9);
                    break;
                case "Face09":
                    SwitchSpriteName(10);
                    break;
            }
        }
    }
}
