/*
 * Provides the game's sound channels as AudioSource components added to this object: one looping
 * BGM source, two SE sources and two voice sources. Each group is created only when its inspector
 * flag is on. AwakeAudioManager has to run before any play or stop call, because the source fields
 * are empty until then. SE and voice pick a channel the same way: restart a source already holding
 * the clip, otherwise take an idle source, otherwise cut off the first source. Stopping clears
 * each clip, so the length lookups return 0 afterwards.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	[SerializeField]
	private bool BGMUseFlg = true;
	[SerializeField]
	private bool SECUseFlg = true;
	[SerializeField]
	private bool VoiceUseFlg;
	

	private AudioSource BGMsource;

	// SE用のAudioSource
	private const int MAX_SE_SOURCE = 2;
	private AudioSource[] SEsource = new AudioSource[MAX_SE_SOURCE];

	// Voice用のAudioSource
	private const int MAX_VOICE_SOURCE = 2;
	private AudioSource[] VoiceSource = new AudioSource[MAX_VOICE_SOURCE];

	/// <summary>
	/// 各サウンドの設定
	/// </summary>
	public void AwakeAudioManager(){
		//BGM用のAudioSourceが使用状態になっているか判定
		if(BGMUseFlg == true){
			BGMsource = gameObject.AddComponent<AudioSource>();
			BGMsource.loop = true;
		}

		if(SECUseFlg == true){
			// SE用のAudioSourceを追加
			for (int i = 0; i < SEsource.Length; ++i) {
				SEsource[i] = gameObject.AddComponent<AudioSource>();
			}
		}


		if(VoiceUseFlg == true){
			// Voice用のAudioSourceを追加
			for (int i = 0; i < VoiceSource.Length; ++i) {
				VoiceSource[i] = gameObject.AddComponent<AudioSource>();
			}
		}

	}

	/// <summary>
	/// 再生しているすべてのサウンドの停止
	/// </summary>
	public void StopALLAusio (){
		// Each group is stopped only if it was created, because its sources stay null otherwise.
		if (BGMUseFlg == true) {
			StopBGM ();
		}
		if(SECUseFlg == true){
			StopSE ();
		}
		if(VoiceUseFlg == true){
			StopVoice ();
		}

	}


	#region ＢＧＭサウンド関係
	/// <summary>
	/// BGMを再生する
	/// </summary>
	/// <param name="AuClip">指定するBGM</param>
	/// <param name="AuVolume">ボリューム</param>
	/// <param name="LoopFlg">繰り返すかどうかTrueなら繰り返し再生、Falseなら再生終了次第音声停止</param>
	public void PlayBGM(AudioClip AuClip,float AuVolume = 1,bool LoopFlg = true){

		// If the same clip is already set, it keeps playing from where it is instead of
		// restarting, and the volume and loop arguments are ignored.
		if (BGMsource.clip == AuClip) {
			return;
		}
		BGMsource.Stop ();
		BGMsource.clip = AuClip;
		BGMsource.loop = LoopFlg;
		BGMsource.volume = AuVolume;
		BGMsource.Play ();
	}

	/// <summary>
	/// 再生しているBGMの停止
	/// </summary>
	public void StopBGM(){
		// Clearing the clip means a later PlayBGM with the same clip starts it again instead of
		// returning early as if it were already playing.
		if (null != BGMsource.clip) {
			BGMsource.Stop ();
			BGMsource.clip = null;
		}

	}
	#endregion


	#region SE サウンド関係

	/// <summary>
	/// SEを再生する
	/// </summary>
	/// <param name="AuClip">指定するSE</param>
	public void PlaySE(AudioClip AuClip){

		// Example: source 0 holds clip A and source 1 is playing B; PlaySE(A) restarts source 0
		// instead of using another channel.
		foreach (AudioSource se in SEsource) {
			if (se.clip == AuClip) {
				se.Stop ();
				se.clip = AuClip;
				se.Play ();
				return;
			}
		}


		// No source holds this clip, so the first idle source takes it, even if it still holds an
		// older finished clip.
		foreach (AudioSource se in SEsource) {
			if (!se.isPlaying) {
				se.clip = AuClip;
				se.Play ();
				return;
			}
		}

		//空いてるチャンネルがないときは、
		//ソースの先頭を再生する
		SEsource[0].Stop();
		SEsource[0].clip = AuClip;
		SEsource[0].Play();
		return;
	}

	/// <summary>
	/// 再生しているSEの停止
	/// </summary>
	public void StopSE(){
		foreach (AudioSource se in SEsource) {
			if(null != se.clip){
				se.Stop();	
				se.clip = null;
			}
		}
	}

	/// <summary>
	/// SEの再生時間を返す処理
	/// </summary>
	/// <returns>指定したSEの再生時間戻す</returns>
	/// <param name="AuClip">指定したSE</param>
	public float ReturnSELength(AudioClip AuClip){
		// The length is found only while the clip is still assigned to a source; a clip never
		// played, or cleared by StopSE, gives 0.
		foreach (AudioSource se in SEsource) {
			if (se.clip == AuClip) {
				return se.clip.length;
			}
		}
		return 0; 
	}
	#endregion



	#region  Voice サウンド関係

	/// <summary>
	/// Voiceを再生する
	/// </summary>
	/// <param name="AuClip">指定するVoice</param>
	public void PlayVoice(AudioClip AuClip){

		// Voice channels are picked the same way as SE: restart the matching source, then an idle
		// one, then source 0.
		foreach (AudioSource vs in VoiceSource) {
			if (vs.clip == AuClip) {
				vs.Stop ();
				vs.clip = AuClip;
				vs.Play ();
				return;
			}
		}

		foreach (AudioSource vs in VoiceSource) {
			if (!vs.isPlaying) {
				vs.clip = AuClip;
				vs.Play ();
				return;
			}
		}

		//空いてるチャンネルがないときは、
		//ソースの先頭を再生する
		VoiceSource[0].Stop();
		VoiceSource[0].clip = AuClip;
		VoiceSource[0].Play();
		return;
	}

	/// <summary>
	/// 再生しているVoiceの停止
	/// </summary>
	public void StopVoice(){
		foreach (AudioSource vs in VoiceSource) {
			if(null != vs.clip){
				vs.Stop();	
				vs.clip = null;
			}
		}
	}

	/// <summary>
	/// Voiceの再生時間を返す処理
	/// </summary>
	/// <returns>指定したVoiceの再生時間戻す</returns>
	/// <param name="AuClip">指定したVoice</param>
	public float ReturnVoiceLength(AudioClip AuClip){
		foreach (AudioSource vs in VoiceSource) {
			if (vs.clip == AuClip) {
				return vs.clip.length;
			}
		}
		return 0; 
	}
	#endregion
}
