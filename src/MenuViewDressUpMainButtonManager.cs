/*
 * Runs the main button bar of the character view. Each Push handler plays a sound effect and
 * passes a state name to NextState. Most handlers act only while
 * main_.change_character_.total_count_ is nonzero; otherwise they just play the rejection sound
 * se_co_0005. Update greys out every sprite in sprite_ while that count is zero. PushTabCallBack
 * moves the pushed-tab look from the last tab to the new one. The bar hides itself in avatar-edit
 * mode and registers itself as button_manager_ on CharacterViewMain.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuViewDressUpMainButtonManager : MenuPrefabBase
{
    [SerializeField] List<UISprite> sprite_;
    [SerializeField] UILabel eye_button_text_ = null;

    [SerializeField] List<ExternalizedUILabel> tab_button_list_;

    [SerializeField]protected List<UIParameter.LabelParamObjectType> effect_param_list_;
    /// <summary>
    /// Index of the tab that currently has the pushed look. It starts at 0, so PushTabCallBack
    /// treats tab 0 as highlighted until another tab is pushed.
    /// </summary>
    private int push_tab_button_id_ = 0;


    [SerializeField] protected List<UISprite> tab_sprite_list_;

    [SerializeField] protected List<string> tab_sprite_name_;

    CharacterViewMain main_ = null;
    public void Start()
    {
        // The view is found by GameObject name, so an object named CharacterViewMain carrying that
        // component must exist when Start runs.
        main_ = GameObject.Find("CharacterViewMain").GetComponent<CharacterViewMain>();


        // In avatar-edit mode the name board gets a fixed title and this bar is deactivated. The
        // button_manager_ registration below still runs in both cases.
        if (GameSystem.instance.data_system.menu_system.is_edit_avatar)
        {
            main_.prefab_manager_.GetPrefab("NameBoard").GetComponent<MenuNameBoard>().SetName("アバター編集");
            gameObject.SetActive(false);
        }
        main_.button_manager_ = this;
    }

    public void PushSelect()
    {
        // There is no character-count check here, so Select stays reachable with nobody placed. It
        // also puts the tab highlight back on tab 0.
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
        PushTabCallBack(0);
        NextState("Select");
    }

    public void PushClear()
    {

        // A zero count means no character is placed. In that case the state is not changed and
        // only se_co_0005 plays.
        if (main_.change_character_.total_count_ != 0)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
            NextState("Clear");
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }

    public void PushPicture()
    {
        if (main_.change_character_.total_count_ != 0)
        {

            // Picture mode is switched on in the mode manager before the state changes to Picture.
            main_.mode_character_manager.SetPicture();
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
            NextState("Picture");
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }

    public void PushDressUp()
    {
        if (main_.change_character_.total_count_ != 0)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");

            // DressUp is tab 1, Select is tab 0 and Arrange is tab 2 in the tab lists.
            PushTabCallBack(1);
            NextState("DressUp");
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }

    public void PushHelp()
    {
        // With no characters this handler does nothing, not even the rejection sound. Otherwise it
        // opens a one-button popup built from the camera_message text keys.
        if (main_.change_character_.total_count_ != 0)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");

            PopupSystem popup = GameSystem.instance.popup_system;
            PopupParam param = new PopupParam();
            param.header_text_key_ = "camera_message_header";
            param.popup_text_key_ = "camera_message";
            param.popup_mode_ = PopupMode.Normal;
            // OK only closes the popup; no state change follows.
            param.ok_call_back_ = () =>
            {
                popup.Close();
            };
            popup.param_ = param;
            popup.OpenWindow();
        }
    }


    public void PushEye()
    {
        if (main_.change_character_.total_count_ != 0)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");

            // Toggles the fixed-eyes flag and loads the text entry for the new state. The label's
            // text and bitmap font are both replaced, so the button always shows the state just
            // set.
            if (main_.change_character_.is_fixed_eyes)
            {
                main_.change_character_.is_fixed_eyes = false;
                TextManager.TextData text = GameSystem.instance.text_manager.GetTextData("eyelline_off"); //視線固定(オフ)
                eye_button_text_.text = text.text;
                eye_button_text_.bitmapFont = text.font_;
            }
            else
            {
                main_.change_character_.is_fixed_eyes = true;
                TextManager.TextData text = GameSystem.instance.text_manager.GetTextData("eyeline_on"); //視線固定(オン)
                eye_button_text_.text = text.text;
                eye_button_text_.bitmapFont = text.font_;
            }
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }

    public void PushArrange()
    {
        if (main_.change_character_.total_count_ != 0)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");

            PushTabCallBack(2);
            NextState("Arrange");
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }


    public void PushSave()
    {

        if (main_.change_character_.total_count_ != 0)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
            NextState("Save");
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }

    public void PushLoad()
    {
        if (main_.change_character_.total_count_ != 0)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
            NextState("Load");
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }

    public void Update()
    {
        // Runs every frame. The buttons are tinted full white while at least one character exists
        // and half grey (0.5) when none does, matching which handlers will respond.
        if (main_.change_character_.total_count_ != 0)
        {
            foreach (var sp in sprite_)
            {
                sp.color = new Color(1.0f, 1.0f, 1.0f);
            }
        }
        else
        {
            foreach (var sp in sprite_)
            {
                sp.color = new Color(0.5f, 0.5f, 0.5f);
            }
        }
    }

    public void Awake()
    {
        // Hides the bar before the first frame when avatar editing is active, and shows it
        // otherwise.
        gameObject.SetActive(!GameSystem.instance.data_system.menu_system.is_edit_avatar);
    }

    public void PushTabCallBack(int button_id)
    {
        // Pushing the current tab again changes nothing. Example: with tab 0 active,
        // PushTabCallBack(2) gives tab 0 sprite name [1] and effect param [1], gives tab 2 sprite
        // name [0] and param [0], and stores 2. Index 0 of both lists is the pushed look and index
        // 1 the released look.
        if (button_id != push_tab_button_id_)
        {
            tab_sprite_list_[push_tab_button_id_].spriteName = tab_sprite_name_[1];

            tab_button_list_[push_tab_button_id_].param_objects_[0] = effect_param_list_[1];
            tab_button_list_[push_tab_button_id_].ReflectParam();

            tab_sprite_list_[button_id].spriteName = tab_sprite_name_[0];

            tab_button_list_[button_id].param_objects_[0] = effect_param_list_[0];
            tab_button_list_[button_id].ReflectParam();

            push_tab_button_id_ = button_id;
        }
    }
}
