/*
 * Handles the encoding and cipher layer for API traffic. Decode turns a reply into text: URL-safe
 * Base64 is mapped back and decoded, compressed data is unpacked, and encrypted data is decrypted
 * on a worker through ThreadEncryptionCtrl while a GameSystem coroutine waits. Encode runs the
 * same worker path for outgoing text. Results land in result_text, and is_encoding and is_decoding
 * turn false when each operation finishes. EncodeRJ128 and DecryptRJ128 are static Rijndael
 * helpers using a 128-bit key and block in CBC mode.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Ionic.Zlib;
using UnityEngine;
using LitJson;

using System.Collections;

namespace WebClient
{
	public class Encryption
	{
		public const string ENCRYPT_KEY = "YOUR_ENCRYPT_KEY";
		public const string ENCRYPT_VI  = "YOUR_ENCRYPT_VI_";
		const string ENC = "UTF-8";
		/// <summary>
		/// Both flags start true and are only ever cleared, so each one reports completion of the
		/// first encode or decode on this instance only.
		/// </summary>
		private bool is_encoding_ = true;
		private bool is_decoding_ = true;
		private string result_text_ = string.Empty;

		public bool is_encoding {get{return is_encoding_;}}
		public bool is_decoding {get{return is_decoding_;}}
		public string result_text {get{return result_text_;}}
		public void Encode (string str)
		{
			GameSystem gs = GameSystem.instance;
			gs.StartCoroutine(StartEncodeResponse(ENCRYPT_KEY, ENCRYPT_VI, str));
        }

		public void Decode (string str, string key, string vi, bool is_encryption)
		{
			Byte[] data = System.Convert.FromBase64String(UrlSafe(str));
			// If the first two bytes match this signature, the data is treated as compressed and
			// unpacked first.
			if( data[0] == (Byte)31 && data[1] ==  (Byte)139  ) 
			{
				data = DeCompression(data);
			}
			if ( is_encryption  ){
				GameSystem gs = GameSystem.instance;
				gs.StartCoroutine(StartDecodeResponse(key, vi, data));
			}else{
				// Unencrypted replies finish synchronously: the text and the flag are set before
				// Decode returns.
				result_text_ = System.Text.Encoding.UTF8.GetString(data);
				is_decoding_ = false;
			}
		}

        public static string UrlSafe(string str) {
            // Maps '_', '-' and '.' to '+', '/' and '=', so "ab-_." becomes "ab/+=", which
            // Convert.FromBase64String accepts.
            str = str.Replace('_','+');
            str = str.Replace('-','/');
            str = str.Replace('.','=');
            return (str);
        }

        public byte[] DeCompression(byte[]  byteData)
        {
            Byte[] decmp_strWeekData = Ionic.Zlib.GZipStream.UncompressBuffer(byteData);
            // The unpacked bytes are themselves URL-safe Base64 text, so a second Base64 decode
            // yields the payload.
            String decmp_sBase64Data = System.Text.Encoding.UTF8.GetString(decmp_strWeekData);
            decmp_sBase64Data = UrlSafe(decmp_sBase64Data);
            Byte[] dec_strWeekData = System.Convert.FromBase64String(decmp_sBase64Data);

            return dec_strWeekData;
        }

		public static string EncodeRJ128(string prm_key, string prm_iv, string text)
		{
			// Key and IV are used as their UTF-8 bytes; 16 ASCII characters each give the 128 bits
			// the cipher is configured for.
			Byte[] byteKey = System.Text.Encoding.UTF8.GetBytes(prm_key);// 128bit LEN 16
			Byte[] newIV   = System.Text.Encoding.UTF8.GetBytes(prm_iv) ;// 128bit LEN 16
			string encrypto = null;
			// Zero padding fills out the last 16-byte block with zero bytes, which DecryptRJ128
			// later strips with TrimEnd.
			RijndaelManaged rijndaelManaged = new RijndaelManaged
			       { Padding = PaddingMode.Zeros, Mode = CipherMode.CBC, KeySize = 128, BlockSize = 128 };
			MemoryStream memoryStream = new MemoryStream();
			using (CryptoStream cryptoStream = new CryptoStream
			       (memoryStream, rijndaelManaged.CreateEncryptor(byteKey, newIV), CryptoStreamMode.Write))
			{
				using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
				{
					streamWriter.Write(text);
					streamWriter.Close();
				}
				cryptoStream.Close();
			}

			//! Encord 
			Byte[] byteEncryption = memoryStream.ToArray();
			encrypto = Convert.ToBase64String( byteEncryption );
			memoryStream.Close();
			return UrlSafe(encrypto) ;
		}

		public static string DecryptRJ128(string prm_key, string prm_iv, Byte[] sEncrypted)
		{
			// The cipher removes no padding here, so the input length must be a multiple of 16,
			// and the trailing zeros are trimmed from the text instead.
			RijndaelManaged rijndaelManaged = new RijndaelManaged
				
			{ Padding = PaddingMode.None, Mode = CipherMode.CBC, KeySize = 128, BlockSize = 128 };
			
			Byte[] byteKey = System.Text.Encoding.UTF8.GetBytes(prm_key);// 128bit LEN 16
			Byte[] newIV = System.Text.Encoding.UTF8.GetBytes(prm_iv);// 128bit LEN 16
			
			using (ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(byteKey, newIV))
			{
				Byte[] groundPlainText = new Byte[sEncrypted.Length];
				MemoryStream msDecrypt = new MemoryStream(sEncrypted);
				using (CryptoStream crypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
				{
					// Reads into a buffer as long as the ciphertext; any bytes left over stay zero
					// and disappear in the trim below.
					crypt.Read(groundPlainText, 0, groundPlainText.Length);
				}
				
				decryptor.Dispose();
				
				string strDecrypt = System.Text.Encoding.UTF8.GetString(groundPlainText);
				string retString = strDecrypt.TrimEnd(new Char[]{'\0'});
				return retString;
			}
		}

		private IEnumerator StartEncodeResponse(string key, string vi, string text)
		{
			ThreadEncryptionCtrl thread_control = GameSystem.instance.thread_api_encryption_ctrl;
			ThreadEncryption thread_encryption = thread_control.EncryptionEncrypt(text, ENCRYPT_KEY, ENCRYPT_VI);

			// Polls the worker's is_end once per frame, then publishes the text and clears the
			// flag.
			while (true) {
				if (thread_encryption.is_end) {
					break;
				}
				yield return null;
			}

			result_text_ = thread_encryption.out_encrypt_text;
			is_encoding_=false;

		}


		private IEnumerator StartDecodeResponse(string key, string vi, byte[] enc_byte)
		{
			ThreadEncryptionCtrl thread_control = GameSystem.instance.thread_api_encryption_ctrl;
			ThreadEncryption thread_encryption = thread_control.EncryptionDecrypt(enc_byte, key, vi);

			while (true) {
				if (thread_encryption.is_end) {
					break;
				}
				yield return null;
			}

			result_text_ = thread_encryption.out_decrypt_text;
			is_decoding_ = false;
		}
	}
}
