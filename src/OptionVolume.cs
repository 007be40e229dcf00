/*
 * Binds one volume slider to BGM, SE or voice. Initialize, called directly or from a Lua message
 * naming the type, reads the current volume and the default volume. It chooses the setter that
 * drag changes are sent to and sets the label key. For SE and voice, it plays a sample sound when
 * a drag ends. Volumes are stored as integers 0–100, and the slider uses 0–1.
 */
using System;
using Modules.LuaScript;
using UnityEngine;

public class OptionVolume : MonoBehaviour, ILuaMessageReciever
{
	public enum SoundType
	{
		BGM,
		SE,
		VOICE
	}

	private DataSystem data_system { get { return GameSystem.instance.data_system; } }
	private SoundCtrl sound_ctrl { get { return GameSystem.instance.sound_ctrl; } }

	[SerializeField]
	FixedUISlider slider_;
	[SerializeField]
	LocalizeUILabel volume_target_text_;

	[SerializeField]
	string bgm_localized_key_ = "bgm";
	[SerializeField]
	string se_localized_key_ = "se";
	[SerializeField]
	string voice_localized_key_ = "voice";

	[SerializeField]
	string se_sample_ = "se_co_0014";
	[SerializeField]
	string vo_sample_ = "vo_system_0005_00001";

	Action<int> on_volume_changed_;
	/// <summary>
	/// Overwritten in Initialize with the saved default for the chosen type; SetDefault moves the
	/// slider to it.
	/// </summary>
	int default_volume = 50;

	public void Initialize( SoundType next_type )
	{
		switch (next_type)
		{
			case SoundType.BGM:
				default_volume = data_system.save_data_obj.param.bgm_volume;
				on_volume_changed_ = data_system.VolumeBGM;
				slider_.value = VolumeIntToFloat(data_system.user_param.bgm_volume);
				volume_target_text_.Key = bgm_localized_key_;
				// BGM needs no sample because the music itself is already playing.
				slider_.onDragFinished = null;
				break;
			case SoundType.SE:
				default_volume = data_system.save_data_obj.param.se_volume;
				on_volume_changed_ = data_system.VolumeSE;
				slider_.value = VolumeIntToFloat(data_system.user_param.se_volume);
				volume_target_text_.Key = se_localized_key_;
				slider_.onDragFinished = () => sound_ctrl.PlaySE(se_sample_);
				break;
			case SoundType.VOICE:
				default_volume = data_system.save_data_obj.param.voice_volume;
				on_volume_changed_ = data_system.VolumeVoice;
				slider_.value = VolumeIntToFloat(data_system.user_param.voice_volume);
				volume_target_text_.Key = voice_localized_key_;
				slider_.onDragFinished = () => sound_ctrl.PlayVoice(vo_sample_);
				break;
			default:
				// An unknown type still leaves on_volume_changed_ assigned, so OnDragButton can be
				// called without a null delegate.
				LogInvalidValue();

				// Define safety stub method for no excpetion.
				on_volume_changed_ = DoNothing;
				slider_.onDragFinished = null;
				break;
		}
	}

	public void OnRecieveLuaMessage(string message)
	{
		SoundType next_type;
		if (Utility.EnumTryParse(message, out next_type) == false)
		{
			LogInvalidValue();
		}

		Initialize(next_type);
	}

	public void SetDefault()
	{
		slider_.value = VolumeIntToFloat( default_volume );
	}

	void DoNothing(int dummy)
	{
		string message = "DoNothing has been called. Did you Forget set SoundType?";
		Debug.LogWarning(message);
	}

	public void OnDragButton( float f ){
		// Each drag step passes the converted value to the setter chosen in Initialize.
		on_volume_changed_(VolumeFloatToInt(f));
	}

	int VolumeFloatToInt( float in_volume ){
		// Truncates rather than rounds: a slider value of 0.505 becomes 50.
		return (int)( in_volume * 100 );
	}

	float VolumeIntToFloat( int in_volume ){
		// Float division keeps fractions: 50 becomes 0.5.
		return ( (float)in_volume / 100 );
	}

	void LogInvalidValue()
	{
		string error = string.Format("Invalid message. It expects {0} or {1} or {2}.", SoundType.BGM, SoundType.SE, SoundType.VOICE);
		Debug.LogError(error, this);
	}
}
