/*
 * Holds one battle effect's object, an optional looping object, a sound name and a base position;
 * the effect counts as looping whenever the loop object is set.
 */
using UnityEngine;

public class BattleEffectParam
{
    public GameObject effect_gameobject_;
    public GameObject effect_gameobject_loop;
    public string se_name_ = string.Empty;
    public effect_base_position effect_position = effect_base_position.foot;
    public bool effect_loop_
    {
        get
        {
            return effect_gameobject_loop != null;
        }
    }
}
