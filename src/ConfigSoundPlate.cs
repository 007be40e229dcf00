/*
 * On Awake, binds three volume bars to BGM, SE and voice; the default button resets every bar.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ConfigSoundPlate : MonoBehaviour
{
	public Action own_content_;
	bool plate_handle_config_;

	[SerializeField]
	List<OptionVolume>	volume_bar_list_;

	void Awake()
	{
		SetVolumeBarType();
	}

	public void PushDefaultButton()
	{
		// 全てのバーをデフォルトに
		foreach( OptionVolume v in volume_bar_list_ )
		{
			v.SetDefault();
		}
	}

	public void SetVolumeBarType()
	{
		// Bars are bound by position, so volume_bar_list_ needs at least three entries in this
		// order.
		volume_bar_list_[0].Initialize( OptionVolume.SoundType.BGM );
		volume_bar_list_[1].Initialize( OptionVolume.SoundType.SE );
		volume_bar_list_[2].Initialize( OptionVolume.SoundType.VOICE );
	}
}
