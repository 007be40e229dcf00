/*
 * An asset that gathers several ConditionKindSoundParam assets into one list.
 */
using UnityEngine;
using System.Collections.Generic;


public class ConditionSoundParam   : ScriptableObject
{
    public List<ConditionKindSoundParam> condition_kind_sound_param_list = new List<ConditionKindSoundParam>();

}
