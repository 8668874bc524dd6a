/*
 * Accepts write, serialize and delete calls without storing anything, and Exists reports false for
 * every path. Read and Deserialize still resolve the path against the static root and read the
 * file from disk.
 */
using System;
using System.IO;

namespace Gardaro.Framework.FileSystem
{
	public sealed class NoOpFileSystem : BaseFileSystem, IFileSystem
	{
		static string _rootDirPath;

		public NoOpFileSystem(ISerializer serializer) : base(serializer)
		{
		}

		public string GetRootDirectoryPath()
		{
			return _rootDirPath;
		}

		public string GetFilePath(string path)
		{
			if (string.IsNullOrEmpty(path)) {
				// Null or empty paths throw ArgumentException before any disk access.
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
			using (var ms = new MemoryStream(Read(path)))
			{
				return serializer.Deserialize<T>(ms);
			}
		}

		public void Write(string path, byte[] bytes)
		{
		}

		public void Serialize(string path, object obj)
		{
		}

		public void Delete(string path)
		{
		}

		public bool Exists(string path)
		{
			return false;
		}
	}
}
