/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, 256-bit blocks and PKCS7 padding, using
 * the password's UTF-8 bytes directly as the key. Encrypt returns "ciphertext|iv", both Base64,
 * with a fresh IV on every call; Decrypt splits that packet and reverses the steps.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class Cryptography {
	public static string Encrypt(string data, string password) {
		var encoding = new UTF8Encoding();
		var rijndaelManaged = new RijndaelManaged {
			Padding = PaddingMode.PKCS7,
			Mode = CipherMode.CBC,
			KeySize = 256,
			BlockSize = 256,
			Key = encoding.GetBytes(password)
		};

		// Use CBC, so generate a new Iv
		rijndaelManaged.GenerateIV();
		// Create encryptor
		var transform = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);

		// Encrypt data
		var memoryStream = new MemoryStream();
		// The writer must be disposed before memoryStream is read, because closing the
		// CryptoStream writes the final padded block.
		using (var cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
		using (var streamWriter = new StreamWriter(cryptoStream)) {
			streamWriter.Write(data);
		}

		string encrypted = Convert.ToBase64String(memoryStream.ToArray());
		string iv = Convert.ToBase64String(rijndaelManaged.IV);
		return encrypted + "|" + iv;
	}

	public static string Decrypt(string dataAndIvString, string password) {
		// Base64 never contains '|', so the first part is the ciphertext and the second the IV;
		// input without '|' throws here, outside the catch below.
		var dataAndIvPacket = dataAndIvString.Split('|');
		string data = dataAndIvPacket[0];
		string iv = dataAndIvPacket[1];

		return Decrypt(password, data, iv);
	}

	private static string Decrypt(string key, string data, string iv) {
		try {
			string result;
			byte[] dataArray = Convert.FromBase64String(data);
			byte[] ivArray = Convert.FromBase64String(iv);
			UTF8Encoding encoding = new UTF8Encoding();
			byte[] keyArray = encoding.GetBytes(key);

			using (RijndaelManaged rijndaelManaged = new RijndaelManaged()) {
				try {
					rijndaelManaged.Padding = PaddingMode.PKCS7;
					rijndaelManaged.Mode = CipherMode.CBC;
					rijndaelManaged.KeySize = 256;
					rijndaelManaged.BlockSize = 256;
					rijndaelManaged.Key = keyArray;
					rijndaelManaged.IV = ivArray;

					using (MemoryStream memoryStream = new MemoryStream(dataArray))
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndaelManaged.CreateDecryptor(keyArray, ivArray), CryptoStreamMode.Read))
					using (StreamReader streamReader = new StreamReader(cryptoStream)) {
						result = streamReader.ReadToEnd();
					}
				} finally {
					rijndaelManaged.Clear();
				}
			}

			return result;
		} catch (Exception) {
			return string.Empty;
		}
	}
}
