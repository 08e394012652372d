/*
 * Both methods make the AES key as the SHA-256 of the key string's UTF-8 bytes and use CBC mode.
 * Encrypt puts the IV in front of the cipher text, and Decrypt reads it back from there. Neither
 * method throws: any exception is logged and an empty string is returned.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MacMBoxExport
{
	// The config file's cipher: AES keyed from the key string, each entry one Base64 line of IV and cipher text.
	public static class Security
	{
		public static string Encrypt(string strText, string strKey)
		{
			try
			{
				using (Aes aes = Aes.Create())
				{
					aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(strKey));
					// Aes.Create gives a fresh random IV, so equal texts encrypt differently each
					// time.
					byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(strText), aes.IV);
					byte[] output = new byte[aes.IV.Length + cipher.Length];
					aes.IV.CopyTo(output, 0);
					cipher.CopyTo(output, aes.IV.Length);
					return Convert.ToBase64String(output);
				}
			}
			catch (Exception ex)
			{
				string strException = string.Format("{0} exception caught", ex);
				Log.WriteErrorLog(" " + strException + " in SEC.ENC01");
				return "";
			}
		}

		public static string Decrypt(string strText, string strKey)
		{
			try
			{
				byte[] input = Convert.FromBase64String(strText);
				using (Aes aes = Aes.Create())
				{
					aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(strKey));
					// With AES's 128-bit block, the first 16 bytes are the IV.
					int iIVLength = aes.BlockSize / 8;
					return Encoding.UTF8.GetString(aes.DecryptCbc(input.AsSpan(iIVLength), input.AsSpan(0, iIVLength)));
				}
			}
			catch (Exception ex)
			{
				string strException = string.Format("{0} exception caught", ex);
				Log.WriteErrorLog(" " + strException + " in SEC.DEC01");
				return "";
			}
		}
	}
}
