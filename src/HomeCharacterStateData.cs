/*
 * Serializable data for one home-screen character behaviour pattern. It holds a weight used when a
 * pattern is drawn, an end time with a random extra, and lists of timed facial, motion, emotional
 * icon, look-at and cheek entries. Every entry type inherits from StateDataBase a start delay and
 * two flags that limit it to a front angle or to an empty front row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class HomeCharacterStateData
{
    /// <summary>
    /// Base of all five entry types, so each list entry carries its own delay and conditions.
    /// </summary>
    [Serializable]
    public class StateDataBase {
        [Header( "開始時間※秒" )]
        public float delay_time_;
		[Header( "正面のみに限定するかどうか" )]
		public bool front_angle_limited_;
		[Header( "前列にキャラクター居ない場合に限定するかどうか" )]
		public bool foreground_limited_;
    }

	/// <summary>
    /// 顔パタンの指定
    /// </summary>
    [Serializable]
	public class FacialData : StateDataBase {
		[Header( "表情のID指定" )]
        public int eye_id_ = 0;
        public int eyebrow_id_ = 0;
        public int mouth_id_ = 0;
    }

	/// <summary>
    /// モーションの指定
    /// </summary>
    [Serializable]
	public class MotionData : StateDataBase {
        [Header( "モーション名" )]
        public HomeMotionKind motion_ = HomeMotionKind.None;
    }

	/// <summary>
    /// エモーショナルアイコンの指定
    /// </summary>
    [Serializable]
	public class EmotionalData : StateDataBase {
        [Header( "持続時間※秒" )]
        public float duration_time_ = 0.0f;
        [Header( "エモーショナルアイコンの種類" )]
        public EmotionalKind motion_ = EmotionalKind.None;
    }

    /// <summary>
    /// 視線追従の指定
    /// </summary>
    [Serializable]
	public class LookData : StateDataBase {
        [Header( "追従対象" )]
        public LookState state_ = LookState.Nothing;
        [Header( "首の傾き" )]
        public float neck_bend_ = 0.0f;
        [Header( "目線追従対象" )]
        public LookState eye_state_ = LookState.Nothing;
		//どちらかだけ使う。(どっちでもいいようにしているが..)
		[Header( "Angleの場合の指定[水平：垂直]" )]
        public Vector2 target_angle_ = Vector2.zero;
        [Header( "目線Angleの場合の指定[水平：垂直]" )]
        public Vector2 target_eye_angle_ = Vector2.zero;
    }

    /// <summary>
    /// チーク設定の指定
    /// </summary>
    [Serializable]
	public class CheekData : StateDataBase {
        [Header( "表情チークのオン" )]
        public bool cheek_enable_ = false;
    }

    /// <summary>
    /// A relative weight set in the Inspector; nothing in this class normalizes it against other
    /// patterns.
    /// </summary>
    [Header( "パタ-ン抽選時の重さ" )]
    public int probability_ratio;
    [Header( "ステートの終了時間※秒" )]
    public float state_end_time_;
    /// <summary>
    /// Per the header, an end time of 5 with a random add of 2 ends the state somewhere between 5
    /// and 7 seconds.
    /// </summary>
    [Header( "終了時間の揺らぎ※秒　　終了時間 + ( 0秒 ~ 終了時間の揺らぎ )" )]
    public float state_random_add_time_;

    /// <summary>
    /// Each list starts empty rather than null, so a pattern with no entries of a kind can be
    /// iterated without a null check.
    /// </summary>
    [Header( "表情指定" )]
    public List<FacialData> facial_data_list_ = new List<FacialData>();
    
    [Header( "モーション遷移指定" )]
    [Space(5)]
    public List<MotionData> motion_data_list_ = new List<MotionData>();
    
    [Header( "エモーショナルアイコン表示指定" )]
    [Space(5)]
    public List<EmotionalData> emotional_data_list_ = new List<EmotionalData>();

    [Header( "視線追従指定" )]
    [Space(5)]
    public List<LookData> lookat_data_list_ = new List<LookData>();
    
    [Header( "チーク設定指定" )]
    [Space(5)]
    public List<CheekData> cheek_data_list_ = new List<CheekData>();
}
