/*
 * Serializable container whose list_ holds the skill attack entries DictionaryDataSkillAttack
 * fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DictionaryParamSkillAttack
{
	[SerializeField]
	public List<MotionAttackData> list_ = new List<MotionAttackData>();
}
