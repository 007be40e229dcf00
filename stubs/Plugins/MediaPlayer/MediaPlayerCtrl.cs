// Stands in for the MediaPlayerCtrl movie plug-in: no decoding; a set file becomes READY, Play runs for a fixed game-time length, then END and OnEnd.
using UnityEngine;

/// <summary>
/// A movie player. Setting m_strFileName loads the file (READY on the next frame, whether or not the file exists: it is never read).
/// Play plays for play_seconds of game time, then the state turns END and OnEnd is called; Stop stops it.
/// </summary>
public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE
	{
		NOT_READY,
		READY,
		END,
		PLAYING,
		PAUSED,
		STOPPED,
		ERROR,
	}

	public delegate void VideoEnd();

	/// <summary>The movie to load, e.g. "file://" + path; setting it (even to the same name) loads it anew.</summary>
	public string m_strFileName
	{
		get { return file_name_; }
		set {
			file_name_ = value ?? string.Empty;
			load_pending_ = true;
			played_ = 0f;
			state_ = MEDIAPLAYER_STATE.NOT_READY;
		}
	}

	/// <summary>How long a movie "plays" here, in seconds of game time.</summary>
	public float play_seconds = 1.0f;

	/// <summary>Called when a movie has played to its end.</summary>
	public VideoEnd OnEnd;

	MEDIAPLAYER_STATE state_ = MEDIAPLAYER_STATE.NOT_READY;
	string file_name_ = string.Empty;
	bool load_pending_ = false;
	float played_ = 0f;

	public MEDIAPLAYER_STATE CurrentState { get { return state_; } }

	void Update()
	{
		if (load_pending_) {
			load_pending_ = false;
			state_ = string.IsNullOrEmpty(file_name_) ? MEDIAPLAYER_STATE.NOT_READY : MEDIAPLAYER_STATE.READY;
			return;
		}
		if (state_ == MEDIAPLAYER_STATE.PLAYING) {
			played_ += Time.deltaTime;
			if (played_ >= play_seconds) {
				state_ = MEDIAPLAYER_STATE.END;
				if (OnEnd != null) {
					OnEnd();
				}
			}
		}
	}

	/// <summary>Plays the loaded movie from the start (or from where Pause left it); nothing happens before READY.</summary>
	public void Play()
	{
		switch (state_) {
			case MEDIAPLAYER_STATE.READY:
			case MEDIAPLAYER_STATE.END:
			case MEDIAPLAYER_STATE.STOPPED:
				played_ = 0f;
				state_ = MEDIAPLAYER_STATE.PLAYING;
				break;
			case MEDIAPLAYER_STATE.PAUSED:
				state_ = MEDIAPLAYER_STATE.PLAYING;
				break;
		}
	}

	public void Stop()
	{
		if (state_ == MEDIAPLAYER_STATE.PLAYING || state_ == MEDIAPLAYER_STATE.PAUSED) {
			state_ = MEDIAPLAYER_STATE.STOPPED;
		}
	}
}
