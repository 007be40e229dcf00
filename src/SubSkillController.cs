/*
 * Unity component offering a condition-rank setter that receives the acting character.
 */
using UnityEngine;
using Tutorial;

public class SubSkillController : MonoBehaviour {

    /// <summary>
    /// 条件補正設定
    /// </summary>
    public void SetConditionRank(CharacterControl action_character)
    {
    }
}
