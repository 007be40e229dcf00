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
	}
}
