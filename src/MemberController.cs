/*
 * Fills one member card from a character record and opens that member's profile when the card is
 * tapped. SetCharacterData derives bundle and localisation keys from master_id, loads the portrait
 * and the silhouette, and sets the new and episode badges. It also darkens locked members and
 * disables their collider. OnPush locks the buttons and runs a coroutine that calls
 * resetNewCharacterAPI. That coroutine then either records the selection and changes scene, or
 * unlocks the buttons again.
 */
using UnityEngine;
using System.Collections;

public class MemberController : MonoBehaviour {
    
    public AssetBundleSprite memberSprite;
    public AssetBundleSprite silhouetteSprite;
    public UILabel memberNameLabel;
    public LocalizeUILabel memberNameLabelLocalize;
    public UILabel EnglishNameLabel;
    public LocalizeUILabel EnglishNameLabelLocalize;
    public UISprite NewSprite;
    public UISprite EpisodeSprite;
    public BoxCollider memberCollider;
    public Transform Info;
    private WebClient.Struct.CharacterListData CharaData;

    public void SetCharacterData(WebClient.Struct.CharacterListData value, bool isNotOpen)
    {
        this.CharaData = value;
        string bundlename = "chara_notavailable";
        string key = string.Empty;
        string EngKey = string.Empty;
        string silhouetteBundleName = string.Empty;

        // For master_id 10000003 the bundle is memberview_chara_010000003, zero padded to nine
        // digits. The name key is character_name_03, because 10000000 is subtracted before the
        // two-digit format.
        bundlename = "memberview_chara_" + value.master_id.ToString("000000000");
        key = "character_name_" + (value.master_id - 10000000).ToString("00");
        EngKey = "character_english_name_" + (value.master_id - 10000000).ToString("00");
        silhouetteBundleName = "memberview_silhouette_" + value.master_id.ToString("000000000");

        memberSprite.is_save_data_ = true;
        memberSprite.LoadTexture("AssetBundle/Member/","member",bundlename,true,() => 
            {
                EpisodeSprite.transform.parent = this.transform;
                // This runs after the portrait loads, so the texture height is known. The badge
                // goes to half that height minus 20; a 400-high texture gives y = 180, using
                // integer halving.
                EpisodeSprite.transform.localPosition = new Vector3(0.0f,memberSprite.GetTexture().height / 2 - 20);
            });

        silhouetteSprite.is_save_data_ = true;
        silhouetteSprite.LoadTexture("AssetBundle/Member/","member",silhouetteBundleName,true,null);

        memberNameLabelLocalize.Key = key;
        memberNameLabel.MakePixelPerfect();

        EnglishNameLabelLocalize.Key = EngKey;
        EnglishNameLabel.MakePixelPerfect();

        // new表示
        NewSprite.atlas = MemberMain.Instance.MemberAtlas;
        NewSprite.spriteName = "common_icon_new";
        // Only status 3 shows the new badge, and when it is shown the episode badge is hidden.
        NewSprite.enabled = (value.status == 3);
        NewSprite.MakePixelPerfect();

        // 媒体Episode解放申請可能かどうか
        if (!NewSprite.enabled)
        {
            EpisodeSprite.atlas = MemberMain.Instance.MemberAtlas;
            EpisodeSprite.spriteName = "common_icon_exclamationpoint";
            EpisodeSprite.enabled = (value.new_episode_num > 0);

            EpisodeSprite.MakePixelPerfect();
        }
        else
        {
            // new表示中は消す
            EpisodeSprite.enabled = false;
        }

        // 解放されていないキャラは黒く表示する
        if (isNotOpen)
        {
            // Locked cards lose their collider here; the list manager's
            // SetMemberColliderActive(true) later re-enables colliders only for unlocked entries.
            memberSprite.GetTexture().color = Color.black;
            memberCollider.enabled = false;
            memberNameLabel.text = "???";
            EnglishNameLabel.text = "???";
            this.silhouetteSprite.enabled = false;
        }
    }

    public void OnPush()
    {
        // Acts only in the Normal state and switches to Off at once, so repeated taps cannot start
        // a second request.
        if(GameSystem.instance.button_system.isButtonState(ButtonState.Normal))
        {
            GameSystem.instance.button_system.state = ButtonState.Off;
            GameSystem.instance.sound_ctrl.PlaySE("se_mm_0026");
            this.StartCoroutine(this.OnPushCoroutine());
        }
    }

    public void SetInfoPosUnder()
    {
        Info.localPosition += new Vector3(0,-30,0);
    }
    IEnumerator OnPushCoroutine()
    {
        WebClient.API.character.resetNewCharacterResponse success_ = null;
        WebClient.API.ErrorClass failure_ = null;

        var api = new resetNewCharacterAPI();
        api.on_succeeded += (WebClient.API.character.resetNewCharacterResponse res_success) =>
        {
            success_ = res_success;
            return;
        };
        api.on_failed += (WebClient.API.ErrorClass res_failure) =>
        {
            failure_ = res_failure;
            return;
        };
        // After the request, the loop below checks at each end of frame until one of the two
        // callbacks has fired.
        api.Request(GameSystem.instance.data_system.user_param.session_id,CharaData.master_id.ToString());
        {while (!(success_ != null || failure_ != null)) { yield return new WaitForEndOfFrame(); }};

        if(success_ != null)
        {
            Debug.Log("master id = " + CharaData.master_id);
            // Stores the chosen member and the centred page. MemberMain reads MemberGroupIndex
            // when returning from the profile and jumps back to that page.
            GameSystem.instance.data_system.menu_system.SelectedMemberData = CharaData;
            GameSystem.instance.data_system.menu_system.MemberGroupIndex = MemberMain.Instance.memberListManager.GetCenterGroupIndex();
            MemberMain.Instance.NextScene("Menu_Profile");

        }
        else if(failure_ != null)
        {
            Debug.Log("resetNewCharacterAPI Error : " + (failure_ == null ? "null" : failure_.message));

            // On failure the buttons return to Normal so the list can be used again; on success
            // NextScene keeps them off.
            GameSystem.instance.button_system.state = ButtonState.Normal;
        }
        else
        {
            Debug.Log("resetNewCharacterAPI Error : Unknown");

            GameSystem.instance.button_system.state = ButtonState.Normal;
        }
    }

}
