/*
 * A reduced face switcher for a character's stand only. StartSwitchFace applies the face named in
 * DefortFise. Face01 runs the same blink cycle as SwitchCharaFace, and Face02 to Face06 show fixed
 * sprites at indices 3 to 7 of stCharaFaceName.
 */
using UnityEngine;
using System.Collections;

public class SwitchCharaFaceMini : MonoBehaviour {

    //キャラの表情差分を格納した配列を受け持つ準備
	[SerializeField]
    private string[] stCharaFaceName;
	UISprite uisChara;
	UISprite uisCharaFace;
    string FaceType;
    //エディタから表示したい初期画像のファイル名を指定
    [SerializeField]
    private string DefortFise;
    [SerializeField]
    private GameObject goStandChara;
    [SerializeField]
    private GameObject goStandCharaFace;

	void Awake () {
       uisChara=transform.FindChild("Chara").GetComponent<UISprite>();
       uisCharaFace=transform.FindChild("CharaFace").GetComponent<UISprite>();


	}
	
    void Start() 
    {

    }
    /// <summary>
    /// Must run after Awake, because SwitchFace writes to the sprite cached there.
    /// </summary>
    public void StartSwitchFace()
    {
        SwitchFace(DefortFise);
    }
    //指定された配列のファイルに切り変える
    void SwitchSpriteName(int No)
    {
        // Only the face sprite changes. With Face06 in use, stCharaFaceName needs at least 8
        // entries.
        uisCharaFace.spriteName = stCharaFaceName[No];
    }

    IEnumerator MabatakiAnime() 
    {
        int X = Random.Range(1, 2);
        float WaitTime = 0.08f;
        yield return new WaitForSeconds(X);
        for (int i = 1; i < 3; i++)
        {
            SwitchSpriteName(i);
            yield return new WaitForSeconds(WaitTime);
        }
        SwitchSpriteName(0);
        yield return new WaitForSeconds(WaitTime + 0.05f);
        for (int i = 1; i < 3; i++)
        {
            SwitchSpriteName(i);
            yield return new WaitForSeconds(WaitTime);
        }
        SwitchSpriteName(0);
        X = Random.Range(2, 4);
        yield return new WaitForSeconds(X);

        // Restarts only while the face is still Face01, since any other SwitchFace call has
        // already stopped this coroutine by name.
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
            StopCoroutine("MabatakiAnime");
            StartCoroutine("MabatakiAnime");
        }
        else
        {
            StopCoroutine("MabatakiAnime");
            // An unknown face name only stops the blink.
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
            }
        }
    }

}
