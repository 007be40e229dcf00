using System;

/// <summary>
/// One encryption or decryption task (AES-128-CBC, see WebClient.Encryption). is_end turns true
/// when the result is ready; a failed task ends with an empty result and its error set.
/// </summary>
public class ThreadEncryption
{
	private bool is_end_ = false;
	private string out_encrypt_text_ = string.Empty;
	private string out_decrypt_text_ = string.Empty;
	private Exception error_ = null;

	public bool is_end { get { return is_end_; } }

	/// <summary>Encrypted text (Base64) of an encryption task.</summary>
	public string out_encrypt_text { get { return out_encrypt_text_; } }

	/// <summary>Plain text of a decryption task.</summary>
	public string out_decrypt_text { get { return out_decrypt_text_; } }

	public Exception error { get { return error_; } }

	public void RunEncrypt(string in_text, string in_key, string in_vi)
	{
		try {
			out_encrypt_text_ = WebClient.Encryption.EncodeRJ128(in_key, in_vi, in_text);
		} catch (Exception e) {
			error_ = e;
			UnityEngine.Debug.LogWarning("ThreadEncryption: encrypt failed: " + e.Message);
		}
		is_end_ = true;
	}

	public void RunDecrypt(byte[] in_data, string in_key, string in_vi)
	{
		try {
			out_decrypt_text_ = WebClient.Encryption.DecryptRJ128(in_key, in_vi, in_data);
		} catch (Exception e) {
			error_ = e;
			UnityEngine.Debug.LogWarning("ThreadEncryption: decrypt failed: " + e.Message);
		}
		is_end_ = true;
	}
}
