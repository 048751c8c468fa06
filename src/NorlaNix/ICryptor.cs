/*
 * Defines a contract for encrypting and decrypting byte buffers, with success returned as a bool.
 */
using System.Security.Cryptography;


namespace NorlaNix {
	public interface ICryptor
	{
		/// <summary>
		/// Because data is passed by ref, an implementation may hand back a different array.
		/// </summary>
		bool Encrypt(ref byte[] data, int length);
		bool Decrypt(ref byte[] data, int lentgth);		
	}
}
