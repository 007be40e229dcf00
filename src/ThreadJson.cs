using System;
using LitJson;

/// <summary>
/// One JSON task: text to an object (data) or an object to text (text), through LitJson.
/// A failed parse ends with data left at its default and the error set.
/// </summary>
public class ThreadJson<T>
{
	private bool is_end_ = false;
	private T data_ = default(T);
	private string text_ = string.Empty;
	private Exception error_ = null;

	public bool is_end { get { return is_end_; } }

	public T data { get { return data_; } }

	public string text { get { return text_; } }

	public Exception error { get { return error_; } }

	public void RunParse(string in_text)
	{
		try {
			data_ = JsonMapper.ToObject<T>(in_text);
			text_ = in_text;
		} catch (Exception e) {
			error_ = e;
			UnityEngine.Debug.LogWarning("ThreadJson: parse of " + typeof(T).Name + " failed: " + e.GetBaseException().Message);
		}
		is_end_ = true;
	}

	public void RunToJson(T in_data)
	{
		try {
			data_ = in_data;
			text_ = JsonMapper.ToJson(in_data);
		} catch (Exception e) {
			error_ = e;
			UnityEngine.Debug.LogWarning("ThreadJson: write failed: " + e.Message);
		}
		is_end_ = true;
	}
}
