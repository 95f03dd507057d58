/*
 * Loads game text assets from Resources under a folder derived from the game name, and stores byte
 * files under Unity's persistent data path with DES encryption. WriteToPersistentPath encrypts
 * through Encode before writing, and LoadFromPersistenPath decrypts the whole file through Decode,
 * so both sides depend on the same key and IV.
 */
using UnityEngine;
using System.IO;
using static SceneControl;
using System.Text;
using System.Security.Cryptography;

public static class TextReadAndWrite{
		static readonly byte[] rgbKey = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
		static readonly byte[] rgbIV = new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 };


		public static TextAsset LoadFromResources (string path)
		{
				return Resources.Load<TextAsset> (GameNameTool.GetCommonName(Global.Instance.GameName) + "/" + path);

		}

		public static byte[] LoadFromPersistenPath (string path)
		{
				Debugger.Log ("Load : " + Application.persistentDataPath + "/" + path);
				FileInfo info=new FileInfo(Application.persistentDataPath+ "/" + path);
				if (!info.Exists) {
						return null;
				}

				FileStream fsRead = File.OpenRead (Application.persistentDataPath + "/" + path);
				if (fsRead != null) { 
						// Seeking to the end makes Position equal the file length, which sizes the
						// buffer for a single read.
						fsRead.Seek (0, SeekOrigin.End);
						byte[] buffer = new byte[fsRead.Position];
						fsRead.Seek (0, SeekOrigin.Begin);
						fsRead.Read (buffer, 0, buffer.Length);
						fsRead.Close ();
						return Decode (buffer);
				}
				return null;
		}
		public static void WriteToPersistentPath (string path, byte[] bytes)
		{
				Debugger.Log ("Write : " + Application.persistentDataPath + "/" + path);

				FileInfo info = new FileInfo (Application.persistentDataPath + "/" + path);
				FileStream  fsWrite=null;
				if (!info.Exists) {
						fsWrite = info.Create();
			
				} else {
						fsWrite = File.OpenWrite (Application.persistentDataPath + "/" + path);
				}

				if (fsWrite != null) { 
						fsWrite.Seek (0, SeekOrigin.Begin);
						// Null or empty input leaves an empty file, which a later load passes
						// through Decode unchanged as an empty array.
						if(bytes==null||bytes.Length==0){
								fsWrite.SetLength(0);
								
						}else{
								byte[] buffer =Encode (bytes);
								fsWrite.Write (buffer, 0, buffer.Length);
								// OpenWrite keeps the old file length, so without this truncation
								// a shorter ciphertext would leave stale trailing bytes that break
								// decryption.
								fsWrite.SetLength (buffer.Length);
						}
						fsWrite.Close ();
				}
		}
		public static void DeleteFromPersistenPath (string path)
		{
				FileInfo info=new FileInfo(Application.persistentDataPath+ "/" + path);
				if (!info.Exists) {
						return;
				}
				Debugger.Log ("Delete : " + Application.persistentDataPath + "/" + path);
				info.Delete ();
		}

		public static string ConvertBytesToString (byte[] bytes)
		{
				return Encoding.UTF8.GetString (bytes);
		}


		/// <summary>
		/// Uses the provider's default CBC mode and PKCS7 padding, so output is padded to a
		/// multiple of 8 bytes: 5 bytes become 8, and 8 bytes become 16. Null or empty input is
		/// returned as is.
		/// </summary>
		public static byte[] Encode(byte[] bytes)
		{
				Debug.Log ("Encode");
				if (bytes == null || bytes.Length == 0) {
						return bytes;
				}
				DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
				MemoryStream mStream = new MemoryStream();
				CryptoStream cStream = new CryptoStream(mStream, provider.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
				cStream.Write (bytes, 0, bytes.Length);
				cStream.FlushFinalBlock ();
				return mStream.ToArray();
		}

		/// <summary>
		/// FlushFinalBlock checks and removes the padding, so input not produced by Encode with
		/// this key and IV throws a CryptographicException.
		/// </summary>
		public static byte[] Decode(byte[] bytes)
		{
				Debug.Log ("Decode");
				if (bytes == null || bytes.Length == 0) {
						return bytes;
				}
				DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
				MemoryStream mStream = new MemoryStream();
				CryptoStream cStream = new CryptoStream(mStream, provider.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
				cStream.Write (bytes, 0, bytes.Length);
				cStream.FlushFinalBlock ();
				return mStream.ToArray();
		}
}
