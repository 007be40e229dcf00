// Stand-in for the game's server: the wire encoding (AES-128-CBC with zero padding, Base64, gzip) of requests and answers.
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// Requests come as Base64 of AES-128-CBC (zero padded) JSON, encrypted with the public key and IV.
	/// Answers are the 7-character prefix ("PUBLIC=" or "PRIVATE") and url-safe Base64 of the AES bytes,
	/// optionally gzipped: then the Base64 is of the gzip of the Base64 text of the AES bytes.
	/// </summary>
	public static class Wire
	{
		public const string PublicKey = "YOUR_ENCRYPT_KEY";
		public const string PublicIV = "YOUR_ENCRYPT_VI_";
		/// <summary>The IV the client uses with the key that user/login hands out.</summary>
		public const string PrivateIV = "dweYi28pUTE8UWUy";
		/// <summary>Answers whose Base64 text is longer than this are gzipped.</summary>
		public const int GzipThreshold = 4096;

		/// <summary>Reads the `param` field of a request: the JSON text it carries.</summary>
		public static string DecodeRequest(string param)
		{
			// A '+' sent unescaped in a form reads back as a space.
			string text = param.Trim().Replace(' ', '+');
			byte[] data = Convert.FromBase64String(UrlSafe(text));
			return Decrypt(data, PublicKey, PublicIV);
		}

		/// <summary>Builds the body of an answer: prefix and payload, encrypted with the given key and IV.</summary>
		public static string EncodeAnswer(string json, bool isPrivate, string key)
		{
			byte[] encrypted = isPrivate ? Encrypt(json, key, PrivateIV) : Encrypt(json, PublicKey, PublicIV);
			string payload = ToUrlSafe(Convert.ToBase64String(encrypted));
			// The client takes bytes that start 1F 8B for gzip, so such cipher text is always gzipped.
			bool looks_gzipped = encrypted.Length > 1 && encrypted[0] == 0x1F && encrypted[1] == 0x8B;
			if (payload.Length > GzipThreshold || looks_gzipped)
			{
				payload = ToUrlSafe(Convert.ToBase64String(Gzip(Encoding.UTF8.GetBytes(payload))));
			}
			return (isPrivate ? "PRIVATE" : "PUBLIC=") + payload;
		}

		/// <summary>AES-128-CBC with zero padding, as the client encrypts.</summary>
		public static byte[] Encrypt(string text, string key, string iv)
		{
			byte[] plain = Encoding.UTF8.GetBytes(text);
			int length = (plain.Length + 15) / 16 * 16;
			if (length == 0) length = 16;
			byte[] padded = new byte[length];
			Buffer.BlockCopy(plain, 0, padded, 0, plain.Length);
			using (Aes aes = Aes.Create())
			{
				aes.Key = Encoding.UTF8.GetBytes(key);
				return aes.EncryptCbc(padded, Encoding.UTF8.GetBytes(iv), PaddingMode.None);
			}
		}

		/// <summary>AES-128-CBC without padding; the trailing zeros are dropped.</summary>
		public static string Decrypt(byte[] data, string key, string iv)
		{
			if (data.Length == 0 || data.Length % 16 != 0)
			{
				throw new FormatException("the parameter is not a whole number of AES blocks");
			}
			using (Aes aes = Aes.Create())
			{
				aes.Key = Encoding.UTF8.GetBytes(key);
				byte[] plain = aes.DecryptCbc(data, Encoding.UTF8.GetBytes(iv), PaddingMode.None);
				return Encoding.UTF8.GetString(plain).TrimEnd('\0');
			}
		}

		/// <summary>Url-safe Base64 back to the standard alphabet.</summary>
		public static string UrlSafe(string text)
		{
			return text.Replace('_', '+').Replace('-', '/').Replace('.', '=');
		}

		/// <summary>Standard Base64 to the url-safe alphabet the client reads.</summary>
		public static string ToUrlSafe(string text)
		{
			return text.Replace('+', '_').Replace('/', '-').Replace('=', '.');
		}

		private static byte[] Gzip(byte[] data)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (GZipStream gzip = new GZipStream(output, CompressionLevel.Optimal, true))
				{
					gzip.Write(data, 0, data.Length);
				}
				return output.ToArray();
			}
		}
	}
}
