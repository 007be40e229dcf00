/*
 * Drives the quest result panel. Init fills the labels and the exp gauge, creates one icon, effect
 * and capsule per dropped item, then hides everything. open, play, wait and close each start a
 * coroutine that sets its is_ flag true when done, and a caller polls that flag before the next
 * step. play animates the gauge, reveals the capsules in turn and runs the emblem sequence when a
 * kind-4 drop is present. push sets a flag that lets a tap cut short the gauge, a capsule reveal
 * or the wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// クエスト結果リザルト制御クラス.
/// </summary>
public class ResultCtrl : MonoBehaviour
{
	#region 変数
    /// <summary>
    /// カプセル処理中か.
    /// </summary>
    private bool is_capsule_ = false;

    /// <summary>
    /// カプセル処理スレッド.
    /// </summary>
    private IEnumerator capsuleEnumerator_ = null;

    /// <summary>
    /// プッシュウェイト処理中か.
    /// </summary>
    private bool is_push_wait_ = false;

	/// <summary>
	/// Timer coroutine started by waitCoroutine. It is kept so that a push arriving first can stop
	/// it, and it is set back to null afterwards.
	/// </summary>
	private IEnumerator pushWaitEnumerator_ = null;
	#endregion

	#region プロパティ
	/// <summary>
	/// オープンが終了したか.
	/// </summary>
	public bool is_open { get { return is_open_; } }
	/// <summary>
	/// This flag and the other is_ flags below are cleared when their coroutine starts and set when
	/// it reaches its end, so a poller sees true only after the step is complete.
	/// </summary>
	private bool is_open_ = false;

	/// <summary>
	/// クローズが終了したか.
	/// </summary>
	public bool is_close { get { return is_close_; } }
	private bool is_close_ = false;

	/// <summary>
	/// プレイが終了したか.
	/// </summary>
	public bool is_play { get { return is_play_; } }
	private bool is_play_ = false;

	/// <summary>
	/// ウェイトが終了したか.
	/// </summary>
	public bool is_wait { get { return is_wait_; } }
	private bool is_wait_ = false;

	/// <summary>
	/// ストップが終了したか.
	/// </summary>
	public bool is_stop { get { return is_stop_; } }
	private bool is_stop_ = false;

	/// <summary>
	/// エンドが終了したか.
	/// </summary>
	public bool is_end { get { return is_end_; } }
	private bool is_end_ = false;

	/// <summary>
	/// プッシュしたか.
	/// </summary>
	private bool is_push_ = false;

	/// <summary>
	/// 獲得経験値.
	/// </summary>
	private int get_exp_ = 0;

	/// <summary>
	/// ランクアップエフェクト.
	/// </summary>
	private ParticleCtrl rank_up_effect_ = null;

	/// <summary>
	/// ランクアップ情報スレッド.
	/// </summary>
	private IEnumerator rankUpEnumerator_ = null;

	/// <summary>
	/// ランクアップがおわったか.
	/// </summary>
	private bool is_rank_up_ = false;
	#endregion

	#region シリアライズ変数
	/// <summary>
	/// 本体.
	/// </summary>
	[SerializeField]
	private GameObject body_ = null;

	/// <summary>
	/// スケールアニメーション.
	/// </summary>
	[SerializeField]
	private ScaleAnimation scale_anime_ = null;

	/// <summary>
	/// 枠本体.
	/// </summary>
	[SerializeField]
	private GameObject frame_body_ = null;

	/// <summary>
	/// アイコン本体.
	/// </summary>
	[SerializeField]
	private GameObject icon_body_ = null;

	/// <summary>
	/// 称号本体.
	/// </summary>
	[SerializeField]
	private GameObject emblem_body_ = null;

	/// <summary>
	/// スキップコライダー.
	/// </summary>
	[SerializeField]
	private BoxCollider skip_colider_ = null;

	/// <summary>
	/// タイトルラベル.
	/// </summary>
	[SerializeField]
	private UILabel label_title_ = null;

	/// <summary>
	/// ランクラベル.
	/// </summary>
	[SerializeField]
	private UILabel label_rank_ = null;

	/// <summary>
	/// 経験値ラベル.
	/// </summary>
	[SerializeField]
	private UILabel label_exp_ = null;

	/// <summary>
	/// 次ランクラベル.
	/// </summary>
	[SerializeField]
	private UILabel label_next_ = null;

	/// <summary>
	/// 強化ラベル.
	/// </summary>
	[SerializeField]
	private UILabel label_stone_ = null;

	/// <summary>
	/// コインラベル.
	/// </summary>
	[SerializeField]
	private UILabel label_coin_ = null;

	/// <summary>
	/// アイテムラベル.
	/// </summary>
	[SerializeField]
	private UILabel label_itme_ = null;

	/// <summary>
	/// なしラベル.
	/// </summary>
	[SerializeField]
	private UILabel label_not_ = null;

	/// <summary>
	/// ゲージスプライト.
	/// </summary>
	[SerializeField]
	private UISprite sprite_gauge_ = null;

	/// <summary>
	/// 称号表示制御.
	/// </summary>
	[SerializeField]
	private ResultEmblemCtrl	result_emblem_ctrl_	= null;

	/// <summary>
	/// アイコンプレハブリスト.
	/// </summary>
	[SerializeField]
	private List<GameObject> icon_prefab_list_;

	/// <summary>
	/// エフェクトプレハブリスト.
	/// </summary>
	[SerializeField]
	private List<GameObject> effect_prefab_list_;

	/// <summary>
	/// カプセルプレハブリスト.
	/// </summary>
	[SerializeField]
	private List<GameObject> capsule_prefab_list_;

	/// <summary>
	/// ランクアップエフェクトプレハブ.
	/// </summary>
	[SerializeField]
	private GameObject rank_up_effect_prefab_ = null;
	#endregion

	#region アイコンクラス
	/// <summary>
	/// アイコンクラス.
	/// </summary>
	public class IconData
	{
        /// <summary>
        /// オブジェクト.
        /// </summary>
        public GameObject obj = null;

        /// <summary>
        /// ID.
        /// </summary>
        public int id = 0;

        /// <summary>
        /// 装備.
        /// </summary>
        public UserEquipParam equip= new UserEquipParam();

		/// <summary>
		/// Ids whose dictionary kind is 1 or 2 are filled through MenuEquipIcon with the equip data
		/// built in CreateIcon. Every other kind goes through MenuCommonIcon by id alone, so obj
		/// must carry the matching component.
		/// </summary>
		public void SetIcon()
		{
			switch (Utility.GetDictionaryKind(id))
			{
				case 2:
					MenuEquipIcon equip_icon = obj.GetComponent<MenuEquipIcon>();
					equip_icon.InitIcon(equip);
					break;
				case 1:
					MenuEquipIcon weapon_icon = obj.GetComponent<MenuEquipIcon>();
					weapon_icon.InitIcon(equip);
					break;
				default:
				{
					MenuCommonIcon chara_icon = obj.GetComponent<MenuCommonIcon>();
					chara_icon.SetIcon(id,false);
				}
				break;
			}
		}
	}
	#endregion

	#region アイコンリスト変数
	/// <summary>
	/// icon_list_, effect_list_ and capsule_list_ each gain one entry per CreateIcon call, in drop
	/// order. The same index in all three therefore refers to the same drop, and playCoroutine
	/// relies on this when it reveals capsule i.
	/// </summary>
	private List<IconData> icon_list_ = new List<IconData>();
	#endregion

	#region エフェクトリスト変数
	private List<GameObject> effect_list_ = new List<GameObject>();
	#endregion

	#region カプセルリスト変数
	private List<GameObject> capsule_list_ = new List<GameObject>();
	#endregion

	#region プライベート関数
	/// <summary>
	/// アイコンを作成.
	/// </summary>
	/// <param name="in_icon_id">アイコンID</param>
	/// <param name="in_rarity">レアリティ</param>
	/// <param name="in_pos">表示位置</param>
	private void CreateIcon( int in_icon_id,int in_rarity, Vector3 in_pos )
	{
		GameSystem game_system = GameSystem.instance;	
			
		//アイコンを初期化
		int kind = Utility.GetDictionaryKind(in_icon_id);
		// Picks the icon prefab by dictionary kind: kind 2 uses entry 1, kind 3 uses entry 2, and
		// any other kind uses entry 0.
		int index = 0;
		switch (kind)
		{
			case 2:
			{
				index = 1;
			}	
			break;
			case 3:
			{
				index = 2;
			}	
			break;
			default:
			{
				index = 0;
			}	
			break;
		}

		// The icon comes from the QuestResult pool and sits under icon_body_ at in_pos with scale
		// 0.8 on the UIMain layer. The effect and the capsule below get the same placement, so all
		// three overlap.
		GameObject icon_obj = game_system.pool_system.Spawn( "QuestResult" , icon_prefab_list_[index].transform, Vector3.zero, Quaternion.identity,null).gameObject;
		icon_obj.transform.parent = icon_body_.transform;
		icon_obj.transform.localPosition = in_pos;
		icon_obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f );
		Utility.SetLayerAll( icon_obj.transform, LayerMask.NameToLayer("UIMain") );
		Utility.AddPanelDepth( icon_obj.transform, 100 );//アイコンを最前面に移動
		// Stays hidden until capsuleCoroutine, or the capsule skip in playCoroutine, shows it.
		icon_obj.SetActive(false);

		//アイコンデータを作成
		IconData icon_data = new IconData();
		icon_data.obj = icon_obj;
		icon_data.id = in_icon_id;
		// Apart from id and rarity, the equip data gets fixed defaults. SetIcon passes it to
		// MenuEquipIcon for kinds 1 and 2.
		icon_data.equip.instance_id = 0;	
		icon_data.equip.id = in_icon_id;
		icon_data.equip.level = 1;
		icon_data.equip.rare = in_rarity;
		icon_data.equip.rack = 1;
		icon_data.equip.skill_level = null;
		icon_data.equip.status = 0;
		icon_list_.Add(icon_data);

		//エフェクトを作成
		GameObject effect_obj = game_system.pool_system.Spawn( "QuestResult" , effect_prefab_list_[in_rarity].transform , Vector3.zero, Quaternion.identity,null).gameObject;
		effect_obj.transform.parent = icon_body_.transform;
		effect_obj.transform.localPosition = in_pos;
		effect_obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f );
		Utility.SetLayerAll( effect_obj.transform, LayerMask.NameToLayer("UIMain") );
		effect_obj.AddComponent<RenderFrontThanNGUI>();
		effect_obj.SetActive(false);
		effect_list_.Add( effect_obj );

		//カプセルを作成
		GameObject capsule_obj = game_system.pool_system.Spawn( "QuestResult" , capsule_prefab_list_[in_rarity].transform , Vector3.zero, Quaternion.identity,null).gameObject;
		capsule_obj.transform.parent = icon_body_.transform;
		capsule_obj.transform.localPosition = in_pos;
		capsule_obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f );
		Utility.SetLayerAll( capsule_obj.transform, LayerMask.NameToLayer("UIMain") );
		// Capsules start hidden. openCoroutine shows every capsule at once, while icons and
		// effects wait for the reveal step.
		capsule_obj.SetActive(false);
		capsule_list_.Add( capsule_obj );
	}
	#endregion

	#region コルーチン
	/// <summary>
	/// オープンコルーチン.
	/// </summary>
	private IEnumerator openCoroutine()
	{
		is_open_ = false;
		body_.SetActive(true);
		frame_body_.SetActive(true);
		icon_body_.SetActive(true);
		emblem_body_.SetActive(false);
		foreach( var obj in capsule_list_ )
		{
			obj.SetActive(true);
		}
		//最初は反応させない
		skip_colider_.enabled = false;

		// Taps stay blocked while the panel scales in. The coroutine then polls scale_anime_ each
		// frame until isEnd reports done.
		scale_anime_.play();
		while(true)
		{
			//演出の終了待ち
			if (scale_anime_.isEnd()) break;
			yield return null;
		}

		is_open_ = true;

		yield return null;
	}

	/// <summary>
	/// クローズコルーチン.
	/// </summary>
	private IEnumerator closeCoroutine()
	{
		is_close_ = false;
		// Plays the open animation backwards and deactivates body_ only after it ends, so the
		// panel stays visible while it shrinks.
		scale_anime_.reverse();
		while (true)
		{
			//演出の終了待ち
			if (scale_anime_.isEnd()) break;
			yield return null;
		}

		body_.SetActive(false);

		is_close_ = true;

		yield return null;
	}

    /// <summary>
    /// Reveals drop in_capsule_id: hides its capsule, shows its rarity effect for 1.5 s, then shows
    /// and fills the icon and holds 0.5 s. The effect is left active; playCoroutine hides it
    /// afterwards.
    /// </summary>
    private IEnumerator capsuleCoroutine( int in_capsule_id )
    {
        // StartCoroutine runs this body up to the first yield at once, so the flag is already
        // false when playCoroutine's wait loop reads it, even if the previous capsule left it
        // true.
        is_capsule_ = false;

        capsule_list_[in_capsule_id].SetActive(false);
        effect_list_[in_capsule_id].SetActive(true);
        yield return new WaitForSeconds(1.5f);

        icon_list_[in_capsule_id].obj.SetActive(true);
        icon_list_[in_capsule_id].SetIcon();

		yield return new WaitForSeconds(0.5f);

		// Cleared here so that playCoroutine's skip path sees null and does not stop a coroutine
		// that has already finished.
		capsuleEnumerator_ = null;

        is_capsule_ = true;
    }

    /// <summary>
    /// Animates the gauge from the user's stored exp, moving rate points per frame until get_exp_
    /// is used up. It plays the rank-up effect each time the next rank's threshold is reached.
    /// </summary>
    private IEnumerator rankUpCoroutine()
    {
        is_rank_up_ = false;

        GameSystem game_system = GameSystem.instance;	

        UserParam user = game_system.data_system.user_param;
        int rank_num = user.level;
        DictionaryUserRank now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
        DictionaryUserRank next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
        // Without both the current and the next rank entries there is no band to animate, so the
        // coroutine reports done at once; this covers a user already at the top rank.
        if (now_rank == null || next_rank == null) {
            is_rank_up_ = true;
            yield break;
        }

        int exp_num = user.exp;
        int next_num = next_rank.exp - user.exp;
        int up_time = 30;
        // The gauge moves in 30 steps, one per frame. For example, a gap of 300 to the next rank
        // gives steps of 10; a gap under 30 moves one point a step.
        int rate = Mathf.Max(next_num / up_time, 1);

        while (true) {
            // get_exp_ is the earned exp not yet shown. The loop takes one step per frame until it
            // drops to zero or below.
            if ( get_exp_ > 0) {
                get_exp_ -= rate;
                exp_num += rate;
                next_num -= rate;

                if ( next_num > 0) {
                    // The fill is the share of the current rank band already covered. With
                    // now_rank.exp 100, next_rank.exp 400 and next_num 150, fill is 1 - 150/300 =
                    // 0.5.
                    sprite_gauge_.fillAmount = 1.0f - ((float)next_num / (float)(next_rank.exp - now_rank.exp));
                    label_exp_.text = string.Format("{0:#,0}", exp_num);
                    label_next_.text = string.Format("{0:#,0}", next_num);
                } else {
                    // Threshold reached: the gauge shows full at the new rank, the effect plays
                    // for 2 s and stops, 1 s passes, and then the band moves on to the following
                    // rank.
                    rank_num++;
                    sprite_gauge_.fillAmount = 1.0f;
                    label_rank_.text = rank_num.ToString();
                    label_exp_.text = string.Format("{0:#,0}", next_rank.exp);
                    label_next_.text = string.Format("{0:#,0}", 0);
                    rank_up_effect_.play();
                    yield return new WaitForSeconds(2f);
                    rank_up_effect_.stop();
                    yield return new WaitForSeconds(1f);
                    now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
                    next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
                    // The top rank has no next rank: the gauge stays full.
                    if (next_rank == null) break;
                    // next_num is measured from exp_num, so the points of the last step past the
                    // old threshold count toward the new rank. rate is recomputed for the new gap.
                    next_num = next_rank.exp - exp_num;
                    rate = Mathf.Max(next_num / up_time, 1);
                }

            } else {
                break;
            }

            yield return null;
        }

        is_rank_up_ = true;

    }

    /// <summary>
    /// プレイコルーチン.
    /// </summary>
    private IEnumerator playCoroutine()
	{
        // Runs the gauge animation, then sets the final rank display from data. It reveals each
        // capsule in turn, then runs the emblem sequence if an emblem drop is present, and finally
        // sets is_play_.
        is_play_ = false;

        // rankUpCoroutine clears is_rank_up_ synchronously on start, so the loop below cannot read
        // a stale true.
        rankUpEnumerator_ = rankUpCoroutine();
        StartCoroutine(rankUpEnumerator_);

		//反応させる
		skip_colider_.enabled = true;

        while (true)
        {

            //演出の終了待ち
            if (is_rank_up_) break;

            //プッシュしたら終了
            if (is_push_)
            {
                is_push_ = false;
                // A push stops the animation midway. The code after the loop writes the final
                // values, so skipping and finishing end on the same display.
                StopCoroutine(rankUpEnumerator_);
                break;
            }

            yield return null;
        }


        GameSystem game_system = GameSystem.instance;	

		QuestDataSystem quest_data_system = game_system.data_system.quest_data_system;

        UserParam user = game_system.data_system.user_param;
        int rank_num = user.level;
        DictionaryUserRank now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
        get_exp_ = quest_data_system.result_data.exp;

        DictionaryUserRank next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num+1);
        while (true)
        {
            // This steps up through the rank table until the next rank's exp is above the total
            // exp after the quest, or there is no next rank. rank_num then ends as the rank reached.
            if (next_rank == null || next_rank.exp > user.exp + get_exp_)
            {
                break;
            }

            rank_num++;
            now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
            next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num+1);
        }

        // The exp label shows the result's total_exp, and next_num is measured from it; at the top
        // rank next_num is 0.
        int exp_num = quest_data_system.result_data.total_exp;
        int next_num = next_rank != null ? next_rank.exp - quest_data_system.result_data.total_exp : 0;

        // Unlike Init, this fill uses the band from now_rank to next_rank; at the top rank it is full.
        sprite_gauge_.fillAmount = next_rank != null ? 1.0f - ( (float)next_num / (float)(next_rank.exp - now_rank.exp )) : 1.0f;
        label_rank_.text = rank_num.ToString();
        label_exp_.text = string.Format("{0:#,0}", exp_num);
        label_next_.text = string.Format("{0:#,0}",next_num );

        if(rank_up_effect_ != null) { rank_up_effect_.stop(); }
        
        //反応をさせない
        skip_colider_.enabled = false;

		// Taps are blocked during this one-second pause and is_push_ is reset after it. A tap left
		// over from skipping the gauge therefore does not also skip the first capsule.
		yield return new WaitForSeconds(1f);

		//フラグをリセット
		is_push_ = false;

        //反応をさせる
        skip_colider_.enabled = true;

        //カプセルを処理する数を検索
        if ( capsule_list_.Count > 0 )
        {
            for ( int i = 0; i < capsule_list_.Count; i++ )
            {
                // Each reveal waits for capsuleCoroutine to report done or for a push, whichever
                // comes first.
                capsuleEnumerator_ = capsuleCoroutine(i);
                StartCoroutine(capsuleEnumerator_);

                while (true)
                {
                    //演出の終了待ち
                    if (is_push_ || is_capsule_)
                    {
                        // Either way the drop ends in the same state: a running coroutine is
                        // stopped, capsule and effect are hidden, and the icon is shown and
                        // filled. A skipped reveal thus matches a finished one, and SetIcon runs
                        // again after a finished one.
                        is_push_ = false;
                        if (capsuleEnumerator_ != null)
                        {
                            StopCoroutine(capsuleEnumerator_);
                            capsuleEnumerator_ = null;
                        }
                        capsule_list_[i].SetActive(false);
                        effect_list_[i].SetActive(false);
                        icon_list_[i].obj.SetActive(true);
                        icon_list_[i].SetIcon();
                        break;
                    }
                    yield return null;
                }
            }
        }

        //反応をさせない
        skip_colider_.enabled = false;
		// 称号がドロップしているかチェック.
		bool is_emblem	= false;
		int  equip_id	= 0;
		// Looks for a dropped item whose dictionary kind is 4. If there are several, the last one
		// in drop order is the one played.
		foreach( IconData icon in icon_list_ )
		{
			int icon_kind = Utility.GetDictionaryKind(icon.id);
			if ( 4 == icon_kind )
			{
				is_emblem = true;
				equip_id = icon.id;
			}
		}

		// 称号が入っていた場合,演出.
		if ( is_emblem )
		{
			// Polls result_emblem_ctrl_.is_end each frame. Taps are already disabled, so a push
			// does not shorten this sequence.
			result_emblem_ctrl_.play( equip_id );
			while( true )
			{
				if ( result_emblem_ctrl_.is_end )
				{
					break;
				}
				yield return null;
			}
		}
		is_play_ = true;
        yield return null;
	}

    private IEnumerator pushWaitCoroutine( float in_wait )
    {
        is_push_wait_ = false;

        yield return new WaitForSeconds(in_wait);

        is_push_wait_ = true;
    }

	/// <summary>
	/// ウェイトコルーチン.
	/// </summary>
	private IEnumerator waitCoroutine( float in_wait )
	{
		// Waits up to in_wait seconds with taps enabled, and a push ends it early. is_push_ is
		// cleared first so that a tap made before the wait began does not end it.
		is_wait_ = false;
        is_push_ = false;
        skip_colider_.enabled = true;

        // pushWaitCoroutine clears is_push_wait_ before StartCoroutine returns, so the loop below
        // starts with a fresh timer flag.
        pushWaitEnumerator_ = pushWaitCoroutine(in_wait);
        StartCoroutine(pushWaitEnumerator_);

		while(true)
		{
			//演出の終了待ち
			if (is_push_ || is_push_wait_)
			{
                is_push_ = false;
                if (pushWaitEnumerator_ != null)
                {
                    StopCoroutine(pushWaitEnumerator_);
                    pushWaitEnumerator_ = null;
                }
				break;
			}
			yield return null;
		}
		skip_colider_.enabled = false;
		is_wait_ = true;

		yield return null;
	}

	/// <summary>
	/// ストップコルーチン.
	/// </summary>
	private IEnumerator stopCoroutine()
	{
		// StartCoroutine runs this body to its first yield at once, so is_stop_ is already true
		// when stop() returns; end() behaves the same way.
		is_stop_ = false;
		is_stop_ = true;
		
		yield return null;
	}

	/// <summary>
	/// エンドコルーチン.
	/// </summary>
	private IEnumerator endCoroutine()
	{
		is_end_ = false;
		is_end_ = true;

		yield return null;
	}
	#endregion

	#region パブリック関数
	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		// Prepares the panel for one result and must run before open and play. It writes the
		// labels and the gauge for the exp held before the quest. On success it also spawns the
		// rank-up effect and one icon, effect and capsule per drop.
		GameSystem game_system = GameSystem.instance;
		QuestDataSystem quest_data_system = game_system.data_system.quest_data_system;
        UserParam user = game_system.data_system.user_param;
        DictionaryUserRank now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(user.level);
        DictionaryUserRank next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary( user.level+1);

        int rank_num = user.level;
        int exp_num = user.exp;
        // At the top rank there is no next entry, so next_num is 0 and the gauge below is drawn
        // full.
        int next_num = next_rank != null ? next_rank.exp - user.exp : 0;

        int stone_num = quest_data_system.result_data.material;
        int gold_num = quest_data_system.result_data.gold;

        get_exp_ = quest_data_system.result_data.exp;

		if (quest_data_system.is_success)
		{
			label_title_.text = "ミッション完了";
			
			//経験値
			sprite_gauge_.fillAmount = next_rank != null ? 1.0f - ((float)next_num / (float)(next_rank.exp - now_rank.exp)) : 1.0f;

			label_rank_.text = rank_num.ToString();
			label_exp_.text = string.Format("{0:#,0}", exp_num);
			label_next_.text = string.Format("{0:#,0}", next_num);

			label_stone_.text = stone_num.ToString();
			label_coin_.text = gold_num.ToString();
			
			label_itme_.text = "獲得アイテム";

			if (quest_data_system.result_data.drop.Count > 0)
			{
				label_not_.text = string.Empty;
			}
			else
			{
				label_not_.text = "獲得したアイテムはありません";
			}

            // The rank-up effect is spawned only on success, with no parent, at the origin and on
            // the Effect layer. It stays stopped until rankUpCoroutine plays it.
            rank_up_effect_ = game_system.pool_system.Spawn("QuestResult", rank_up_effect_prefab_.transform, Vector3.zero, Quaternion.identity, null).GetComponent<ParticleCtrl>();
            rank_up_effect_.gameObject.transform.parent = null;
            rank_up_effect_.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            rank_up_effect_.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            Utility.SetLayerAll(rank_up_effect_.gameObject.transform, LayerMask.NameToLayer("Effect"));
            rank_up_effect_.stop();

			//アイテムの登録
            int num = quest_data_system.result_data.drop.Count;
			float width = 120f;

			// Centres the row of drops 120 apart around x = 0. With 3 drops start_x is -120,
			// giving -120, 0 and 120; with 2 drops it is -60, giving -60 and 60.
			float start_x = - (width * (num / 2 ) - (((num+1)%2) * (width/2.0f)) );
			
			int i = 0;
			foreach (QuestDataSystem.ItemData item in quest_data_system.result_data.drop)
			{
				float x = start_x + width * i;
				Vector3 pos = new Vector3(x,0,0);
				int id = item.drop_id;
				int rarity = item.rarity;
				CreateIcon( id, rarity, pos );
				i++;	
			}
		}
		else
		{
			label_title_.text = "ミッション失敗";

			//経験値
			sprite_gauge_.fillAmount = next_rank != null ? 1.0f - ((float)next_num / (float)(next_rank.exp - now_rank.exp)) : 1.0f;

			label_rank_.text = rank_num.ToString();
			label_exp_.text = string.Format("{0:#,0}", exp_num);
			label_next_.text = string.Format("{0:#,0}", next_num);

			label_stone_.text = stone_num.ToString();
			label_coin_.text = gold_num.ToString();

			label_itme_.text = "獲得アイテム";

			label_not_.text = "獲得したアイテムはありません";
		}
		body_.SetActive(false);
		frame_body_.SetActive(false);
		icon_body_.SetActive(false);
		emblem_body_.SetActive(false);
		scale_anime_.reset();
	}

	/// <summary>
	/// オープン.
	/// </summary>
	public void open()
	{
		StartCoroutine(openCoroutine());
	}

	/// <summary>
	/// クローズ.
	/// </summary>
	public void close()
	{
		StartCoroutine(closeCoroutine());
	}

	/// <summary>
	/// プレイ.
	/// </summary>
	public void play()
	{
		StartCoroutine(playCoroutine());
	}

	/// <summary>
	/// ウェイト.
	/// </summary>
	/// <param name="in_wait">待ち時間(秒)</param>
	public void wait( float in_wait )
	{
		StartCoroutine(waitCoroutine( in_wait ));
	}

	/// <summary>
	/// ストップ.
	/// </summary>
	public void stop()
	{
		StartCoroutine(stopCoroutine());
	}

	/// <summary>
	/// エンド.
	/// </summary>
	public void end()
	{
		StartCoroutine(endCoroutine());
	}

	/// <summary>
	/// プッシュ.
	/// </summary>
	public void push()
	{
		// Only sets the flag; whichever wait loop runs next reads it and clears it. playCoroutine
		// and waitCoroutine also clear it at fixed points, so stale taps are dropped.
		is_push_ = true;
	}
	#endregion
}
