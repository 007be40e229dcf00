/*
 * Fills the dress-up selection window with item ids for the current mode and for the character
 * being dressed. The character is the edited one in avatar-edit mode, or the selected character
 * otherwise. The controller subscribes to CharacterViewMain's selection-change event, so picking
 * another character rebuilds the list for the same mode. Each mode reads its own source list and
 * uses its own entry in icon_prefab_list_, indices 0 to 7.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuViewDressUpWindowSelectController : MenuSelectWindowController
{


    /// <summary>
    /// Indexed by mode in SetWindowItem: Costume 0, Back 1, Effect 2, Emotion 3, Pose 4, HeadParts
    /// 5, CostumeSet 6, Accessorie 7.
    /// </summary>
    [SerializeField] List<UnityEngine.Transform> icon_prefab_list_ = new List<UnityEngine.Transform>();



    int chara_id_;
    CharacterViewMain main_ = null;
    public void OnSpawned()
    {

        main_ = GameObject.Find("CharacterViewMain").GetComponent<CharacterViewMain>();
        // Removing the handler before adding it keeps only one subscription when the object is
        // spawned more than once.
        main_.change_character_.OnChangeSelectCharacterCallback -= CallSelectCharacterBack;
        main_.change_character_.OnChangeSelectCharacterCallback += CallSelectCharacterBack;

        SetWindowItem(window_mode_);
    }

    void CallSelectCharacterBack()
    {
        // The list is rebuilt for the newly selected character while keeping the current mode.
        chara_id_ = main_.change_character_.select_character_id;
        SetWindowItem(window_mode_);
    }

    public override void SetWindowItem(SelectWindowMode mode)
    {
        if (window_ != null)
        {
            // The window base is hidden before rebuilding; Init below receives the new list.
            window_.menu_window_base.SetActive(false);
        }
        List<int> item = new List<int>();

        DictionaryDataSystem dictionary_data = GameSystem.instance.data_system.dictionary_data_system;
        window_mode_ = mode;

        // The character id is set, and passed to the window, before any list is built, because the
        // Costume, CostumeSet and accessory cases filter by chara_id_.
        if (GameSystem.instance.data_system.menu_system.is_edit_avatar)
        {
            chara_id_ = GameSystem.instance.data_system.menu_system.edit_chara;

            SetCharaID(chara_id_);
        }
        else { SetCharaID(main_.change_character_.select_character_id); }

        switch (window_mode_)
        {
            case SelectWindowMode.Costume:

                // Only costumes recorded for this character are listed. Costume and CostumeSet
                // read the same view_costume_list and differ only in the icon prefab.
                foreach (var costume in data_system_.user_param.view_costume_list)
                {
                    if (costume.character_id == chara_id_)
                    {
                        foreach (var character in costume.costume_id)
                        {
                            item.Add(character);
                        }
                    }
                }
                window_.Init(icon_prefab_list_[0], item);
                break;

            case SelectWindowMode.Back:
                for (int i = 0; i < dictionary_data.GetBackDataNum(); i++)
                {
                    // Back and Effect list every dictionary entry by its weapon_id, with no
                    // ownership filter.
                    item.Add(dictionary_data.GetBackData(i).weapon_id);
                }
                window_.Init(icon_prefab_list_[1], item);
                break;
            case SelectWindowMode.Effect:
                for (int i = 0; i < dictionary_data.GetEffectDataNum(); i++)
                {
                    item.Add(dictionary_data.GetEffectData(i).weapon_id);
                }
                window_.Init(icon_prefab_list_[2], item);
                break;
            case SelectWindowMode.Emotion:
                // Emotion and Pose lists are not filtered by character.
                foreach (var body_id in GameSystem.instance.data_system.user_param.emotion_list)
                {
                    item.Add(body_id);
                }
                window_.Init(icon_prefab_list_[3], item);
                break;
            case SelectWindowMode.Pose:
                foreach (var body_id in GameSystem.instance.data_system.user_param.pose_list)
                {
                    item.Add(body_id);
                }
                window_.Init(icon_prefab_list_[4], item);
                break;
            case SelectWindowMode.HeadParts:
                // -1 comes first as the remove-all entry; SetAccessorie clears the accessories for
                // any id of 0 or less. Entries whose character_id is 0 are listed for every
                // character.
                item.Add(-1);
                foreach (var costume in GameSystem.instance.data_system.user_param.view_accessorie_list)
                {
                    if (costume.character_id == chara_id_ || costume.character_id == 0)
                    {
                        foreach (var accessorie in costume.costume_id)
                        {
                            item.Add(accessorie);
                        }
                    }

                }
                window_.Init(icon_prefab_list_[5], item);
                break;
            case SelectWindowMode.CostumeSet:
                foreach (var costu in data_system_.user_param.view_costume_list)
                {
                    if (costu.character_id == chara_id_)
                    {
                        foreach (var set in costu.costume_id)
                        {
                            item.Add(set);
                        }
                    }
                }
                window_.Init(icon_prefab_list_[6], item);

                break;

            case SelectWindowMode.Accessorie:
                item.Add(-1);
                foreach (var costume in GameSystem.instance.data_system.user_param.view_accessorie_list)
                {
                    if (costume.character_id == chara_id_ || costume.character_id == 0)
                    {
                        foreach (var accessorie in costume.costume_id)
                        {
                            item.Add(accessorie);
                        }
                    }

                }
                window_.Init(icon_prefab_list_[7], item);
                break;
        }
    }

    public void SetCharaID(int id)
    {
        chara_id_ = id;

        if (window_ != null)
        {
            // The window must be a MenuViewSelectWindow, whose icons read chara_id_ when they are
            // initialised.
            MenuViewSelectWindow w = window_ as MenuViewSelectWindow;
            w.chara_id_ = id;
        }
    }
}
