/*
 * Plays the BGM_CM clip through the shared AudioManager, found on the AppManager-tagged object,
 * when Start runs.
 */
using UnityEngine;

public class ResultsManager : MonoBehaviour {
    


    //スクリプト
    private AudioManager GCaudiomanager;

    //BGM
    [SerializeField]
    private AudioClip BGM_CM;


	// Use this for initialization
    void Start()
    {
        GCaudiomanager = GameObject.FindGameObjectWithTag("AppManager").GetComponent<AudioManager>();
        GCaudiomanager.PlayBGM(BGM_CM, 1.0f, false);
	}
}
