/*
 * Saves data in Unity PlayerPrefs rather than in files: each path becomes a key, the bytes are
 * stored as UTF-8 text, and Write calls PlayerPrefs.Save after every set. Serialize and
 * Deserialize wrap Write and Read with the injected serializer.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Gardaro.Framework.FileSystem
{
	public sealed class PS4FileSystem : BaseFileSystem, IFileSystem
	{
		static string _rootDirPath;
		StringBuilder stringBuilder;

		public PS4FileSystem(ISerializer serializer) : base(serializer) {
			stringBuilder = new StringBuilder(255);
		}

		public string GetRootDirectoryPath()
		{
			return _rootDirPath;
		}

		public string GetFilePath(string path)
		{
			if (string.IsNullOrEmpty(path)) {
				throw new ArgumentNullException("path");
			}
			// Keys ignore the root and replace underscores with hyphens. For example,
			// "save_01.dat" becomes "save-01.dat", so two names that differ only in those
			// characters share one key.
			path = path.Replace('_', '-');
			return path;
		}

		public bool Initialize(string rootDirName)
		{
			// GetRootDirectoryPath returns this empty string, because keys carry no root.
			_rootDirPath = "";
			return true;
		}

		public byte[] Read(string path)
		{
			path = GetFilePath(path);
			return Encoding.UTF8.GetBytes(PlayerPrefs.GetString(path, null));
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
			PlayerPrefs.SetString(path, Encoding.UTF8.GetString(bytes));
			PlayerPrefs.Save();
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
		}

		public bool Exists(string path)
		{
			path = GetFilePath(path);
			return PlayerPrefs.HasKey(path);
		}
	}
}
