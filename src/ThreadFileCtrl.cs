using System;
using System.Collections;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// Orders file work (downloaded assets, save data, movies). The folder and the file name are
/// joined as a path. The work runs when it is ordered.
/// </summary>
public class ThreadFileCtrl : MonoBehaviour
{
	static ThreadFileCtrl()
	{
		// An enemy row of the master data is written fields first, so that reading it back sets
		// max_hp_ before the property hp_, whose setter keeps HP within max_hp_.
		JsonMapper.RegisterExporter<BattleParam.CharacterParam>(WriteFieldsFirst);
	}

	/// <summary>
	/// Writes an object as LitJson does (its public fields and readable properties), but the
	/// fields before the properties.
	/// </summary>
	private static void WriteFieldsFirst<T>(T in_data, JsonWriter in_writer)
	{
		in_writer.WriteObjectStart();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			in_writer.WritePropertyName(field.Name);
			JsonMapper.ToJson(field.GetValue(in_data), in_writer);
		}
		foreach (PropertyInfo property in typeof(T).GetProperties())
		{
			if (!property.CanRead || property.GetIndexParameters().Length > 0) continue;
			in_writer.WritePropertyName(property.Name);
			JsonMapper.ToJson(property.GetValue(in_data, null), in_writer);
		}
		in_writer.WriteObjectEnd();
	}

	public ThreadFile FileReadBytes(string in_path, string in_file_name)
	{
		ThreadFile task = new ThreadFile(in_path, in_file_name);
		task.RunReadBytes();
		return task;
	}

	public ThreadFile FileReadText(string in_path, string in_file_name)
	{
		ThreadFile task = new ThreadFile(in_path, in_file_name);
		task.RunReadText();
		return task;
	}

	public ThreadFile FileWriteBytes(string in_path, string in_file_name, byte[] in_bytes)
	{
		ThreadFile task = new ThreadFile(in_path, in_file_name);
		task.RunWriteBytes(in_bytes);
		return task;
	}

	public ThreadFile FileWriteText(string in_path, string in_file_name, string in_text)
	{
		ThreadFile task = new ThreadFile(in_path, in_file_name);
		task.RunWriteText(in_text);
		return task;
	}

	public ThreadFile FileDelete(string in_path, string in_file_name)
	{
		ThreadFile task = new ThreadFile(in_path, in_file_name);
		task.RunDelete();
		return task;
	}

	/// <summary>
	/// Writes in_data as JSON text to the file; text that could not be made leaves no file behind,
	/// so a later read finds no stale data. A coroutine: it ends once the file is written.
	/// </summary>
	public IEnumerator JsonFileWrite<T>(string in_path, string in_file_name, T in_data)
	{
		ThreadJson<T> thread_json = GameSystem.instance.thread_json_ctrl.ToJsonParse<T>(in_data);
		while (!thread_json.is_end)
		{
			yield return null;
		}

		ThreadFile thread_file = (thread_json.error == null)
			? FileWriteText(in_path, in_file_name, thread_json.text)
			: FileDelete(in_path, in_file_name);
		while (!thread_file.is_end)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Reads the file's JSON text and hands on what it holds: null when there is no file (an empty
	/// read) or the text is not a T. A coroutine.
	/// </summary>
	public IEnumerator JsonFileRead<T>(string in_path, string in_file_name, Action<T> on_read) where T : class
	{
		ThreadFile thread_file = FileReadText(in_path, in_file_name);
		while (!thread_file.is_end)
		{
			yield return null;
		}

		T data = null;
		if (!string.IsNullOrEmpty(thread_file.text))
		{
			ThreadJson<T> thread_json = GameSystem.instance.thread_json_ctrl.JsonParse<T>(thread_file.text);
			while (!thread_json.is_end)
			{
				yield return null;
			}
			data = thread_json.data;
		}
		on_read(data);
	}
}
