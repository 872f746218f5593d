/*
 * Encrypts and decrypts strings with Rijndael (AES), producing and accepting Base64 text. Both
 * directions build the key and IV from the caller's key string joined with the device's unique
 * identifier, so output can only be decrypted with the same key string on the same device. One
 * lazily created algorithm instance serves every call, and each call overwrites its Key and IV
 * before it creates a transform.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

public class Crypt
{
	static private SymmetricAlgorithm cryptoService;
	static private SymmetricAlgorithm mobjCryptoService {
		get {
			if (cryptoService == null) {
				cryptoService = new RijndaelManaged();
			}
			return cryptoService;
		}
	}

	/// <summary>
	/// 获取密钥
	/// </summary>
	public static byte[] GetLegalKey(string key) {
		string sTemp = key + SystemInfo.deviceUniqueIdentifier;
		// GenerateKey is called only to learn the key size in bytes (32 for a default
		// RijndaelManaged); Encrypt and Decrypt replace the random key with this method's result.
		mobjCryptoService.GenerateKey();
		byte[] bytTemp = mobjCryptoService.Key;
		int KeyLength = bytTemp.Length;
		// Cuts or space-pads the text to exactly the key length, e.g. a 45-character string is cut
		// to 32 and a 20-character one gets 12 spaces.
		if (sTemp.Length > KeyLength)
			sTemp = sTemp.Substring(0, KeyLength);
		else if (sTemp.Length < KeyLength)
			sTemp = sTemp.PadRight(KeyLength, ' ');
		return ASCIIEncoding.ASCII.GetBytes (sTemp);
	}
	/// <summary>
	/// 获取初始化向量IV
	/// </summary>
	public static byte[] GetLegalIV(string key) {
		string sTemp = key;
		sTemp += SystemInfo.deviceUniqueIdentifier;
		// The IV comes from the same text, cut to the block size (16 bytes by default), so it
		// matches the first 16 bytes of the key.
		mobjCryptoService.GenerateIV ();
		byte[] bytTemp = mobjCryptoService.IV;
		int IVLength = bytTemp.Length;
		if (sTemp.Length > IVLength)
			sTemp = sTemp.Substring(0, IVLength);
		else if (sTemp.Length < IVLength)
			sTemp = sTemp.PadRight(IVLength, ' ');
		return ASCIIEncoding.ASCII.GetBytes (sTemp);
	}

	/// <summary>
	/// 加密字符串
	/// </summary>
	/// <returns>The encrypt.</returns>
	/// <param name="Source">Source.</param>
	public static string Encrypt(string Source,string key = "") {
		byte[] bytIn = UTF8Encoding.UTF8.GetBytes (Source);
		MemoryStream ms = new MemoryStream ();
		mobjCryptoService.Key = GetLegalKey (key);
		mobjCryptoService.IV = GetLegalIV (key);
		ICryptoTransform encrypto = mobjCryptoService.CreateEncryptor();
		CryptoStream cs = new CryptoStream(ms,encrypto,CryptoStreamMode.Write);
		cs.Write (bytIn, 0, bytIn.Length);
		cs.FlushFinalBlock ();
		ms.Close ();
		byte[] bytOut= ms.ToArray();
		return Convert.ToBase64String (bytOut);
	}
	/// <summary>
	/// 解密字符串
	/// </summary>
	/// <returns>The decrypt.</returns>
	/// <param name="Source">Source.</param>
	public static string Decrypt(string Source,string key = "")
	{
		byte[] bytIn = Convert.FromBase64String (Source);
		MemoryStream ms = new MemoryStream (bytIn, 0, bytIn.Length);
		mobjCryptoService.Key = GetLegalKey (key);
		mobjCryptoService.IV = GetLegalIV (key);
		ICryptoTransform encrypto = mobjCryptoService.CreateDecryptor();
		CryptoStream cs = new CryptoStream (ms,encrypto,CryptoStreamMode.Read);
		StreamReader sr = new StreamReader (cs);
		string strOut = sr.ReadToEnd();
		return strOut;
	}
}
