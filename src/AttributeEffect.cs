using UnityEngine;

/// <summary>
/// 属性ヒットエフェクト: the hit effect of one attribute, by how the attribute fares against the
/// target.
/// </summary>
[System.Serializable]
public class AttributeEffect
{
	[Header("有利")]
	public GameObject GoodEffect;
	[Header("通常")]
	public GameObject NormalEffect;
	[Header("不利")]
	public GameObject BadEffect;
}
