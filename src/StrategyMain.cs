/*
 * Holds the strategy scene's shared state: party, shop and selection data filled by
 * StrategyDataController and read by MenuStrategy and the shop states, plus access to the
 * game-wide speedrun system. Awake copies the selected party id into the speedrun system and turns
 * the buttons off. Start fades in the BGM and the screen and loads the quest sounds; input returns
 * only when that sound load finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One shop entry: its dictionary record plus description text.
/// </summary>
public class StrategyShopData
{
    public int buy_num = 0;
    public DictionaryStrategyShop shop_data;
    public string flavor_text_ = string.Empty;
}

public class StrategyPartyData
{
    public int id = 0;
    public int number = 0;  // パーティ番号.
    public List<StrategyCharacterData> character_data_ = new List<StrategyCharacterData>();    // キャラクター情報.
}

/// <summary>
/// A per-character snapshot. id_ is the slot within its party, and leader_ is set only for slot 0.
/// </summary>
public class StrategyCharacterData
{
    public int id_ = 0;   // チームの何番目のキャラか.
    public UserEquipParam costume_;
    public UserEquipParam weapon_;
    public int max_hp_ = 0;   
    public int now_hp_ = 0;   
    public bool leader_ = false;  // リーダーフラグ.
    public int power_up_ = 0;   // パーティ全体強化状態.
}

public class StrategyMain : MenuMainBase {

    public List<StrategyPartyData> party_data_ = new List<StrategyPartyData>();
    public List<StrategyShopData> shop_data_ = new List<StrategyShopData>();

    public List<UnityEngine.Transform> party_window_trans_ = new List<UnityEngine.Transform>();
    public List<MenuStrategyShopPlate> shop_plate_list = new List<MenuStrategyShopPlate>();

    public MenuStrategy menu_strategy_;
    public MenuStrategyShopSelectWindow shop_select_window_;
    public StrategyPartyData select_party_;
    public StrategyShopData select_item_;

    public int item_Target_party_ = 0;

    public bool retire_ = false;
    public int floor_;

    private SpeedrunSystem system_;
    public SpeedrunSystem system
    {
        get { return system_; }
    }

    protected override void Awake()
    {
        GameSystem game_system = GameSystem.instance;
        system_ = game_system.data_system.speedrun_system;

        game_system.data_system.speedrun_system.party_number = game_system.data_system.user_param.select_party_id;
        // Buttons stay off from here until EndLoadSoundData re-enables them once the quest sounds
        // have loaded.
        game_system.button_system.state = ButtonState.Off;

        base.Awake();
    }

    protected override void Start ()
    {
        GameSystem.instance.sound_ctrl.FadeBGMIn(
            "bgm",
            "bgm/",
            "bgm_speedrun_0001", true, 15.0f);

		base.Start();
        // 音データロード開始
        GameSystem.instance.sound_ctrl.SoundDataLoadList(
            "se/",
            "sound_quest",
            EndLoadSoundData);

        StartCoroutine(FadeIn());
	}

    /// <summary> 
    /// 音データロード完了コールバック
    /// </summary>
    private void EndLoadSoundData()
    {
        // 画面操作を有効にする.
        GameSystem.instance.button_system.state = ButtonState.All;
    }

    protected override void EndCallBack()
    {
        base.EndCallBack();
    }  

    /// <summary>
    /// fade_inの処理.
    /// </summary>
    IEnumerator FadeIn()
    {
        Fade fade_ = null;
        fade_ = GameSystem.instance.fade;
        fade_.fade_in(0);
        // Starts a fade-in, yields every frame until the fade reports is_end, then waits one more
        // frame.
        while (true)
        {
            if (fade_.is_end)
            {
                break;
            }
            yield return null;
        }
        yield return null;
    }
}
