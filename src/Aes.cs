using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES in CBC mode with PKCS7 padding, keyed by UTF-8 key and IV strings. Encrypt gives Base64.
/// </summary>
public class Aes
{
	private byte[] m_Key;
	private byte[] m_IV;

	public Aes(string _strKey, string _strIV)
	{
		m_Key = Encoding.UTF8.GetBytes(_strKey);
		m_IV = Encoding.UTF8.GetBytes(_strIV);
	}

	public string Encrypt(string _strData)
	{
		byte[] data = Encoding.UTF8.GetBytes(_strData);
		using (System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create())
		{
			aes.Key = m_Key;
			aes.IV = m_IV;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				byte[] result = encryptor.TransformFinalBlock(data, 0, data.Length);
				return Convert.ToBase64String(result);
			}
		}
	}
}
