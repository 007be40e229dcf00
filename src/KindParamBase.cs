/*
 * A ScriptableObject asset holding a skill list and a lookup into it by instance ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class KindParamBase : ScriptableObject
{
	[Header("スキル一覧")]
	public List<MotionParam> skill_list_ = new List<MotionParam>();

	/// <summary>
	/// インスタンスIDからスキルを取得
	/// </summary>
	public MotionParam GetMotionParam(int id)
	{
		// Find returns the first match in list order, or the type's default value when no entry
		// matches.
		MotionParam motion = skill_list_.Find(_s => _s.instance_id == id);
		return motion;
	}
}
