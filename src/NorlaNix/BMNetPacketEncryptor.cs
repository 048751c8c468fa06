/*
 * Two separate ciphers live here. ACECryptor turns UTF-8 strings into Base64 AES (Rijndael, CBC,
 * PKCS7) text and back, building a fresh cipher object on every call. XORCryptor changes packet
 * bytes in place. Encryptor wraps one ICryptor, and its shared INSTANCE is what TCPClientSocket
 * calls on secured packet bodies: before taking the CRC in Send, and after checking it in Receive.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace NorlaNix
{
	// 전송 데이터 Byte Array를 Encrypt 하는 Crypto Utility Class
	public class ACECryptor
	{
		/// <summary>
		/// The UTF-8 key must come to 16, 24 or 32 bytes, or setting Key throws. The padded
		/// ciphertext is returned as Base64, so 5 bytes of text become one 16-byte block and 24
		/// Base64 characters.
		/// </summary>
		public static string Encrypt(string data, string key)
		{
			byte[] keyArray = Encoding.UTF8.GetBytes(key);
			byte[] toEncryptArray = Encoding.UTF8.GetBytes(data);

			using (RijndaelManaged rDel = new RijndaelManaged())
			{
				rDel.Key = keyArray;
				rDel.Mode = System.Security.Cryptography.CipherMode.CBC;
				rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
				rDel.IV = new byte[16];

				using (ICryptoTransform cTransform = rDel.CreateEncryptor())
				{
					byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
					return Convert.ToBase64String(resultArray, 0, resultArray.Length);
				}
			}
		}

		/// <summary>
		/// Reverses Encrypt only when the key and the IV built below are the same. Text that is not
		/// Base64 throws FormatException, and a wrong key usually fails at padding removal.
		/// </summary>
		public static string Decrypt(string data, string key)
		{
			byte[] keyArray = Encoding.UTF8.GetBytes(key);
			byte[] toDecryptArray = Convert.FromBase64String(data);

			using (RijndaelManaged rDel = new RijndaelManaged())
			{
				rDel.Key = keyArray;
				rDel.Mode = System.Security.Cryptography.CipherMode.CBC;
				rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
				rDel.IV = new byte[16];

				using (ICryptoTransform cTransform = rDel.CreateDecryptor())
				{
					byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
					return Encoding.UTF8.GetString(resultArray);
				}
			}
		}

		/// <summary>
		/// Joins the strings with no separator before encrypting, so {"ab","cd"} encrypts as
		/// "abcd"; DecryptArray can split this back only into fixed-width pieces.
		/// </summary>
		public static string EncryptArray(string[] arrData, string key)
		{
			byte[] keyArray = Encoding.UTF8.GetBytes(key);

			StringBuilder toEncryptStr = new StringBuilder();
			foreach (string strTmp in arrData)
				toEncryptStr.Append(strTmp);

			byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncryptStr.ToString());

			using (RijndaelManaged rDel = new RijndaelManaged())
			{
				rDel.Key = keyArray;
				rDel.Mode = System.Security.Cryptography.CipherMode.CBC;
				rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
				rDel.IV = new byte[16];

				using (ICryptoTransform cTransform = rDel.CreateEncryptor())
				{
					byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

					return Convert.ToBase64String(resultArray, 0, resultArray.Length);
				}
			}
		}

		public static string[] DecryptArray(string data, string key, int nOneObjLen)
		{
			List<string> decByte = new List<string>();
			string strTmp = Decrypt(data, key);

			// A zero or negative width returns the whole decrypted text as a single element.
			if (nOneObjLen <= 0)
			{
				decByte.Add(strTmp);
				return decByte.ToArray();
			}

			int nLen = strTmp.Length;
			// Cuts the text into nOneObjLen-character pieces. "abcdefg" with width 3 gives "abc",
			// "def" and "g": Math.Min shrinks the width only for the short last piece, and that
			// step also ends the loop.
			for (int i = 0; i < nLen; i += nOneObjLen)
			{
				nOneObjLen = Math.Min((nLen - i), nOneObjLen);
				decByte.Add(strTmp.Substring(i, nOneObjLen));
			}

			return decByte.ToArray();
		}
	}

	/// <summary>
	/// Data Encryption Algorithm : XOR
	/// </summary>
	public class XORCryptor : ICryptor
	{
		/// <summary>
		/// Only the low 8 bits of this key take part, since each XOR result is cast to byte.
		/// </summary>
		static uint ENCRYPTION_KEY = 2948064217;
		
		/// <summary>
		/// Data Encryption method
		/// </summary>
		public bool Encrypt(ref byte[] data, int length)
		{
			// Rounds length down to a multiple of 4, then XORs only bytes 0, 4, 8 and so on below
			// that bound. With length 10 the bound becomes 8, so bytes 0 and 4 change and all
			// others stay as they were.
			uint remind = (uint)length % 4;
			length -= (int)remind;
			for (uint index = 0; index < length; index += 4)
			{
				data[index] = (byte)(data[index] ^ ENCRYPTION_KEY);
			}
			return true;
		}
		
		/// <summary>
		/// Data Decryption method
		/// </summary>
		public bool Decrypt(ref byte[] data, int length)
		{
			// XOR undoes itself, so this loop is the same as Encrypt's and restores exactly the
			// bytes that Encrypt changed.
			uint remind = (uint)length % 4;
			length -= (int)remind;
			for (uint index = 0; index < length; index += 4)
			{
				data[index] = (byte)(data[index] ^ ENCRYPTION_KEY);
			}
			return true;
		}
	}


	/// <summary>
	/// Network Packet data Encryptor class
	/// </summary>
	public class Encryptor
	{
		private ICryptor m_cryptor;
		
		public static Encryptor INSTANCE = new Encryptor();
		
		/// <summary>
		/// Constructor
		/// </summary>
		public Encryptor()
		{
			// m_cryptor is always null when the constructor runs, so every Encryptor uses a
			// XORCryptor.
			if (m_cryptor == null) m_cryptor = new XORCryptor();
		}
		
		/// <summary>
		/// Data Encryption method
		/// </summary>
		public bool Encrypt(ref byte[] data, int length)
		{
			return m_cryptor.Encrypt(ref data, length);
		}
		
		/// <summary>
		/// Data Decryption method
		/// </summary>
		public bool Decrypt(ref byte[] data, int length)
		{
			return m_cryptor.Decrypt(ref data, length);
		}
	}

}
