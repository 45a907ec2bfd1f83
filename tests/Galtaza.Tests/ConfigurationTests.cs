/*
 * Exercises the static ConfigurationSettings store and SymmCrypto against a temporary file. Each
 * test runs on a new instance with its own GUID-named file, and Open points the shared settings at
 * that file with a key. A second Open with the same name and key stands for a later run reading
 * the file back, and Dispose deletes the file.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Galtaza.Configuration;
using Xunit;

// WinForms under mono and the static settings want one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galtaza.Tests
{
	/// <summary>
	/// Plain public fields, stored and read back through SaveObject and LoadObject.
	/// </summary>
	public class Window
	{
		public string Title;
		public int Width;
	}

	public class ConfigurationTests : IDisposable
	{
		private string m_sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");

		public void Dispose()
		{
			File.Delete(m_sFile);
		}

		private void Open(string sKey)
		{
			ConfigurationSettings.ConfigFileName = m_sFile;
			ConfigurationSettings.CryptoKey = sKey;
		}

		[Fact]
		public void AppSettingsAreEncryptedAndReadBackAfterAReload()
		{
			Open("secret");
			ConfigurationSettings.AppSettings["Owner"] = "alice";
			// The two-part indexer keeps a second value under the same key, read back apart from
			// the first.
			ConfigurationSettings.AppSettings["Owner", "role"] = "admin";

			string sText = File.ReadAllText(m_sFile);
			Assert.DoesNotContain("Owner", sText);
			Assert.DoesNotContain("alice", sText);
			Assert.DoesNotContain("admin", sText);

			Open("secret");
			Assert.Equal("alice", ConfigurationSettings.AppSettings["Owner"]);
			Assert.Equal("admin", ConfigurationSettings.AppSettings["Owner", "role"]);
			// A key never written reads as null.
			Assert.Null(ConfigurationSettings.AppSettings["Unknown"]);
		}

		[Fact]
		public void UserAppSettingsKeepTheirValuesApart()
		{
			Open("my settings passphrase");
			ConfigurationSettings.AppSettings["Theme"] = "dark";
			ConfigurationSettings.UserAppSettings["Theme"] = "light";

			Open("my settings passphrase");
			Assert.Equal("dark", ConfigurationSettings.AppSettings["Theme"]);
			Assert.Equal("light", ConfigurationSettings.UserAppSettings["Theme"]);
		}

		[Fact]
		public void SavedObjectLoadsBack()
		{
			Open("secret");
			// The accented character checks that non-ASCII text survives the round trip.
			ConfigurationSettings.AppSettings.SaveObject("Main", new Window { Title = "Galtaza café", Width = 640 });

			Open("secret");
			Window oWindow = (Window)ConfigurationSettings.AppSettings.LoadObject("Main");
			Assert.Equal("Galtaza café", oWindow.Title);
			Assert.Equal(640, oWindow.Width);
			Assert.Null(ConfigurationSettings.AppSettings.LoadObject("Missing"));
		}

		[Fact]
		public void WithoutAKeyValuesAreStoredAsTheyAre()
		{
			Open(null);
			ConfigurationSettings.AppSettings["Plain"] = "text";

			// With a null key the entry is written as a plain add element, with its key and value
			// readable in the file.
			Assert.Contains("<add key=\"Plain\" value=\"text\" />", File.ReadAllText(m_sFile));
		}

		[Fact]
		public void SymmCryptoRoundTripsWithEveryProvider()
		{
			SymmCrypto[] aCrypto = { new SymmCrypto(SymmCrypto.SymmProvEnum.DES), new SymmCrypto(SymmCrypto.SymmProvEnum.RC2), new SymmCrypto(SymmCrypto.SymmProvEnum.Rijndael), new SymmCrypto(new RijndaelManaged()),
				// keys longer or shorter than the key size and the block
				new SymmCrypto(SymmCrypto.SymmProvEnum.DES), new SymmCrypto(SymmCrypto.SymmProvEnum.RC2), new SymmCrypto(SymmCrypto.SymmProvEnum.Rijndael), new SymmCrypto(new TripleDESCryptoServiceProvider()) };
			// aKeys[i] goes with aCrypto[i]. The first DES gets the 8-character "8chars!!",
			// matching its 8-byte key size, while the second DES gets the 5-character "short".
			string[] aKeys = { "8chars!!", "abcdefgh", "sixteen chars ok", "short", "ninechars", "rc2", "a twenty-four char key!!", "triple des key!!" };

			for(int i = 0; i < aCrypto.Length; i++)
			{
				string sCipher = aCrypto[i].Encrypting("Galtaza settings", aKeys[i]);
				Assert.NotEqual("Galtaza settings", sCipher);
				Assert.Equal("Galtaza settings", aCrypto[i].Decrypting(sCipher, aKeys[i]));
			}

			// a key that fits the block is still its own IV, so older files read
			byte[] aKey = System.Text.Encoding.ASCII.GetBytes("8chars!!");
			byte[] aIn = System.Text.Encoding.Unicode.GetBytes("Galtaza settings");
			byte[] aOld = new DESCryptoServiceProvider().CreateEncryptor(aKey, aKey).TransformFinalBlock(aIn, 0, aIn.Length);
			// Builds the expected text directly, with the ASCII key as both key and IV over the
			// UTF-16 plaintext, and requires Encrypting to give exactly that Base64.
			Assert.Equal(Convert.ToBase64String(aOld), aCrypto[0].Encrypting("Galtaza settings", "8chars!!"));

			// Null input gives null both ways, while an empty cipher text decrypts to an empty
			// string.
			Assert.Null(aCrypto[0].Encrypting(null, "key"));
			Assert.Null(aCrypto[0].Decrypting(null, "key"));
			Assert.Equal("", aCrypto[0].Decrypting("", "key"));
		}
	}
}
