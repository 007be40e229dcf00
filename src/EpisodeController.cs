/*
 * Fills one entry of an episode list from server data, either a regular episode or an event
 * episode, and either shows it as locked or wires its push callback so it can be opened. A push on
 * an open entry passes the Normal button state check and starts a coroutine. When the entry's new
 * flag is set, that coroutine sends a reset request and polls it. It then loads voice data and
 * finally, in CallBack, writes the adventure path, file and menu flags before moving to the Quest
 * scene. EpisodeMain.Instance.current_state is read again at several of these steps, so
 * Menu_Mission, Menu_Speedrun and any other state each take their own branch through labels,
 * coroutine, voice and story path.
 */
using UnityEngine;
using System.Collections;
using Common.UI;
using WebClient;
using System.Collections.Generic;
using UIParameter;

public class EpisodeController : MonoBehaviour {
	
    //UI表示
	public LocalizeUILabel EpNumLocalizedLabel;
	public UILabel EpNameLabel; 
	public LocalizeUILabel EplocalizeName;
	public LocalizeUILabel EpNextLabel;
	public UISprite EpBGSprite;
	public GameObject EpNewMark;
    public MenuScrollButtonMessage menuScrollbutton;
    public UISprite EpLockIcon;

	/// <summary>
	/// Copy of the entry's data taken by the Set methods and read later by the push coroutines,
	/// LoadVoice and CallBack after the entry has been tapped.
	/// </summary>
	struct EpisodeDataStruct
	{
		public string play_target;
		public int id;
		public string m_title;
		public int m_status;
        public string text;
        public int next_open;
        // 1は小隊、2はイベント特殊小隊の識別用
        public int type;
        // NEWマーク表示用
        public int is_new;
	}
	private EpisodeDataStruct EpisodeData;

	/// <summary>
	/// Any next_open above zero locks the entry: it is greyed out, the lock icon and unlock text
	/// are shown, and no push callback is added, so OnPush does nothing for it.
	/// </summary>
	public void SetEpisodeData(WebClient.Struct.EpisodeAndStillData ep, int epnum)
	{
		EpisodeData.is_new = ep.is_new;
		EpisodeData.id = ep.id;
		EpisodeData.m_status = ep.status;
        EpisodeData.next_open = ep.next_open;
        EpisodeData.play_target = ep.play_target;
        EpisodeData.text = ep.text;
        EpisodeData.type = ep.type;

        // NEWマーク表示
        EpNewMark.SetActive(EpisodeData.is_new == 1);
        //ep話数.
        EpNameLabel.text = ep.text;
		//ep名前.
		EpNumLocalizedLabel.Key = "mission_number_text";
		EpNumLocalizedLabel.InsertText = new string[] { epnum.ToString() };
        if (ep.next_open > 0)
        {
            EpBGSprite.color = new Color(0.5f, 0.5f, 0.5f);
            EpNextLabel.enabled = true;
            EpLockIcon.enabled = true;
            EpNameLabel.enabled = false;
            // The unlock text key follows the screen's current state. Mission and speedrun keys
            // get next_open inserted as their number.
            if (EpisodeMain.Instance.current_state == EpisodeMain.EpisodeState.Menu_Mission)
            {
                EpNextLabel.Key = "episode_open_profile";
                EpNextLabel.InsertText = new string[] { ep.next_open.ToString() };
            }
            else if (EpisodeMain.Instance.current_state == EpisodeMain.EpisodeState.Menu_Speedrun)
            {
                EpNextLabel.Key = "episode_open_speedrun";
                EpNextLabel.InsertText = new string[] { ep.next_open.ToString() };
            }
            else
            {
                // Any other state uses the event key with no inserted value.
                EpNextLabel.Key = "episode_open_event";
            }
        }
        else
        {
            // Open entry: the name label is shown, the unlock text is cleared and PushOpenEpisode
            // becomes the push action.
            EpBGSprite.depth = 0;
            EpNameLabel.enabled = true;
            EpNextLabel.SetText(string.Empty);
            push_call_back_ += PushOpenEpisode;
        }
	}

    // イベントのEPリスト用
    public void SetEventEpisodeData(WebClient.Struct.EventEpisodeData ep, int epnum)
    {
        // データモデルがないので処理を変更
        EpisodeData.id = ep.episode_id;
        // m_status drives both marks here. Status 1 shows NEW and is open, 0 or below is locked,
        // and 2 or more is open without NEW.
        EpisodeData.m_status = ep.status;
        EpisodeData.play_target = ep.adv_id;
        EpisodeData.text = ep.text;
        EpisodeData.m_title = ep.title;
        // NEWマーク表示
        EpNewMark.SetActive(EpisodeData.m_status == 1);

        //ep話数.
        EpNameLabel.text = ep.title;
        //ep名前.
        EpNumLocalizedLabel.Key = "mission_number_text";
        EpNumLocalizedLabel.InsertText = new string[] { epnum.ToString() };
        // イベントの場合はStatusとnext_openはシンクロしていたので、統合しました
        if (ep.status <= 0)
        {
            // Locked event entries show the server text itself as the unlock message instead of a
            // localized key.
            EpBGSprite.color = new Color(0.5f, 0.5f, 0.5f);
            EpNextLabel.enabled = true;
            EpLockIcon.enabled = true;
            EpNameLabel.enabled = false;
            EpNextLabel.SetText(ep.text);
        }
        else
        {
            EpBGSprite.depth = 0;
            EpNameLabel.enabled = true;
            EpNextLabel.SetText(string.Empty);
            push_call_back_ += PushOpenEpisode;
        }
    }

    [SerializeField]
    private LabelParamObjectType BlackColor;
    [SerializeField]
    private LabelParamObjectType WhiteColor;

    /// <summary>
    /// Stays null until an open entry is set, so pushes on locked entries are ignored.
    /// </summary>
    public System.Action push_call_back_ = null;

	public void OnPush(){
        if (push_call_back_ != null)
        {
            push_call_back_();
        }
    }
    
    /// <summary>
    /// エピソードを選択した時
    /// </summary>
    private void PushOpenEpisode() {
        // Only a push made while buttons are in Normal state is handled. Switching the state to
        // Off right away makes any further push fail this check while the transition runs.
        if (GameSystem.instance.button_system.isButtonState(ButtonState.Normal))
        {
            GameSystem.instance.button_system.state = ButtonState.Off;
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
            // Menu_Mission goes through the event reset path, and every other state goes through
            // the normal one.
            if (EpisodeMain.Instance.current_state == EpisodeMain.EpisodeState.Menu_Mission)
            {
                StartCoroutine(NextEventCoroutine());
            }
            else
            {
                StartCoroutine(NextEpisodeCoroutine());
            }
        }
    }

    /// <summary>
    /// イベントEpisode遷移
    /// </summary>
    private IEnumerator NextEventCoroutine()
    {
        // Here m_status 1 is the new flag. The reset request is sent only for new entries, with
        // the session id and episode id.
        if (EpisodeData.m_status == 1)
        {
            resetNewEventEpisodeAPI api = new resetNewEventEpisodeAPI();
            api.Request(GameSystem.instance.data_system.user_param.session_id, EpisodeData.id);

            // Waits one frame at a time until the request reports is_end, then continues whatever
            // the result.
            while (true)
            {
                if (api.is_end)
                {
                    break;
                }

                yield return null;
            }
        }


        // This path does not start the loading display. The normal path starts it at its top, and
        // CallBack ends it either way.
        StartCoroutine(LoadVoice());
    }

    /// <summary>
    /// ノーマルEpisode遷移
    /// </summary>
    private IEnumerator NextEpisodeCoroutine() {
        // Starts the loading display that CallBack later ends.
        GameSystem.instance.loading.play();

        if (EpisodeData.is_new == 1)
        {
            resetNewEpisodeAPI api = new resetNewEpisodeAPI();
            api.Request(GameSystem.instance.data_system.user_param.session_id, EpisodeData.id);

            while (true)
            {
                if (api.is_end)
                {
                    break;
                }

                yield return null;
            }
        }

        StartCoroutine(LoadVoice());
    }

    private IEnumerator LoadVoice()
    {
        // The voice file name is cut from the decimal id. Mission needs at least six digits and
        // speedrun at least seven, or Substring throws. For example, id 12345678 gives
        // "vo_sub_56_8" or "vo_speedrun_018".
        string id = EpisodeData.id.ToString();
        if (EpisodeMain.Instance.current_state == EpisodeMain.EpisodeState.Menu_Mission)
        {
            //文字列生成: 例)010010100
            string voice_name = "vo_sub_" + id.Substring(4, 2)+ "_" + id.Substring(7);
            // CallBack is passed to the sound loader, and the scene change happens from there once
            // loading is finished.
            GameSystem.instance.sound_ctrl.SoundDataLoadList("voice/sub/", voice_name, CallBack);
        }
        else if (EpisodeMain.Instance.current_state == EpisodeMain.EpisodeState.Menu_Speedrun)
        {
            //文字列生成: 例)010010100
            string voice_name = "vo_speedrun_01" + id.Substring(7);
            GameSystem.instance.sound_ctrl.SoundDataLoadList("voice/speedrun/", voice_name, CallBack);

        }
        else
        {
            // Any other state waits for the common voice coroutine to finish and then calls
            // CallBack directly.
            yield return StartCoroutine(EpisodeMain.Instance.LoadCommonVoice());
            CallBack();
        }
    }


	/// <summary>
	/// Last step of the open flow. It writes where the story file lives and which file to play,
	/// sets the menu flags and then asks EpisodeMain to load the Quest scene.
	/// </summary>
	private void CallBack()
	{
        Debug.Log("Episode ID = " + EpisodeData.id + " target = " + EpisodeData.play_target);

        if (EpisodeMain.Instance.current_state == EpisodeMain.EpisodeState.Menu_Mission)
        {
            GameSystem.instance.data_system.adventure_data_system.adventure_path = "data/story/sub/";
            // Mission and speedrun targets get ".event" appended, while event targets are used as
            // they are.
            GameSystem.instance.data_system.adventure_data_system.adventure_file = EpisodeData.play_target + ".event";
        }
        else if (EpisodeMain.Instance.current_state == EpisodeMain.EpisodeState.Menu_Speedrun)
        {
            GameSystem.instance.data_system.adventure_data_system.adventure_path = "data/story/speedrun/";
            GameSystem.instance.data_system.adventure_data_system.adventure_file = EpisodeData.play_target + ".event";
        }
        else
        {
            GameSystem.instance.data_system.adventure_data_system.adventure_path = "data/story/event/";
            GameSystem.instance.data_system.adventure_data_system.adventure_file = EpisodeData.play_target;
            GameSystem.instance.data_system.menu_system.is_event_episode_ = true;
        }
        // These fields are all written before NextScene, so they are in place when the scene
        // change starts.
        GameSystem.instance.data_system.adventure_data_system.voice_id = -1;
        GameSystem.instance.data_system.menu_system.is_menu_episode_ = true;
        GameSystem.instance.data_system.quest_data_system.quest_data.SetEpisode();

		GameSystem.instance.loading.end();

        EpisodeMain.Instance.NextScene("Quest");
    }
}
