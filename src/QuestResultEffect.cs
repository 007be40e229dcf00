/*
 * Writes one character of the text into each label, in order; shorter text throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestResultEffect : MonoBehaviour
{
	[SerializeField] private List<UILabel> label_list_ = new List<UILabel>();
	public void setText(string in_text)
	{
		int no = 0;
		foreach (UILabel label in label_list_)
		{
			label.text = in_text.Substring(no, 1);
			no++;
		}
	}
}
