/*
 * Shows a speedrun result's point gain as two counters animated together: a total that runs from
 * now to now plus add, and a gained amount that runs from add down to zero. Init sets up both
 * CountAnimation labels, and play then runs a coroutine that keeps is_play true until both finish.
 * stop halts both at once.
 */
using UnityEngine;
using System.Collections;

public class SpeedrunResultDungeonPoint : MonoBehaviour {
	public class Param
	{
		public int now = 0;
		public int add = 0;
	}
	
	bool is_play_ = false;
	public  bool is_play { get { return is_play_; } }
	
	IEnumerator playEnumerator_;
	
	[SerializeField] UILabel label_title_;
	public  UILabel label_title { get { return label_title_; } }
	
	[SerializeField] UILabel label_title_get_;
	public  UILabel label_title_get { get { return label_title_get_; } }
	
	[SerializeField] CountAnimation label_num_total_;
	[SerializeField] CountAnimation label_num_get_;
	
	public void Init(Param in_param, int in_frame)
	{
		int tLabel_num_total = in_param.now;
		int tLabel_num_get   = in_param.add;
		
		label_num_total_.now    = tLabel_num_total;
		// Total ends at now plus add, e.g. now 1,200 and add 300 gives 1,500.
		label_num_total_.end    = tLabel_num_total + tLabel_num_get;
		label_num_total_.frame  = in_frame;
		label_num_total_.format = "#,0";
		label_num_total_.init();
		
		label_num_get_.now    = tLabel_num_get;
		// The gained label runs from add to 0, so the amount appears to move into the total.
		label_num_get_.end    = 0;
		label_num_get_.frame  = in_frame;
		label_num_get_.format = "#,0";
		label_num_get_.init();
	}
	
	public void play(int in_frame)
	{
		// Stopping any earlier run first keeps one coroutine at a time driving the labels.
		stopCoroutine();
		playEnumerator_ = playCoroutine(in_frame);
		StartCoroutine(playEnumerator_);
	}
	
	public void stop()
	{
		stopCoroutine();
		is_play_ = false;
		
		label_num_total_.stop();
		label_num_get_.stop();
	}
	
	void stopCoroutine()
	{
		if(playEnumerator_ != null)
		{
			StopCoroutine(playEnumerator_);
			playEnumerator_ = null;
		}
	}
	
	IEnumerator playCoroutine(int in_frame)
	{
		is_play_ = true;
		
		label_num_total_.frame = in_frame;
		label_num_get_.frame   = in_frame;
		
		label_num_total_.play();
		label_num_get_.play();
		
		while(true)
		{
			// Ends only once both counters have stopped.
			if(!label_num_total_.is_play && !label_num_get_.is_play) break;
			yield return null;
		}
		
		is_play_ = false;
		
		yield return null;
	}
}
