/*
 * Drives the character profile scene. Initialize locks input, requests the selected member's
 * character data from the server, starts loading the 3D model and fades in; only then does it
 * enable input and push the back key handler. Both the name-routed buttons and the back key
 * despawn pooled "Menu" objects and the model, pop that handler and switch scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient.API.character;

public class ProfileMain : MemberBase<ProfileMain>
{
    [Space(10)]public ProfileViewManager ProfileManager;
    [SerializeField]ProfileModelManager ModelManager;
    [SerializeField]Transform ModelParent;
    static string PROFILE_ASSET_DATA_PATH = "AssetBundle/Profile/";
    static string PROFILE_ASSET_DATA_NAME = "profileui";
    static string PROFILE_ATLAS_NAME = "ProfileUI";
    public UIAtlas ProfileAtlas
    {
        get;
        private set;
    }
    public WebClient.Struct.CharacterData CharaData
    {
        get;
        private set;
    }
    /// <summary>
    /// Input stays off until both the data request and the fade-in have finished.
    /// </summary>
    protected override IEnumerator Initialize()
    {
        GameSystem.instance.button_system.state = ButtonState.Off;
        yield return StartCoroutine(RequestProfileData());
        yield return StartCoroutine(FadeIn());
        var button_system = GameSystem.instance.button_system;
        button_system.back_key.enabled = true;
        button_system.back_key.Push(OnBackKey);
        button_system.state = ButtonState.Normal;
    }

    /// <summary>
    /// Sets isProfileBack and requests the member scene. The handler pushed in Initialize is popped
    /// and the key disabled afterwards.
    /// </summary>
    private void OnBackKey()
    {
        GameSystem.instance.data_system.menu_system.isProfileBack = true;
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
        var button_system = GameSystem.instance.button_system;
        GameSystem.instance.pool_system.DespawnAll("Menu");
        ModelManager.DespawnModel();
        NextScene("Menu_Member");
        button_system.back_key.Pop();
        button_system.back_key.enabled = false;
        GameSystem.instance.button_system.state = ButtonState.Off;
    }

    IEnumerator RequestProfileData()
    {
        getCharacterDataResponse success_ = null;
        WebClient.API.ErrorClass failure_ = null;

        var api = new getCharacterDataAPI();
        api.on_succeeded += delegate(getCharacterDataResponse res_success)
        {
            success_ = res_success;
        };
        api.on_failed += delegate(WebClient.API.ErrorClass res_failure)
        {
            failure_ = res_failure;
        };

        api.Request(GameSystem.instance.data_system.user_param.session_id, GameSystem.instance.data_system.menu_system.SelectedMemberData.master_id.ToString());

        // Polls once per frame and keeps waiting for as long as neither callback has fired.
        while (success_ == null && failure_ == null)
        {
            yield return new WaitForEndOfFrame();
        }

        if (success_ != null)
        {
            CharaData = success_.character_data[0];
            // If ModelParent still has no children when the load reports back, CheckLoadModel
            // starts another load.
            ModelManager.LoadCostume(success_.character_data[0].master_id, delegate(bool success)
            {
                if(ModelParent.childCount <= 0)
                {
                    StartCoroutine(CheckLoadModel(success_.character_data[0].master_id));
                }
            });
        }
        else if (failure_ != null)
        {
            Debug.Log("RequestProfileData Error : " + ((failure_ == null) ? "null" : failure_.message));
        }
        else
        {
            Debug.Log("RequestProfileData Error : Unknown");
        }
    }
    /// <summary>
    /// Waits one frame, then calls LoadCostume again. Its own callback repeats this until
    /// ModelParent has a child.
    /// </summary>
    IEnumerator CheckLoadModel(int id)
    {
        yield return null;
        ModelManager.LoadCostume(id, delegate(bool success)
        {
            if (ModelParent.childCount <= 0)
            {
                StartCoroutine(CheckLoadModel(id));
            }
        });
    }
    /// <summary>
    /// Loads the profile asset bundle and keeps the UIAtlas from the GameObject named
    /// PROFILE_ATLAS_NAME, or null when no such object is in the bundle.
    /// </summary>
    IEnumerator LoadAssetBundle()
    {
        AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData()
        {
            path = PROFILE_ASSET_DATA_PATH,
            name = PROFILE_ASSET_DATA_NAME,
            is_platform = true,
            is_end = false,
        };
        data.callback = delegate(AssetsDataLoad.AssetsData in_data)
            {
                GameObject atlas_object = in_data.assets_list.Find(_s => _s.name == PROFILE_ATLAS_NAME && _s is GameObject) as GameObject;
                ProfileAtlas = (atlas_object != null) ? atlas_object.GetComponent<UIAtlas>() : null;
            };
        yield return StartCoroutine(GameSystem.instance.assets_data_load.loadAsset(data));
    }
    /// <summary>
    /// sender is the button's GameObject name. An unrecognised name switches no scene but still
    /// reaches the despawn calls below.
    /// </summary>
    public void OnPushButton(string sender)
    {
        switch (sender)
        {
            case "AvaterButton":
                GameSystem.instance.data_system.menu_system.is_edit_avatar = true;
                GameSystem.instance.data_system.menu_system.edit_chara = CharaData.master_id;
                GameSystem.instance.button_system.back_key.Pop();
                NextScene("Menu_ViewCharacter");
                break;
            case "EpisodeButton":
                GameSystem.instance.data_system.menu_system.EpisodeBackSceneName = "Menu_Profile";
                GameSystem.instance.button_system.back_key.Pop();
                NextScene("Menu_Episode");
                break;
            case "PresentButton":
                GameSystem.instance.data_system.menu_system.SelectedProfileData = CharaData;
                GameSystem.instance.button_system.back_key.Pop();
                NextScene("Menu_Present");
                break;
            default:
                break;
        }
        // Runs for every sender, including unmatched ones.
        GameSystem.instance.pool_system.DespawnAll("Menu");
        ModelManager.DespawnModel();
    }
}
