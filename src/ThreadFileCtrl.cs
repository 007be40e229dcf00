using UnityEngine;

/// <summary>
/// Orders file work (downloaded assets, save data, movies). The folder and the file name are
/// joined as a path. The work runs when it is ordered.
/// </summary>
public class ThreadFileCtrl : MonoBehaviour
{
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
}
