/*
 * Drives the experience part of a quest result screen. Init fills the rank, experience and
 * next-rank labels and the gauge from the user's stored values. The caller then steps through
 * open, play, wait, close, stop and end; each starts a coroutine and later sets the matching
 * read-only flag, which the caller polls. During play, a per-frame coroutine counts the quest's
 * gained experience into the gauge and fires a pooled particle effect on each rank reached, and
 * push lets the player cut it short. Whether skipped or not, play finishes by recomputing the
 * final rank from the rank table and writing that end state directly.
 */
using UnityEngine;
using System.Collections;

public class ExpResultCtrl : MonoBehaviour
{
	/// <summary>
	/// Each flag below is cleared when its coroutine starts and set when it completes, so the
	/// caller polls it after calling the matching method.
	/// </summary>
	public bool is_open {
		get {
			return is_open_;
		}
	}
	public bool is_close {
		get {
			return is_close_;
		}
	}
	public bool is_play {
		get {
			return is_play_;
		}
	}
	public bool is_wait {
		get {
			return is_wait_;
		}
	}
	public bool is_stop {
		get {
			return is_stop_;
		}
	}
	public bool is_end {
		get {
			return is_end_;
		}
	}

	/// <summary>
	/// Set by the timer that wait starts; together with is_push_ it ends the wait.
	/// </summary>
	private bool is_push_wait_;
	private IEnumerator pushWaitEnumerator_;
	
	private bool is_open_;
	private bool is_close_;
	private bool is_play_;
	private bool is_wait_;
	private bool is_stop_;
	private bool is_end_;
	/// <summary>
	/// Set by push and read by playCoroutine and waitCoroutine, each of which clears it when it
	/// acts on it; waitCoroutine also clears it on entry so an earlier press does not end a new
	/// wait.
	/// </summary>
	private bool is_push_;
	
	/// <summary>
	/// Experience still to be counted into the gauge; rankUpCoroutine spends it, and playCoroutine
	/// reloads it from the quest result.
	/// </summary>
	private int get_exp_;

	private ParticleCtrl rank_up_effect_;
	private IEnumerator rankUpEnumerator_;
	/// <summary>
	/// Set when rankUpCoroutine finishes; playCoroutine polls it.
	/// </summary>
	private bool is_rank_up_;

	[SerializeField]
	private GameObject body_;
	[SerializeField]
	private TransAnimation trans_anime_;
	[SerializeField]
	private GameObject frame_body_;

	[SerializeField]
	private UILabel label_rank_;
	[SerializeField]
	private UILabel label_exp_;
	[SerializeField]
	private UILabel label_next_;
	[SerializeField]
	private UISprite sprite_gauge_;
	/// <summary>
	/// Gauge width in pixels at a ratio of 1; SetGauge scales it by the fill ratio.
	/// </summary>
	[SerializeField]
	private int sprite_gauge_size_;

	[SerializeField]
	private GameObject rank_up_effect_prefab_;

	/// <summary>
	/// Pairs an icon object with an item id and equipment data; SetIcon picks the icon component by
	/// the id's dictionary kind.
	/// </summary>
	public class IconData{
		public GameObject obj;
		public int id;
		public UserEquipParam equip = new UserEquipParam();

		public IconData(){
		}

		/// <summary>
		/// Armor and weapon ids both go through MenuEquipIcon using equip, and any other kind goes
		/// through MenuCommonIcon using the id, so obj must carry the matching component.
		/// </summary>
		public void SetIcon(){
			switch (Utility.GetDictionaryKind(id)) {
			case Utility.DICTIONARY_KIND.ARMOR:
				MenuEquipIcon equip_icon = obj.GetComponent<MenuEquipIcon>();
				equip_icon.InitIcon(equip);
				break;
			case Utility.DICTIONARY_KIND.WEAPON:
				MenuEquipIcon weapon_icon = obj.GetComponent<MenuEquipIcon>();
				weapon_icon.InitIcon(equip);
				break;
			default:
				MenuCommonIcon anime_icon = obj.GetComponent<MenuCommonIcon>();
				anime_icon.SetIcon(id, false);
				break;
			}
		}
	}
	
	/// <summary>
	/// Must run before open and play: it shows the stored rank state and, on a win only, prepares
	/// the rank-up effect; on a loss rank_up_effect_ is not spawned here, so the null checks in the
	/// coroutines skip it.
	/// </summary>
	public void Init(string tag, bool win){
		GameSystem game_system = GameSystem.instance;
		QuestDataSystem quest_data_system = game_system.data_system.quest_data_system;
		UserParam user = game_system.data_system.user_param;
		DictionaryUserRank now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(user.level);
		DictionaryUserRank next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(user.level + 1);
		int rank_num = user.level;
		int exp_num = user.exp;
		// This is the full span of the current rank, so the gauge ratio below is 1 - span/span = 0
		// and the bar starts hidden; at the top rank there is no next rank, and the bar is full.
		int next_num = next_rank != null ? next_rank.exp - now_rank.exp : 0;
		// Kept so rankUpCoroutine knows how much to count up.
		get_exp_ = quest_data_system.result_data.exp;
		
		if(win) {
			SetGauge(next_rank != null ? 1.0f - (float)next_num / (float)(next_rank.exp - now_rank.exp) : 1.0f, sprite_gauge_size_);
			label_rank_.text = rank_num.ToString();
			label_exp_.text = string.Format("{0:#,0}", exp_num);
			label_next_.text = string.Format("{0:#,0}", next_num);
			
			// The effect comes from the pool under tag, is detached to the scene root, reset in
			// position and scale and moved to the Effect layer; stop keeps it idle until a rank is
			// reached.
			rank_up_effect_ = game_system.pool_system.Spawn(tag, rank_up_effect_prefab_.transform, Vector3.zero, Quaternion.identity, null).GetComponent<ParticleCtrl>();
			rank_up_effect_.gameObject.transform.parent = null;
			rank_up_effect_.gameObject.transform.localPosition = new Vector3(0,0,0);
			rank_up_effect_.gameObject.transform.localScale = new Vector3(1,1,1);
			Utility.SetLayerAll(rank_up_effect_.gameObject.transform, LayerMask.NameToLayer("Effect"));
			rank_up_effect_.stop();
		}else{ 
			SetGauge(next_rank != null ? 1.0f - (float)next_num / (float)(next_rank.exp - now_rank.exp) : 1.0f, sprite_gauge_size_);
			label_rank_.text = rank_num.ToString();
			label_exp_.text = string.Format("{0:#,0}", exp_num);
			label_next_.text = string.Format("{0:#,0}", next_num);
		}
		
		// Hidden and rewound so openCoroutine plays the transition from its start.
		body_.SetActive (false);
		frame_body_.SetActive (false);
		trans_anime_.reset ();
	}
	
	public void open(){
		StartCoroutine (openCoroutine());
	}
	
	/// <summary>
	/// Shows both bodies, plays the transition and polls it each frame until it ends before setting
	/// is_open_.
	/// </summary>
	private IEnumerator openCoroutine() {
		is_open_ = false;
		
		body_.SetActive (true);
		frame_body_.SetActive(true);
		
		trans_anime_.play ();
		
		while (true) {
			if(trans_anime_.isEnd()){
				break;
			}
			yield return null;
		}
		
		is_open_ = true;
		yield return null;
	}
	
	public void close(){
		StartCoroutine (closeCoroutine());
	}
	
	/// <summary>
	/// Plays the transition in reverse, then hides body_ only; frame_body_ stays active.
	/// </summary>
	private IEnumerator closeCoroutine() {
		is_close_ = false;

		trans_anime_.reverse ();
		
		while (true) {
			if(trans_anime_.isEnd()){
				break;
			}
			yield return null;
		}
		
		body_.SetActive (false);
		is_close_ = true;
		yield return null;
	}
	
	/// <summary>
	/// Counts get_exp_ into the gauge a little each frame. While get_exp_ is positive, the first
	/// step is 1 point per frame. After each rank reached, the step becomes the new gap divided by
	/// up_time, at least 1, so each later rank fills in about 30 frames: a gap of 600 gives 20 per
	/// frame. The loop ends when get_exp_ drops to zero or below, or when the table lacks the
	/// current or next rank.
	/// </summary>
	private IEnumerator rankUpCoroutine() {
		is_rank_up_ = false;
		GameSystem game_system = GameSystem.instance;
		
		UserParam user = game_system.data_system.user_param;
		int rank_num = user.level;
		DictionaryUserRank now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
		DictionaryUserRank next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
		
		// Without both table entries there is no span to fill, so the animation ends at once.
		if(now_rank == null || next_rank == null){
			is_rank_up_ = true;
			yield break;
		}
		
		int exp_num = user.exp;
		int plus_exp_num = 0;
		int next_num = next_rank.exp - user.exp;
		int up_time = 30;
		int rate = next_num / up_time;
		
		if(get_exp_ > 0){
			rate = 1;
		}

		while (true) {			
			if(get_exp_ > 0){
				get_exp_ -= rate;
				exp_num += rate;
				plus_exp_num += rate;
				next_num -= rate;
				
				if(next_num > 0){
					SetGauge(1.0f - (float)next_num / (float)(next_rank.exp - now_rank.exp), sprite_gauge_size_);
					label_rank_.text = rank_num.ToString();
					// This label shows the experience gained so far, not the user's total.
					label_exp_.text = string.Format("{0:#,0}", plus_exp_num);
					label_next_.text = string.Format("{0:#,0}", next_num);
				}else{
					SetGauge(1.0f, sprite_gauge_size_);
					label_rank_.text = rank_num.ToString();
					label_exp_.text = string.Format("{0:#,0}", plus_exp_num);
					label_next_.text = string.Format("{0:#,0}", 0);
					
					rank_num ++;
					
					if(rank_up_effect_ != null){
						rank_up_effect_.play();
					}
					
					yield return new WaitForSeconds(2f);
					
					if(rank_up_effect_ != null){
						rank_up_effect_.stop();
					}
					
					yield return new WaitForSeconds(1f);
					
					// The rank table is read again for the new rank. As at the start of the
					// method, a missing entry ends the animation.
					now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
					next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
					if(now_rank == null || next_rank == null){
						break;
					}
					
					// exp_num already includes the counted points, so this is the gap left to the
					// following rank.
					next_num = next_rank.exp - exp_num;
					rate = next_num / up_time;
					
					if(rate < 1){
						rate = 1;
					}
				}
			}else{
				break;
			}
			
			yield return null;
		}

		is_rank_up_ = true;
	}

	public void play(){
		StartCoroutine (playCoroutine ());
	}
	
	/// <summary>
	/// Runs the count-up and waits for it to finish or for push, which stops it mid-way. Either
	/// way, the end state is then computed from the table rather than from where the animation
	/// stopped, so both paths show the same final values.
	/// </summary>
	private IEnumerator playCoroutine() {
		is_play_ = false;
		
		rankUpEnumerator_ = rankUpCoroutine();
		StartCoroutine(rankUpEnumerator_);
		
		while (true) {
			if(is_rank_up_){
				break;
			}
			
			if ( is_push_ == true ) {
				is_push_ = false;
				
				StopCoroutine(rankUpEnumerator_);
				break;
			}
			
			yield return null;
		}

		bool flg_rankup = false;

		GameSystem game_system = GameSystem.instance;
		QuestDataSystem quest_data_system = game_system.data_system.quest_data_system;
		UserParam user = game_system.data_system.user_param;
		int rank_num = user.level;
		DictionaryUserRank now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
		DictionaryUserRank next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
		// Reloaded because rankUpCoroutine has spent get_exp_.
		get_exp_ = quest_data_system.result_data.exp;


		// Walks up the table while the next rank's threshold lies within the new total. Example:
		// user.exp 80 plus 50 gained makes 130; with next thresholds 100 and 200, the rank rises
		// once, next_num is 200 - 130 = 70, and the gauge below fills to 1 - 70/100 = 0.3.
		while (true) {	
			if(next_rank == null || next_rank.exp > user.exp + get_exp_){
				break;
			}
			
			rank_num ++;
			flg_rankup = true;
			now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
			next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
		}
		
		int plus_exp_num = quest_data_system.result_data.exp;
		int next_num = next_rank != null ? next_rank.exp  - (user.exp + get_exp_) : 0;
		
		now_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num);
		next_rank = game_system.data_system.dictionary_data_system.GetUserRankDictionary(rank_num + 1);
		
		SetGauge(next_rank != null ? 1.0f - (float)next_num / (float)(next_rank.exp - now_rank.exp) : 1.0f, sprite_gauge_size_);
		label_rank_.text = rank_num.ToString();
		label_exp_.text = string.Format("{0:#,0}", plus_exp_num);
		label_next_.text = string.Format("{0:#,0}", next_num);
		
		if(rank_up_effect_ != null){
			rank_up_effect_.stop();
		}
		
		// Any rank gained in this result restores arena_point to max_arena_point.
		if(flg_rankup){
			user.arena_point = user.max_arena_point;
		}
		
		// Holds the final state for one second before reporting is_play_.
		yield return new WaitForSeconds(1f);

		is_play_ = true;
		yield return null;
	}
	
	public void wait(float in_wait){
		StartCoroutine (waitCoroutine (in_wait));
	}
	
	/// <summary>
	/// Timer for wait: is_push_wait_ turns true after in_wait seconds.
	/// </summary>
	private IEnumerator pushWaitCoroutine(float in_wait){
		is_push_wait_ = false;
		yield return new WaitForSeconds (in_wait);
		is_push_wait_ = true;
	}
	
	private IEnumerator waitCoroutine(float in_wait) {
		is_wait_ = false;
		is_push_ = false;

		pushWaitEnumerator_ = pushWaitCoroutine (in_wait);
		// StartCoroutine runs the timer up to its first yield at once, so is_push_wait_ is already
		// false when the loop below reads it.
		StartCoroutine(pushWaitEnumerator_);

		while (true) {
			// A press or the timer ends the wait; the timer is stopped so it cannot set
			// is_push_wait_ later.
			if ( is_push_ == true || is_push_wait_ ) {
				is_push_ = false;

				if( pushWaitEnumerator_ != null ){
					StopCoroutine(pushWaitEnumerator_);
					pushWaitEnumerator_ = null;
				}

				break;
			}
			yield return null;
		}
		
		is_wait_ = true;
		yield return null;
	}

	public void stop(){
		StartCoroutine (stopCoroutine ());
	}
	
	/// <summary>
	/// Sets is_stop_ before the first yield, so it is already true when stop returns.
	/// </summary>
	private IEnumerator stopCoroutine() {
		is_stop_ = false;
		
		is_stop_ = true;
		yield return null;
	}
	
	public void end(){
		StartCoroutine (endCoroutine ());
	}
	
	/// <summary>
	/// Like stopCoroutine, this completes before end returns.
	/// </summary>
	private IEnumerator endCoroutine() {
		is_end_ = false;
		is_end_ = true;
		yield return null;
	}
	
	public void push(){
		is_push_ = true;
	}
	
	/// <summary>
	/// Hides the sprite when the width truncates to zero or less, rather than drawing it at that
	/// width. Example: size 200 at 0.3 gives 60; at 0.004 it gives 0 and the bar is hidden.
	/// </summary>
	private void SetGauge( float per, int size ){
		int width = GetGaugeWidth( per, size );
		
		if( width <= 0 ){
			if( sprite_gauge_.gameObject.activeSelf == true ){
				sprite_gauge_.gameObject.SetActive( false );
			}
		}else{
			if( sprite_gauge_.gameObject.activeSelf == false ){
				sprite_gauge_.gameObject.SetActive( true );
			}
			
			sprite_gauge_.width = width;
		}
	}
	
	/// <summary>
	/// The int cast truncates the product toward zero.
	/// </summary>
	private int GetGaugeWidth( float per, int size ){
		int width = 0;
		
		width = (int)(size * per);
		
		return width;
	}
}
