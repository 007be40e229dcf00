using UnityEngine;

/// <summary>
/// A localised label and its text key: SetData shows the key's text with the values put in
/// ({0}, {1}...), SetFixedKey shows a given text as it is.
/// </summary>
public class LocalizerTextkeyPair : MonoBehaviour
{
	[SerializeField, HideInInspector]
	private LocalizeUILabel localizer_;

	[SerializeField]
	private string text_key_ = string.Empty;

	public LocalizeUILabel localizer
	{
		get
		{
			if (localizer_ == null) localizer_ = GetComponent<LocalizeUILabel>();
			return localizer_;
		}
	}

	public string text_key
	{
		get { return text_key_; }
		set { text_key_ = value; }
	}

	public void SetData(params object[] values)
	{
		LocalizeUILabel l = localizer;
		if (l == null) return;
		string[] texts = new string[values != null ? values.Length : 0];
		for (int i = 0; i < texts.Length; i++) texts[i] = values[i] != null ? values[i].ToString() : string.Empty;
		l.Key = text_key_;
		l.InsertText = texts;
	}

	public void SetFixedKey(string text)
	{
		LocalizeUILabel l = localizer;
		if (l != null) l.SetText(text);
	}
}
