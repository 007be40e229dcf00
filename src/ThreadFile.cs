using System;
using System.IO;

/// <summary>
/// One file task: read or write bytes or text, or delete. Reading a missing file ends with empty
/// text and no bytes; any failure is logged and kept in error.
/// </summary>
public class ThreadFile
{
	private bool is_end_ = false;
	private string path_ = string.Empty;
	private string text_ = string.Empty;
	private byte[] bytes_ = null;
	private Exception error_ = null;

	public ThreadFile(string in_path, string in_file_name)
	{
		path_ = Path.Combine(in_path ?? string.Empty, in_file_name ?? string.Empty);
	}

	public bool is_end { get { return is_end_; } }

	/// <summary>Full path of the file.</summary>
	public string path { get { return path_; } }

	public string text { get { return text_; } }

	public byte[] bytes { get { return bytes_; } }

	public Exception error { get { return error_; } }

	public bool is_error { get { return error_ != null; } }

	public void RunReadBytes()
	{
		Run(() => {
			if (File.Exists(path_)) {
				bytes_ = File.ReadAllBytes(path_);
			} else {
				bytes_ = new byte[0];
			}
		});
	}

	public void RunReadText()
	{
		Run(() => {
			text_ = File.Exists(path_) ? File.ReadAllText(path_) : string.Empty;
		});
	}

	public void RunWriteBytes(byte[] in_bytes)
	{
		Run(() => {
			CreateFolder();
			File.WriteAllBytes(path_, in_bytes ?? new byte[0]);
		});
	}

	public void RunWriteText(string in_text)
	{
		Run(() => {
			CreateFolder();
			File.WriteAllText(path_, in_text ?? string.Empty);
		});
	}

	public void RunDelete()
	{
		Run(() => {
			if (File.Exists(path_)) {
				File.Delete(path_);
			}
		});
	}

	private void CreateFolder()
	{
		string folder = Path.GetDirectoryName(path_);
		if (!string.IsNullOrEmpty(folder)) {
			Directory.CreateDirectory(folder);
		}
	}

	private void Run(Action in_work)
	{
		try {
			in_work();
		} catch (Exception e) {
			error_ = e;
			UnityEngine.Debug.LogWarning("ThreadFile: " + path_ + ": " + e.Message);
		}
		is_end_ = true;
	}
}
