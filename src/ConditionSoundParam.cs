using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SoundEffectData
{
    public int AtkSoundId = 0;//!< 攻撃サウンドID
    public int HitSoundId = 0;//!< 命中サウンドID
}

/// <summary>
/// Groups per-condition sound assets; has no asset menu entry here.
/// </summary>
public class ConditionSoundParam   : ScriptableObject
{
    public List<ConditionKindSoundParam> condition_kind_sound_param_list = new List<ConditionKindSoundParam>();

}
