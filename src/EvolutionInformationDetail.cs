/*
 * Fills one row of a skill list for a given rarity step: the skill name, the effect text, the
 * recast turns and whether the new arrow is shown.
 */
using UnityEngine;

public class EvolutionInformationDetail : MonoBehaviour
{
    [SerializeField] private UILabel rare_index_;
    [SerializeField] private UILabel skill_name_;
    [SerializeField] private UILabel recast_turn_;
    [SerializeField] private UILabel skill_effect_;
    [SerializeField] private GameObject new_arrow_;

    public void SetSkillData(int skill_id, int set_rare, int now_rare)
    {
        MotionAttackData motion_attack_data = null;

        int skill_kind = 0;          //---------ELE----------------
        skill_kind = Utility.GetDictionaryKind(skill_id);

        // Only kind 8 loads motion attack data, which later supplies the recast turns. Kinds 26
        // and 5 do nothing here. Other kinds get dash placeholders, which the block below
        // overwrites unless skill_id is 80000000.
        if (skill_kind == 8)
        {
            motion_attack_data = GameSystem.instance.data_system.dictionary_data_system.GetMotionAttackData(skill_id);
        }
        else if (skill_kind == 26)
        {
        }
        else if (skill_kind == 5)
        {
        }
        else
        {
            skill_name_.text = "----------";                    //名前
            recast_turn_.text = "--";                           //ターン数
            skill_effect_.text = "------------------------------------------\n------------------------------------------";                     //効果
        }

        //-----ELE----ここまで----

        if (set_rare == now_rare)              //新アイコン表示
        {
            new_arrow_.SetActive(true);         
        }
        else
        {
            new_arrow_.SetActive(false);         
        }

        rare_index_.text = set_rare.ToString();                             //レアリティ番号
        // Any id other than 80000000 gets its name, its flavor text and recast 0. Kind 8 skills
        // then take the motion data's wait time as their recast instead.
        if (skill_id != 80000000)
        {
            skill_name_.text = Utility.GetName(skill_id);
            skill_effect_.text = Utility.GetFlavor(skill_id);
            recast_turn_.text = "0";
            if (Utility.GetDictionaryKind(skill_id) == 8)
            {
                recast_turn_.text = motion_attack_data.skill_wait_time.ToString();
            }
        }
        else
        {
            skill_name_.text = "----------";                    //名前
            recast_turn_.text = "--";                           //ターン数
            skill_effect_.text = "------------------------------------------\n------------------------------------------";                     //効果
        }
    }
}
