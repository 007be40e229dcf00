/*
 * Plays battle voice clips after a delay, building each clip name from a character id and an id
 * picked at random from per-type lists. VoiceListSet copies those lists from the resource data.
 * Both Play overloads hand the name to a coroutine that counts frame time down before passing it
 * to the sound controller. The per-type list is indexed by enum value minus one, so it must be
 * filled before Play is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleVoiceManager : MonoBehaviour
{
	public enum SOUNDTYPE
	{
		BATTLE_VOICE_NON,
		BATTLE_START,
		VICTORY,
		DAMAGE,
		PINCH,
		DEAD,
		RECOVERY,
		BUFF,
		DEBUFF,
		NORMAL_ATTACK,
		WEAPON_ATTACK,
		SUBSKILL_ATTACK,
		KIZUNA_DRIVE_START,
		KIZUNA_DRIVE_SINGLE_ATTACK,
		KIZUNA_DRIVE_ATTACK_WAIT,
		KIZUNA_DRIVE_ALL_ATTACK,
		GUARD,
		DIALOG_GOODJOB,
		PASSIVE_ACTION_A,
		PASSIVE_ACTION_B,
		SUBSKILL_BUFF,
		SUBSKILL_HEALING,
		ENEMY_CLASH,
		CAUTION,
		CHANCE,
		CHAIN_ROULETTE_START,
		CHAIN_ROULETTE_STOP,
		BATTLE_VOICE_NUM_MAX
	}

	[SerializeField]
	public List<SoundIdList> sound_type_list = new List<SoundIdList>();

	public void VoiceListSet()
	{
		List<SoundIdList> list = GameSystem.instance.data_system.resources_data_system.GerBattleVoiceParamList();
		sound_type_list.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			sound_type_list.Add(list[i]);
		}
	}

	public void Play(SOUNDTYPE sound_type, string talk_character_id, bool loop = false)
	{
		if (sound_type == SOUNDTYPE.BATTLE_VOICE_NON)
		{
			return;
		}
		string fileName = GetFileName(sound_type, talk_character_id);
		// BATTLE_VOICE_NON has no entry, so BATTLE_START (1) reads index 0 and VICTORY (2) reads
		// index 1.
		int num = (int)sound_type;
		num--;
		float delay_time = sound_type_list[num].delay_time;
		if (fileName != string.Empty)
		{
			StartCoroutine(DelayPlay(fileName, delay_time));
		}
	}

	public void Play(List<VoicesData> voice_data, List<string> talk_character_id)
	{
		for (int i = 0; i < voice_data.Count; i++)
		{
			string empty = string.Empty;
			int index = (int)voice_data[i].TalkCharacter;
			// TalkCharacter is an index into talk_character_id, and entries pointing past its end
			// are skipped without playing anything.
			if (talk_character_id.Count > index)
			{
				int count = voice_data[i].VoiceIdName.Count;
				int index2 = UnityEngine.Random.Range(0, count);
				empty = "vo_battle_" + talk_character_id[index] + "_" + voice_data[i].VoiceIdName[index2];
				StartCoroutine(DelayPlay(empty, voice_data[i].DelayTime));
			}
		}
	}

	private string GetFileName(SOUNDTYPE sound_type, string talk_character_id)
	{
		int num = (int)sound_type;
		num--;
		int count = sound_type_list[num].sound_id_list.Count;
		// A type with no ids yields an empty name, which Play treats as nothing to play.
		if (count <= 0)
		{
			return string.Empty;
		}
		int index = UnityEngine.Random.Range(0, count);
		string str = "vo_battle_" + talk_character_id + "_" + sound_type_list[num].sound_id_list[index];
		return str;
	}

	private IEnumerator DelayPlay(string voice_name, float delay)
	{
		float waitTime = delay;
		// Loops while the remainder is not negative, so even a zero delay waits one frame before
		// playing.
		while (waitTime >= 0f)
		{
			waitTime -= Time.deltaTime;
			yield return null;
		}
		PlayVoice(voice_name);
	}

	private void PlayVoice(string play_voice)
	{
		GameSystem.instance.sound_ctrl.PlayVoice(play_voice, false);
	}

	public bool PlayVoiceNow()
	{
		return GameSystem.instance.sound_ctrl.PlayVoiceNow();
	}
}
