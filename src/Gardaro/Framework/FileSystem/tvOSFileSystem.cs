/*
 * Keeps data in Unity PlayerPrefs, keyed by the path joined onto a "tvOS:" root. Bytes are stored
 * as Base64 text, so any binary serializer output survives as a string. Write and Delete call
 * PlayerPrefs.Save after each change, and Delete does nothing for a missing key.
 */
using System;
using System.IO;

namespace Gardaro.Framework.FileSystem
{
	public sealed class tvOSFileSystem : BaseFileSystem, IFileSystem
	{
		static string _rootDirPath;

		public tvOSFileSystem(ISerializer serializer) : base(serializer)
		{
		}

		public string GetRootDirectoryPath()
		{
			return _rootDirPath;
		}

		public string GetFilePath(string path)
		{
			if (string.IsNullOrEmpty(path)) {
				throw new ArgumentException("path cannot be null or empty!");
			}
			return Path.Combine(_rootDirPath, path);
		}

		public bool Initialize(string rootDirName)
		{
			// After Initialize("Save"), the name "a.dat" maps to the key that Path.Combine builds
			// from "tvOS:", "Save" and "a.dat".
			_rootDirPath = Path.Combine("tvOS:", rootDirName);
			return true;
		}

		public byte[] Read(string path)
		{
			path = GetFilePath(path);
			return Convert.FromBase64String(UnityEngine.PlayerPrefs.GetString(path, null));
		}

		public T Deserialize<T>(string path)
		{
			using (var ms = new MemoryStream(Read(path))) {
				return serializer.Deserialize<T>(ms);
			}
		}

		public void Write(string path, byte[] bytes)
		{
			path = GetFilePath(path);
			// Base64 turns every 3 bytes into 4 characters, so 6 bytes are stored as an
			// 8-character string.
			string encoded = Convert.ToBase64String(bytes);
			UnityEngine.PlayerPrefs.SetString(path, encoded);
			UnityEngine.PlayerPrefs.Save();
		}

		public void Serialize(string path, object obj)
		{
			using (var ms = new MemoryStream())
			{
				serializer.Serialize(ms, obj);
				Write(path, ms.ToArray());
			}
		}

		public void Delete(string path)
		{
			path = GetFilePath(path);
			if (UnityEngine.PlayerPrefs.HasKey(path)) {
				UnityEngine.PlayerPrefs.DeleteKey(path);
				UnityEngine.PlayerPrefs.Save();
			}
		}

		public bool Exists(string path)
		{
			path = GetFilePath(path);
			return UnityEngine.PlayerPrefs.HasKey(path);
		}
	}
}
