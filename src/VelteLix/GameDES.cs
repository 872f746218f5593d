using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VelteLix
{
	/// <summary>
	/// DES加密: encrypts the save files with an 8-character key (the device key from
	/// CommonFunction.getDesDeviceID). The key is also the IV; the text is UTF-8, the cipher text
	/// Base64. Decrypt throws when the text was not made with the same key.
	/// </summary>
	public class GameDES
	{
		private string _key = string.Empty;

		public string Key
		{
			get { return _key; }
			set { _key = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// The key as 8 bytes: longer keys are cut, shorter ones filled with zeros.
		/// </summary>
		private byte[] keyBytes()
		{
			byte[] bytes = new byte[8];
			byte[] src = Encoding.UTF8.GetBytes(_key);
			Array.Copy(src, bytes, Math.Min(src.Length, bytes.Length));
			return bytes;
		}

		public string Encrypt(string text)
		{
			byte[] input = Encoding.UTF8.GetBytes(text == null ? string.Empty : text);
			return Convert.ToBase64String(crypt(input, true));
		}

		public string Decrypt(string text)
		{
			byte[] input = Convert.FromBase64String(text == null ? string.Empty : text.Trim());
			return Encoding.UTF8.GetString(crypt(input, false));
		}

		private byte[] crypt(byte[] input, bool encrypt)
		{
			using (DES des = DES.Create())
			using (MemoryStream ms = new MemoryStream())
			{
				byte[] key = keyBytes();
				ICryptoTransform transform = encrypt ? des.CreateEncryptor(key, key) : des.CreateDecryptor(key, key);
				using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
				{
					cs.Write(input, 0, input.Length);
					cs.FlushFinalBlock();
				}
				return ms.ToArray();
			}
		}
	}
}
