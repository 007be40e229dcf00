using System.Collections.Generic;

/// <summary>
/// One row of the battle voice table (BattleVoiceManager): the delay before the voice starts and the
/// voice ids one of which is picked at random.
/// </summary>
[System.Serializable]
public class SoundIdList
{
	public float delay_time;
	public List<string> sound_id_list = new List<string>();
}
