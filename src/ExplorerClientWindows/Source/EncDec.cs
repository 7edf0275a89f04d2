using System;

namespace ExplorerClientApplication
{
	class EncDec
	{
		public static string Encrypt(string clearText, string password) { throw new NotImplementedException(); }
		public static string Decrypt(string cipherText, string password) { throw new NotImplementedException(); }
	}
}
