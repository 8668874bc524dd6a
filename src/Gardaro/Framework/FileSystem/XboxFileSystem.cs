/*
 * Resolves relative paths against a static root shared by every instance, and reads, checks and
 * deletes files there with System.IO. Serialize passes serializer output to Write. JsonSerialize
 * and JsonDeserialize use Unity's JsonUtility with UTF-8 text over the same Write and Read calls.
 * Delete checks that the file exists first, so deleting a missing file is not an error.
 */
using System;
using System.IO;
using System.Text;

namespace Gardaro.Framework.FileSystem
{
	public sealed class XboxFileSystem : BaseFileSystem, IFileSystem
	{
		static readonly string TempExtensionFormat = "{0}.tmp";
		static readonly string BackupExtensionFormat = "{0}.bak";

		static string _rootDirPath;
		StringBuilder stringBuilder;

		public XboxFileSystem(ISerializer serializer) : base(serializer)
		{
			stringBuilder = new StringBuilder(255);
		}

		public string GetRootDirectoryPath()
		{
			return _rootDirPath;
		}

		public string GetFilePath(string path)
		{
			// Null or empty paths throw ArgumentException, and this check covers every method that
			// resolves a path.
			if (string.IsNullOrEmpty(path)) {
				throw new ArgumentException("path cannot be null or empty!");
			}
			return Path.Combine(_rootDirPath, path);
		}

		public bool Initialize(string rootDirName)
		{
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

		public void JsonSerialize(string path, object obj)
		{
			Write(path, Encoding.UTF8.GetBytes(UnityEngine.JsonUtility.ToJson(obj)));
		}

		public T JsonDeserialize<T>(string path)
		{
			// The whole file is decoded as UTF-8 before JsonUtility parses it, which matches the
			// encoding that JsonSerialize writes.
			var bytes = Read(path);
			return UnityEngine.JsonUtility.FromJson<T>(Encoding.UTF8.GetString(bytes));
		}
	}
}
