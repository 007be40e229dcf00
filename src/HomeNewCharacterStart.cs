/*
 * Builds the list of characters to introduce and shows a notice before starting. The list is
 * rebuilt from the home resources manager with duplicates dropped. If it has entries, a popup
 * opens, and its OK button closes the popup and waits in a coroutine until it is gone. Both paths
 * end in the "NewCharacter" state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeNewCharacterStart : MenuPrefabBase {

    PopupSystem popup_system;

    //==========================================================================
    // 開始処理
    // param:なし
    //==========================================================================
    void Start()
    {
        DataSystem data_system = GameSystem.instance.data_system;

        popup_system = GameSystem.instance.popup_system;

        // Clearing first drops ids left from earlier runs.
        data_system.menu_system.introduce_character_id_list.Clear();

        List<int> character_list = GameSystem.instance.home_resources_manager.GetNewCharacterList();

       foreach (int id in character_list)
        {

            // Duplicate ids are skipped so that each character is introduced once; for example,
            // [3, 3, 7] becomes [3, 7].
            if (!data_system.menu_system.introduce_character_id_list.Contains(id))
            {
                data_system.menu_system.introduce_character_id_list.Add(id);
            }
        }

        if (data_system.menu_system.introduce_character_id_list.Count != 0)
        {
            PopupParam param = new PopupParam();

            param.popup_mode_ = PopupMode.Normal;
            param.header_text_key_ = "new_character";
            param.popup_text_key_ = "new_character_text";
            param.ok_call_back_ = () => { CloseWindow(); };

            popup_system.param_ = param;
            popup_system.OpenWindow();
        }
        else
        {
            NextState("NewCharacter");
        }
    }

    //ウィンドウを閉じる
    void CloseWindow()
    {
        popup_system.Close();
        StartCoroutine(EndCloseWindow());
    }

    IEnumerator EndCloseWindow()
    {
        // The state changes only after is_popup_open turns false, which is checked once per frame.
        while(true)
        {
            if(!popup_system.is_popup_open)
            {
                break;
            }
            yield return null;
        }

        NextState("NewCharacter");
            
    }


}
