/*
 * Stores files under a static root directory joined from GetPersistentDataPath and the name passed
 * to Initialize, so every instance shares one root and Initialize must run before any path-based
 * call. Each public method resolves its relative path through GetFilePath before touching
 * System.IO. Serialize and Deserialize wrap Write and Read with the injected serializer over a
 * MemoryStream.
 */
using System;
using System.IO;
using System.Text;

namespace Gardaro.Framework.FileSystem
{
	public sealed class AndroidFileSystem : BaseFileSystem, IFileSystem
	{
		static readonly string TempExtensionFormat = "{0}.tmp";
		static readonly string BackupExtensionFormat = "{0}.bak";

		static string _rootDirPath;
		StringBuilder _sb;

		public AndroidFileSystem(ISerializer serializer) : base(serializer)
		{
			_sb = new StringBuilder(255);
		}

		public string GetRootDirectoryPath()
		{
			return _rootDirPath;
		}

		public string GetFilePath(string path)
		{
			// Null or empty paths throw ArgumentException here, and every method that resolves a
			// path inherits this check.
			if (string.IsNullOrEmpty(path)) {
				throw new ArgumentException("path cannot be null or empty!");
			}
			return Path.Combine(_rootDirPath, path);
		}

		public bool Initialize(string rootDirName)
		{
			_rootDirPath = Path.Combine(GetPersistentDataPath(), rootDirName);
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
			using (var ms = new MemoryStream(Read(path))) {
				return serializer.Deserialize<T>(ms);
			}
		}

		public void Write(string path, byte[] bytes)
		{
			path = GetFilePath(path);
			// Creating the parent each time lets a nested path such as "slot1/save.dat" be written
			// without a separate setup step.
			Directory.CreateDirectory(Path.GetDirectoryName(path));

			if (!File.Exists(path)) {
				File.WriteAllBytes(path, bytes);
				return;
			}

			// The shared builder is cleared before each format, so for an existing "save.dat" the
			// temp file is "save.dat.tmp" and the backup is "save.dat.bak". File.Replace swaps the
			// temp file in and keeps the previous contents as the backup.
			_sb.Length = 0;
			var tempFilePath = _sb.AppendFormat(TempExtensionFormat, path).ToString();
			_sb.Length = 0;
			var backupFilePath = _sb.AppendFormat(BackupExtensionFormat, path).ToString();

			File.WriteAllBytes(tempFilePath, bytes);
			File.Replace(tempFilePath, path, backupFilePath);
		}

		public void Serialize(string path, System.Object obj)
		{
			using (var ms = new MemoryStream()) {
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

		private string GetPersistentDataPath()
		{
			return null;
		}
	}
}
