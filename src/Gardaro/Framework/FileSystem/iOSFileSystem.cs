/*
 * Stores files under Unity's persistentDataPath in a folder named by Initialize, which also
 * creates that folder. The root is static, so every instance shares it. Every public method
 * resolves its relative path through GetFilePath. Write creates a missing file directly, but
 * replaces an existing one through a temporary file and File.Replace, which leaves the previous
 * contents as a .bak file beside it. Serialize and Deserialize wrap Write and Read with the
 * injected serializer.
 */
using System;
using System.IO;
using System.Text;

namespace Gardaro.Framework.FileSystem
{
	public sealed class iOSFileSystem : BaseFileSystem, IFileSystem
	{
		static readonly string TempExtensionFormat = "{0}.tmp";
		static readonly string BackupExtensionFormat = "{0}.bak";

		static string _rootDirPath;
		StringBuilder _sb;

		public iOSFileSystem(ISerializer serializer) : base(serializer)
		{
			_sb = new StringBuilder(255);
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
			_rootDirPath = Path.Combine(UnityEngine.Application.persistentDataPath, rootDirName);

			Directory.CreateDirectory(_rootDirPath);
			return true;
		}

		public byte[] Read(string path)
		{
			path = GetFilePath(path);
			return File.ReadAllBytes(path);
		}

		public T Deserialize<T>(string path)
		{
			using (var ms = new MemoryStream(Read(path)))
			{
				return serializer.Deserialize<T>(ms);
			}
		}

		public void Write(string path, byte[] bytes)
		{
			path = GetFilePath(path);
			Directory.CreateDirectory(Path.GetDirectoryName(path));

			if (!File.Exists(path)) {
				File.WriteAllBytes(path, bytes);
				return;
			}

			// The builder is cleared before each format, so "save.dat" yields "save.dat.tmp" and
			// then "save.dat.bak" rather than the two names run together.
			_sb.Length = 0;
			var tempFilePath = _sb.AppendFormat(TempExtensionFormat, path).ToString();
			_sb.Length = 0;
			var backupFilePath = _sb.AppendFormat(BackupExtensionFormat, path).ToString();

			File.WriteAllBytes(tempFilePath, bytes);
			File.Replace(tempFilePath, path, backupFilePath);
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
			if (File.Exists(path)) {
				File.Delete(path);
			}
		}

		public bool Exists(string path)
		{
			path = GetFilePath(path);
			return File.Exists(path);
		}
	}
}
