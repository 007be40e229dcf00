using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サウンド制御. Plays BGM, sound effects and voices from the sound data loaded by name
/// (SoundDataLoadList): each sound data is an asset bundle of clips under
/// "AssetBundle/Sound/" + path, and a clip is played by its own name. Volumes follow the options
/// (user_param bgm_volume, se_volume, voice_volume, 0 to 100) every frame.
/// </summary>
public class SoundCtrl : MonoBehaviour
{
	/// <summary>Root folder of the sound bundles.</summary>
	public const string SOUND_ASSET_PATH = "AssetBundle/Sound/";
	/// <summary>Folder of the voice parameter text.</summary>
	public const string VOICE_PARAM_PATH = "data/sound/";
	/// <summary>Number of sound effects that can sound at once.</summary>
	public const int SE_CHANNEL_MAX = 8;
	/// <summary>Frames per second the fade times are counted in.</summary>
	public const float FADE_FRAME_RATE = 30.0f;
	/// <summary>Voice level above which a speaking character moves its mouth, when no parameter says otherwise.</summary>
	public const float DEFAULT_VOICE_LIMIT = 0.0f;

	/// <summary>One loaded (or loading) sound data: a bundle of clips.</summary>
	class SoundData
	{
		public string path;
		public string name;
		public bool is_load;
		public AssetsDataLoad.AssetsData assets_data;
		public readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
		/// <summary>The bundle's clips in its order (by name), for play by number.</summary>
		public readonly List<AudioClip> clip_list = new List<AudioClip>();
		public readonly List<Action> callbacks = new List<Action>();
	}

	readonly Dictionary<string, SoundData> sound_data_dic_ = new Dictionary<string, SoundData>();
	readonly Dictionary<string, float> voice_limit_dic_ = new Dictionary<string, float>();

	AudioSource bgm_source_;
	AudioSource bgm_fade_source_;
	AudioSource voice_source_;
	readonly List<AudioSource> se_sources_ = new List<AudioSource>();

	string bgm_key_ = string.Empty;
	string bgm_name_ = string.Empty;
	bool is_load_BGM_ = true;
	bool is_voice_param_load_ = false;
	float voice_limit_ = DEFAULT_VOICE_LIMIT;
	float bgm_fade_rate_ = 1.0f;
	Coroutine bgm_coroutine_ = null;

	/// <summary>False from a FadeBGMIn request until its BGM is loaded and started.</summary>
	public bool is_load_BGM { get { return is_load_BGM_; } }

	/// <summary>Name of the BGM playing (empty when none).</summary>
	public string bgm_name { get { return bgm_name_; } }

	/// <summary>True once the voice parameters are read.</summary>
	public bool is_voice_param_load { get { return is_voice_param_load_; } }

	/// <summary>The BGM channel.</summary>
	public AudioSource bgm_source { get { SetupSources(); return bgm_source_; } }

	/// <summary>The voice channel.</summary>
	public AudioSource voice_source { get { SetupSources(); return voice_source_; } }

	void Awake()
	{
		SetupSources();
	}

	void Update()
	{
		ApplyVolume();
	}

	//--------------------------------------------------------------------------
	// Sound data
	//--------------------------------------------------------------------------

	/// <summary>
	/// Loads the sound data in_name from in_path ("se/", "voice/title/"...) and calls in_callback
	/// once it is ready (at once when it already is). Loading the same name again adds no load.
	/// </summary>
	public void SoundDataLoadList(string in_path, string in_name, Action in_callback = null)
	{
		SoundData data;
		if (sound_data_dic_.TryGetValue(in_name, out data))
		{
			if (data.is_load)
			{
				if (in_callback != null)
				{
					in_callback();
				}
			}
			else if (in_callback != null)
			{
				data.callbacks.Add(in_callback);
			}
			return;
		}

		data = new SoundData { path = in_path, name = in_name, is_load = false };
		if (in_callback != null)
		{
			data.callbacks.Add(in_callback);
		}
		sound_data_dic_.Add(in_name, data);
		StartCoroutine(LoadSoundData(data));
	}

	/// <summary>True when the sound data is loaded.</summary>
	public bool IsSoundDataLoad(string in_name)
	{
		SoundData data;
		return sound_data_dic_.TryGetValue(in_name, out data) && data.is_load;
	}

	/// <summary>Releases the sound data: its clips stop and are forgotten.</summary>
	public void SoundDataClear(string in_name)
	{
		SoundData data;
		if (!sound_data_dic_.TryGetValue(in_name, out data))
		{
			return;
		}
		sound_data_dic_.Remove(in_name);
		SetupSources();
		foreach (AudioClip clip in data.clips.Values)
		{
			StopSource(bgm_source_, clip);
			StopSource(bgm_fade_source_, clip);
			StopSource(voice_source_, clip);
			foreach (AudioSource source in se_sources_)
			{
				StopSource(source, clip);
			}
		}
		if (data.assets_data != null && data.assets_data.asset_bundle != null)
		{
			data.assets_data.asset_bundle.Unload(false);
			data.assets_data.asset_bundle = null;
		}
		data.clips.Clear();
		data.clip_list.Clear();
	}

	IEnumerator LoadSoundData(SoundData in_data)
	{
		AssetsDataLoad.AssetsData assets_data = new AssetsDataLoad.AssetsData {
			path = SOUND_ASSET_PATH + in_data.path,
			name = in_data.name,
			is_platform = true,
		};
		in_data.assets_data = assets_data;
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadAsset(assets_data));

		foreach (UnityEngine.Object asset in assets_data.assets_list)
		{
			AudioClip clip = asset as AudioClip;
			if (clip != null && !in_data.clips.ContainsKey(clip.name))
			{
				in_data.clips.Add(clip.name, clip);
				in_data.clip_list.Add(clip);
			}
		}
		in_data.is_load = true;

		// Cleared meanwhile: nothing to call back.
		SoundData current;
		if (!sound_data_dic_.TryGetValue(in_data.name, out current) || current != in_data)
		{
			yield break;
		}
		// A load that did not come through (cancelled by a scene change) is forgotten, so the next
		// request loads it again; its waiters still hear the end.
		if (assets_data.asset_bundle == null)
		{
			sound_data_dic_.Remove(in_data.name);
		}
		List<Action> callbacks = new List<Action>(in_data.callbacks);
		in_data.callbacks.Clear();
		foreach (Action callback in callbacks)
		{
			callback();
		}
	}

	/// <summary>
	/// The clip of that name from the loaded sound data: one they list, else one a loaded bundle
	/// holds, else (a bundle with no such file gives a blank clip) from the data it belongs to by
	/// name: a voice or BGM bundle is named like the start of its clips' names, and sound effects
	/// ("se_...") come from the data loaded from "se/".
	/// </summary>
	AudioClip FindClip(string in_name)
	{
		if (string.IsNullOrEmpty(in_name))
		{
			return null;
		}
		foreach (SoundData data in sound_data_dic_.Values)
		{
			AudioClip clip;
			if (data.clips.TryGetValue(in_name, out clip))
			{
				return clip;
			}
		}
		SoundData owner = null;
		foreach (SoundData data in sound_data_dic_.Values)
		{
			AssetBundle bundle = data.assets_data != null ? data.assets_data.asset_bundle : null;
			if (!data.is_load || bundle == null)
			{
				continue;
			}
			if (bundle.Contains(in_name))
			{
				owner = data;
				break;
			}
			if (owner == null && (in_name == data.name || in_name.StartsWith(data.name + "_")
				|| (in_name.StartsWith("se_") && data.path.StartsWith("se"))))
			{
				owner = data;
			}
		}
		if (owner == null)
		{
			return null;
		}
		AudioClip found = owner.assets_data.asset_bundle.LoadAsset<AudioClip>(in_name);
		if (found != null)
		{
			owner.clips[in_name] = found;
		}
		return found;
	}

	//--------------------------------------------------------------------------
	// BGM
	//--------------------------------------------------------------------------

	/// <summary>
	/// Loads the BGM in_name (sound data in_path + in_name, kept under in_key) and plays it, fading
	/// the current one out and the new one in over in_fade_frame frames. A BGM already playing is
	/// left as it is.
	/// </summary>
	public void FadeBGMIn(string in_key, string in_path, string in_name, bool in_loop, float in_fade_frame = 0.0f)
	{
		SetupSources();
		if (bgm_name_ == in_name && IsSounding(bgm_source_))
		{
			is_load_BGM_ = true;
			return;
		}
		if (bgm_coroutine_ != null)
		{
			StopCoroutine(bgm_coroutine_);
			bgm_coroutine_ = null;
		}
		is_load_BGM_ = false;
		bgm_coroutine_ = StartCoroutine(FadeBGMCoroutine(in_key, in_path, in_name, in_loop, in_fade_frame));
	}

	IEnumerator FadeBGMCoroutine(string in_key, string in_path, string in_name, bool in_loop, float in_fade_frame)
	{
		float fade_time = Mathf.Max(0.0f, in_fade_frame) / FADE_FRAME_RATE;
		string previous_key = bgm_key_;

		bool loaded = false;
		SoundDataLoadList(in_path, in_name, () => loaded = true);

		// The old BGM fades out while the new one loads.
		if (bgm_source_.isPlaying)
		{
			AudioSource old = bgm_source_;
			bgm_source_ = bgm_fade_source_;
			bgm_fade_source_ = old;
			float time = 0.0f;
			while (time < fade_time)
			{
				time += Time.deltaTime;
				bgm_fade_source_.volume = BgmVolume() * (1.0f - Mathf.Clamp01(time / fade_time));
				yield return null;
			}
			bgm_fade_source_.Stop();
			bgm_fade_source_.clip = null;
		}
		while (!loaded)
		{
			yield return null;
		}

		// The previous BGM's data is released when it differs from the new one.
		if (!string.IsNullOrEmpty(bgm_name_) && bgm_name_ != in_name)
		{
			SoundDataClear(bgm_name_);
		}

		bgm_key_ = in_key;
		bgm_name_ = in_name;
		AudioClip clip = FindClip(in_name);
		if (clip == null)
		{
			Debug.LogWarning("SoundCtrl: no BGM " + in_path + in_name);
		}
		bgm_source_.clip = clip;
		bgm_source_.loop = in_loop;
		bgm_fade_rate_ = fade_time > 0.0f ? 0.0f : 1.0f;
		bgm_source_.volume = BgmVolume() * bgm_fade_rate_;
		bgm_source_.Play();
		is_load_BGM_ = true;

		float fade_in = 0.0f;
		while (fade_in < fade_time)
		{
			fade_in += Time.deltaTime;
			bgm_fade_rate_ = Mathf.Clamp01(fade_in / fade_time);
			yield return null;
		}
		bgm_fade_rate_ = 1.0f;
		bgm_coroutine_ = null;
	}

	/// <summary>Stops the BGM at once.</summary>
	public void StopBGM()
	{
		SetupSources();
		if (bgm_coroutine_ != null)
		{
			StopCoroutine(bgm_coroutine_);
			bgm_coroutine_ = null;
		}
		bgm_source_.Stop();
		bgm_fade_source_.Stop();
		bgm_source_.clip = null;
		bgm_fade_source_.clip = null;
		bgm_name_ = string.Empty;
		bgm_key_ = string.Empty;
		bgm_fade_rate_ = 1.0f;
		is_load_BGM_ = true;
	}

	//--------------------------------------------------------------------------
	// SE
	//--------------------------------------------------------------------------

	/// <summary>
	/// Plays the sound effect of that name on a free channel (the oldest one when all are busy).
	/// Returns false when no loaded sound data holds it.
	/// </summary>
	public bool PlaySE(string in_name, bool in_loop = false)
	{
		SetupSources();
		AudioClip clip = FindClip(in_name);
		if (clip == null)
		{
			Debug.LogWarning("SoundCtrl: no SE " + in_name);
			return false;
		}
		PlaySEClip(clip, in_loop);
		return true;
	}

	/// <summary>
	/// Plays the sound effect number in_id of the sound data in_sheet (its clips in order); a
	/// number past them asks the data's bundle for the clip named in_sheet + "_" + the number.
	/// False when the sound data is not loaded.
	/// </summary>
	public bool PlaySE(string in_sheet, int in_id, bool in_loop)
	{
		SoundData data;
		if (!sound_data_dic_.TryGetValue(in_sheet, out data) || !data.is_load)
		{
			Debug.LogWarning("SoundCtrl: sound data not loaded " + in_sheet);
			return false;
		}
		AudioClip clip = null;
		if (in_id >= 0 && in_id < data.clip_list.Count)
		{
			clip = data.clip_list[in_id];
		}
		else if (data.assets_data != null && data.assets_data.asset_bundle != null)
		{
			clip = data.assets_data.asset_bundle.LoadAsset<AudioClip>(in_sheet + "_" + in_id);
		}
		if (clip == null)
		{
			Debug.LogWarning("SoundCtrl: no SE " + in_sheet + " " + in_id);
			return false;
		}
		PlaySEClip(clip, in_loop);
		return true;
	}

	void PlaySEClip(AudioClip in_clip, bool in_loop)
	{
		SetupSources();
		AudioSource source = se_sources_.Find(s => !IsSounding(s));
		if (source == null)
		{
			source = se_sources_[0];
		}
		// The used channel goes to the back, so the front holds the longest-playing one.
		se_sources_.Remove(source);
		se_sources_.Add(source);
		source.Stop();
		source.clip = in_clip;
		source.loop = in_loop;
		source.volume = SeVolume();
		source.Play();
	}

	/// <summary>True while the sound effect of that name sounds.</summary>
	public bool IsPlaySE(string in_name)
	{
		SetupSources();
		return se_sources_.Exists(s => IsSounding(s) && s.clip.name == in_name);
	}

	/// <summary>Stops every sound effect.</summary>
	public void StopSE()
	{
		SetupSources();
		foreach (AudioSource source in se_sources_)
		{
			source.Stop();
			source.clip = null;
		}
	}

	/// <summary>Stops the sound effect of that name wherever it sounds.</summary>
	public void StopSE(string in_name)
	{
		SetupSources();
		foreach (AudioSource source in se_sources_)
		{
			if (source.clip != null && source.clip.name == in_name)
			{
				source.Stop();
				source.clip = null;
			}
		}
	}

	//--------------------------------------------------------------------------
	// Voice
	//--------------------------------------------------------------------------

	/// <summary>Plays the voice of that name, cutting off the one speaking. False when it is not loaded.</summary>
	public bool PlayVoice(string in_name, bool in_loop = false)
	{
		SetupSources();
		AudioClip clip = FindClip(in_name);
		if (clip == null)
		{
			Debug.LogWarning("SoundCtrl: no voice " + in_name);
			return false;
		}
		voice_source_.Stop();
		voice_source_.clip = clip;
		voice_source_.loop = in_loop;
		voice_source_.volume = VoiceVolume();
		voice_source_.Play();
		return true;
	}

	/// <summary>True while a voice speaks.</summary>
	public bool PlayVoiceNow()
	{
		SetupSources();
		return IsSounding(voice_source_);
	}

	/// <summary>Stops the voice.</summary>
	public void StopVoice()
	{
		SetupSources();
		voice_source_.Stop();
		voice_source_.clip = null;
	}

	/// <summary>
	/// Reads the voice parameters (text in_name.txt under data/sound/: one "character id,limit" a
	/// line) and calls in_callback when done.
	/// </summary>
	public void SoundVoiceParamLoad(string in_name, Action in_callback)
	{
		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData {
			path = VOICE_PARAM_PATH,
			name = in_name + ".txt",
			is_platform = false,
			callback = d => SetVoiceParam(d.text),
		};
		StartCoroutine(VoiceParamCoroutine(data, in_callback));
	}

	IEnumerator VoiceParamCoroutine(AssetsDataLoad.AssetsData in_data, Action in_callback)
	{
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadText(in_data));
		is_voice_param_load_ = true;
		if (in_callback != null)
		{
			in_callback();
		}
	}

	void SetVoiceParam(string in_text)
	{
		voice_limit_dic_.Clear();
		if (string.IsNullOrEmpty(in_text))
		{
			return;
		}
		foreach (string raw in in_text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			string[] fields = line.Split(',');
			float limit;
			if (fields.Length >= 2 && float.TryParse(fields[1].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out limit))
			{
				voice_limit_dic_[fields[0].Trim()] = limit;
			}
		}
	}

	/// <summary>
	/// Takes the mouth-movement limit of the character for isVoiceVolume; false (and the default
	/// limit) when the parameters have none for it.
	/// </summary>
	public bool setVoiceLimit(string in_character_id)
	{
		float limit;
		if (voice_limit_dic_.TryGetValue(in_character_id, out limit))
		{
			voice_limit_ = limit;
			return true;
		}
		voice_limit_ = DEFAULT_VOICE_LIMIT;
		return false;
	}

	/// <summary>True while a voice speaks above the limit: the speaking character moves its mouth.</summary>
	public bool isVoiceVolume()
	{
		SetupSources();
		return IsSounding(voice_source_) && voice_source_.volume > voice_limit_;
	}

	//--------------------------------------------------------------------------
	// Channels and volumes
	//--------------------------------------------------------------------------

	void SetupSources()
	{
		if (bgm_source_ != null)
		{
			return;
		}
		bgm_source_ = CreateSource("BGM");
		bgm_fade_source_ = CreateSource("BGMFade");
		voice_source_ = CreateSource("Voice");
		for (int i = 0; i < SE_CHANNEL_MAX; i++)
		{
			se_sources_.Add(CreateSource("SE" + i));
		}
	}

	AudioSource CreateSource(string in_name)
	{
		GameObject obj = new GameObject(in_name);
		obj.transform.parent = transform;
		return obj.AddComponent<AudioSource>();
	}

	/// <summary>True while the channel sounds: playing a clip that has a length (or loops).</summary>
	static bool IsSounding(AudioSource in_source)
	{
		return in_source.isPlaying && in_source.clip != null && (in_source.loop || in_source.clip.length > 0.0f);
	}

	static void StopSource(AudioSource in_source, AudioClip in_clip)
	{
		if (in_source != null && in_source.clip == in_clip)
		{
			in_source.Stop();
			in_source.clip = null;
		}
	}

	void ApplyVolume()
	{
		if (bgm_source_ == null)
		{
			return;
		}
		bgm_source_.volume = BgmVolume() * bgm_fade_rate_;
		voice_source_.volume = VoiceVolume();
		float se_volume = SeVolume();
		foreach (AudioSource source in se_sources_)
		{
			source.volume = se_volume;
		}
	}

	static UserParam user_param
	{
		get
		{
			GameSystem game_system = GameSystem.instance;
			if (game_system == null || game_system.data_system == null)
			{
				return null;
			}
			return game_system.data_system.user_param;
		}
	}

	static float BgmVolume()
	{
		UserParam param = user_param;
		return param == null ? 0.5f : Mathf.Clamp01(param.bgm_volume / 100.0f);
	}

	static float SeVolume()
	{
		UserParam param = user_param;
		return param == null ? 0.5f : Mathf.Clamp01(param.se_volume / 100.0f);
	}

	static float VoiceVolume()
	{
		UserParam param = user_param;
		return param == null ? 0.5f : Mathf.Clamp01(param.voice_volume / 100.0f);
	}
}
