namespace EncryptionMethods
{
	using System.Security.Cryptography;
	
	
	public static class Encryption
	{
		private const int key_     = 1253385845;

		// decryption (encryption is the same operation).
		public static int encrypt( this int var){
			// XOR with the same key is its own inverse, so encrypt and decrypt are interchangeable
			// and applying either twice restores the value.
			int result = var^key_;
			return result;
		}
		
		public static int decrypt( this int var){
			int result = var^key_;
			return result;
		}

		/// <summary>
		/// Encodes text for the data files (UtilityIO): each UTF-8 byte XOR the key's bytes, in Base64.
		/// </summary>
		public static string EncryptString( string text ){
			return System.Convert.ToBase64String( XorKey( System.Text.Encoding.UTF8.GetBytes( text ) ) );
		}

		/// <summary>
		/// Reverses EncryptString.
		/// </summary>
		public static string DecryptString( string text ){
			return System.Text.Encoding.UTF8.GetString( XorKey( System.Convert.FromBase64String( text ) ) );
		}

		private static byte[] XorKey( byte[] data ){
			byte[] key = System.BitConverter.GetBytes( key_ );
			for( int i = 0; i < data.Length; i++ ){
				data[i] ^= key[i % key.Length];
			}
			return data;
		}
	}
}
