/*
 * An asset pairing sound effect settings with a list of condition kinds; the editor menu creates
 * it under the name SubSkillSoundParam.
 */
using System.Collections.Generic;

using UnityEngine;

[CreateAssetMenu(fileName ="SubSkillSoundParam",menuName = "ScriptableObject/SubSkillSoundParam")]
public class ConditionKindSoundParam :ScriptableObject
{
    [Header("[サウンドエフェクト設定]")]
    public List<SoundEffectData> SoundEffectDatas;

    public List<ConditionKind> condition_kind_list_ = new List<ConditionKind>();
}
