/*
 * Encrypts and decrypts strings with a symmetric .NET algorithm, turning a text key into key and
 * IV bytes by padding or cutting it. Text is encoded as UTF-16 and ciphertext is carried as
 * Base64. Each call sets Key and IV on the one shared algorithm object before building its
 * transform, so a given key always maps a given input to the same output.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Galtaza.Configuration
{
	public class SymmCrypto
	{
		public enum SymmProvEnum : int { DES, RC2, Rijndael };

		private SymmetricAlgorithm mobjCryptoService;

		public SymmCrypto(SymmProvEnum NetSelected)
		{
			switch (NetSelected)
			{
				case SymmProvEnum.DES:
					mobjCryptoService = new DESCryptoServiceProvider();
					break;
				case SymmProvEnum.RC2:
					mobjCryptoService = new RC2CryptoServiceProvider();
					break;
				case SymmProvEnum.Rijndael:
					mobjCryptoService = new RijndaelManaged();
					break;
			}
		}

		public SymmCrypto(SymmetricAlgorithm ServiceProvider)
		{
			this.mobjCryptoService = ServiceProvider;
		}

		/// <summary>
		/// Picks the smallest size in the first legal range that holds every key character as one
		/// byte, capped at MaxSize, then pads with spaces or truncates to that size. For Rijndael
		/// (128 to 256 bits, step 64), a 20-character key is 160 bits, so the size grows from 128
		/// to 192 and the key is padded to 24 characters; a 40-character key stops at 256 and is
		/// cut to 32.
		/// </summary>
		private byte[] GetLegalKey(string Key)
		{
			string sTemp;
			if (mobjCryptoService.LegalKeySizes.Length > 0)
			{
				int moreSize = mobjCryptoService.LegalKeySizes[0].MinSize;
				while (Key.Length * 8 > moreSize && moreSize < mobjCryptoService.LegalKeySizes[0].MaxSize)
				{
					moreSize += mobjCryptoService.LegalKeySizes[0].SkipSize;
				}
				sTemp = Key.PadRight(moreSize / 8, ' ').Substring(0, moreSize / 8);
			}
			else
				sTemp = Key;
			return(Encoding.ASCII.GetBytes(sTemp));
		}

		/// <summary>
		/// The IV is the key text cut or padded to one block: 16 characters for Rijndael's default
		/// 128-bit block.
		/// </summary>
		private byte[] GetLegalIV(string Key)
		{
			int size = mobjCryptoService.BlockSize / 8;
			return(Encoding.ASCII.GetBytes(Key.PadRight(size, ' ').Substring(0, size)));
		}

		public string Encrypting(string Source, string Key)
		{
			if(Source == null)
				return null;
			if(Key == null)
				return Source;

			// An empty Source still yields one padded block.
			Byte[] byteIn = Encoding.Unicode.GetBytes(Source);
			MemoryStream ms = new MemoryStream();
			byte[] bytKey = GetLegalKey(Key);

			mobjCryptoService.Key = bytKey; 
			mobjCryptoService.IV = GetLegalIV(Key);
			ICryptoTransform encrypto = mobjCryptoService.CreateEncryptor();
			CryptoStream cs = new CryptoStream(ms, encrypto, CryptoStreamMode.Write);
			cs.Write(byteIn, 0, byteIn.Length);
			cs.FlushFinalBlock();

			// GetBuffer can be longer than the data written, so only ms.Length bytes are encoded.
			Byte[] byteCodes = ms.GetBuffer();
			return(Convert.ToBase64String(byteCodes, 0, (int)ms.Length));
		}

		public string Decrypting(string Source, string Key)
		{
			if(Source == null)
				return null;
			// Empty text decrypts to empty without touching the cipher.
			if(Source.Length == 0)
				return "";
			if(Key == null)
				return Source;

			Byte[] byteIn = Convert.FromBase64String(Source);
			MemoryStream ms = new MemoryStream (byteIn, 0, byteIn.Length);
			byte[] bytKey = GetLegalKey(Key);

			mobjCryptoService.Key = bytKey; 
			mobjCryptoService.IV = GetLegalIV(Key);

			ICryptoTransform encrypto = mobjCryptoService.CreateDecryptor();
			CryptoStream cs = new CryptoStream (ms, encrypto, CryptoStreamMode.Read);    
			// Reads as UTF-16 to mirror the encoding used in Encrypting.
			StreamReader sr = new StreamReader (cs, Encoding.Unicode);
			return sr.ReadToEnd ();
		}
	}
}
