/*
 * Shared sound-effect player: a singleton created on first use, whose AudioSource plays each clip
 * as a one-shot.
 */
using UnityEngine;

/// <summary>
/// 共通で使うオーディオプレイヤー.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
	public AudioSource	audioSource;
	private static AudioPlayer _instance;
	public static AudioPlayer Instance
	{
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject();
                go.name = "AudioPlayer";
                // AddComponent runs Awake at once, so audioSource exists before PlaySE uses it.
                _instance = go.AddComponent<AudioPlayer>();
            }
            return _instance;
        }
    }

	void Awake() {
		if (audioSource == null) {
			audioSource = gameObject.AddComponent<AudioSource>();
		}

		audioSource.playOnAwake = false;
	}

	/// <summary>
	/// SEを再生する.
	/// </summary>
	/// <param name="se"></param>
	public static void PlaySE(AudioClip se) {
		Instance.audioSource.PlayOneShot(se);
	}
}
