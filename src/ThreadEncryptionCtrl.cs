using UnityEngine;

/// <summary>
/// Orders encryption work for the API layer (WebClient.Encryption polls the returned task).
/// The work runs when it is ordered.
/// </summary>
public class ThreadEncryptionCtrl : MonoBehaviour
{
	public ThreadEncryption EncryptionEncrypt(string in_text, string in_key, string in_vi)
	{
		ThreadEncryption task = new ThreadEncryption();
		task.RunEncrypt(in_text, in_key, in_vi);
		return task;
	}

	public ThreadEncryption EncryptionDecrypt(byte[] in_data, string in_key, string in_vi)
	{
		ThreadEncryption task = new ThreadEncryption();
		task.RunDecrypt(in_data, in_key, in_vi);
		return task;
	}
}
