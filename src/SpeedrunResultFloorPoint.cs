/*
 * Drives one or two CountAnimation labels that count from a start value to an end value over a
 * given number of frames. Init sets both counters and formats them with thousands separators; play
 * restarts the count, and is_play stays true until the main label and then the sub label, when
 * assigned, have finished. stop halts the coroutine and both counters at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpeedrunResultFloorPoint : MonoBehaviour
{
	bool is_play_ = false;
	IEnumerator playEnumerator_;
	[SerializeField] CountAnimation label_num_;
	[SerializeField] CountAnimation label_sub_count_;

	public bool is_play
	{
		get
		{
			return is_play_;
		}
	}

	public void Init( int init_count, int count, int in_frame, bool count_up, int sub_init_count = 0, int sub_count = 0 )
	{	
		if (count_up)
		{
			label_num_.now = init_count;
			label_num_.end = count;
			if ( label_sub_count_ != null )
			{
				label_sub_count_.now = sub_init_count;
				label_sub_count_.end = sub_count;
			}
		}
		else
		{
			label_num_.now = init_count;
			label_num_.end = count;
			if ( label_sub_count_ != null )
			{
				label_sub_count_.now = sub_init_count;
				label_sub_count_.end = sub_count;
			}
		}
		label_num_.frame = in_frame;
		label_num_.format = "#,0";
		label_num_.init();

		if ( label_sub_count_ != null )
		{
			label_sub_count_.frame = in_frame;
			label_sub_count_.format = "#,0";
			label_sub_count_.init();
		}
	}

	/// <summary>
	/// Stops any earlier run first so only one count coroutine drives the labels.
	/// </summary>
	public void play( int in_frame )
	{
		stopCoroutine();
		playEnumerator_ = playCoroutine( in_frame );
		StartCoroutine( playEnumerator_ );
	}

	public void stop()
	{
		stopCoroutine();
		is_play_ = false;

		label_num_.stop();
		if ( label_sub_count_ != null )
		{
			label_sub_count_.stop();
		}
	}

	void stopCoroutine()
	{
		if ( playEnumerator_ != null )
		{
			StopCoroutine( playEnumerator_ );
			playEnumerator_ = null;
		}
	}

	IEnumerator playCoroutine( int in_frame )
	{
		is_play_ = true;

		label_num_.frame = in_frame;
		label_num_.play();

		if ( label_sub_count_ != null )
		{
			label_sub_count_.frame = in_frame;
			label_sub_count_.play();		
		}

		while( true )
		{
			if ( !label_num_.is_play )
			{
				break;
			}
			yield return null;
		}

		// The sub label is waited on after the main one, so is_play covers whichever ends last.
		if ( label_sub_count_ != null )
		{		
			while( true )
			{
				if ( !label_sub_count_.is_play )
				{
					break;
				}
				yield return null;
			}
		}

		is_play_ = false;

		yield return null;
	}
}
