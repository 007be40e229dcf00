/*
 * Enemy variant of the character icon that shows a main attribute sprite, a second attribute
 * sprite and a level label. On Start it runs InitIcon, which sets a fire attribute, an empty icon
 * (id 0) and the level text 99. Its SetAttribute override takes both sprite names from the same
 * inherited name list.
 */
using UnityEngine;

public class MenuEnemyIcon : MenuCharacterIconBase
{
    [SerializeField]
    private UISprite sub_attribute_icon_;
    [SerializeField]
    private UILabel enemy_level_;

    void Start()
    {
        InitIcon(GameSystem.instance.data_system.user_param.character_param[1]);
    }

    public void InitIcon(UserCharacterParam data)
    {
        SetAttribute(Attribute.Fire);
        SetIcon(0);
        enemy_level_.text = "99";
    }

    /// <summary>
    /// Unlike the base, there is no null or range check, so both sprites must be wired and each
    /// attribute value minus one must index attribute_icon_name_.
    /// </summary>
    public override void SetAttribute(Attribute attribute, Attribute sub_attribute = Attribute.Non)
    {
        //属性なし＝透明
        if (attribute == Attribute.Non)
        {
            // Returning here leaves sub_attribute_icon_ as it was whenever the main attribute is
            // Non.
            attribute_icon_.enabled = false;
            return;
        }
        else
        {
            attribute_icon_.enabled = true;
            attribute_icon_.spriteName = attribute_icon_name_[(int)attribute - 1];
        }
        //運命属性
        if (sub_attribute == Attribute.Non)
        {
            sub_attribute_icon_.enabled = false;
        }
        else
        {
            sub_attribute_icon_.enabled = true;
            sub_attribute_icon_.spriteName = attribute_icon_name_[(int)sub_attribute - 1];
        }
    }
}
