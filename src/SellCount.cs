/*
 * Holds a sell count and, each time it is set, shows it on the label as count/10.
 */
using UnityEngine;

/// <summary>
/// 売却用カウントクラス
/// </summary>
public class SellCount : MonoBehaviour
{
	[SerializeField] private ExternalizedUILabel label_ = null;
	private int count_ = 0;
	public int count
	{
		get { return count_; }
		set
		{
			count_ = value;
			UpdateLabel(count_);
		}
	}

	private void UpdateLabel(int count)
	{
		//カウントボックスの表示を最大10で固定する
		string format = count < 10 ? "{0}/10" : "[FF1F1FFF]{0}[-]/10";
		label_.text = string.Format(format, count);
	}
}
