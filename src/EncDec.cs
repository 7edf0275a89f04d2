using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ExplorerClientApplication
{
	// AES con la chiave ricavata dalla password; il risultato (IV + testo cifrato) in Base64
	class EncDec
	{
		private static readonly byte[] sale = Encoding.ASCII.GetBytes("ExplorerClient4");

		private static Rijndael Cifrario(string password)
		{
			Rijndael alg = Rijndael.Create();
			// PBKDF2 with a fixed salt and 1000 iterations, taking 32 bytes, so AES-256. The same
			// password always gives the same key. Encrypt draws a fresh IV, so equal texts encrypt
			// differently.
			alg.Key = new Rfc2898DeriveBytes(password, sale, 1000).GetBytes(32);
			return alg;
		}

		public static string Encrypt(string clearText, string password)
		{
			using (Rijndael alg = Cifrario(password))
			{
				alg.GenerateIV();
				byte[] dati = Encoding.UTF8.GetBytes(clearText);
				byte[] cifrati = alg.CreateEncryptor().TransformFinalBlock(dati, 0, dati.Length);
				byte[] tutto = new byte[alg.IV.Length + cifrati.Length];
				alg.IV.CopyTo(tutto, 0);
				cifrati.CopyTo(tutto, alg.IV.Length);
				return Convert.ToBase64String(tutto);
			}
		}

		public static string Decrypt(string cipherText, string password)
		{
			byte[] tutto = Convert.FromBase64String(cipherText);
			using (Rijndael alg = Cifrario(password))
			{
				// BlockSize/8 is 16 bytes for the default 128-bit block, the same length Encrypt
				// puts in front. Input shorter than that makes Array.Copy throw.
				byte[] iv = new byte[alg.BlockSize / 8];
				Array.Copy(tutto, iv, iv.Length);
				alg.IV = iv;
				byte[] chiari = alg.CreateDecryptor().TransformFinalBlock(tutto, iv.Length, tutto.Length - iv.Length);
				return Encoding.UTF8.GetString(chiari);
			}
		}
	}
}
