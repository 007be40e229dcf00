using UnityEngine;

/// <summary>
/// Orders JSON work (save data, version data). The work runs when it is ordered.
/// </summary>
public class ThreadJsonCtrl : MonoBehaviour
{
	/// <summary>Parses text into a T.</summary>
	public ThreadJson<T> JsonParse<T>(string in_text)
	{
		ThreadJson<T> task = new ThreadJson<T>();
		task.RunParse(in_text);
		return task;
	}

	/// <summary>Writes a T as JSON text.</summary>
	public ThreadJson<T> ToJsonParse<T>(T in_data)
	{
		ThreadJson<T> task = new ThreadJson<T>();
		task.RunToJson(in_data);
		return task;
	}
}
