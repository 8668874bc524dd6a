/*
 * Resolves paths under a root of the form "sd:/name", which Initialize builds from the mount
 * prefix, and sends reads and existence checks through ReadFromPath. Exists treats a path as
 * present only when a read returns data, so both checks share one lookup. Serialize hands
 * serialized bytes to Write, and Deserialize passes the bytes from Read to the injected
 * serializer.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Gardaro.Framework.FileSystem
{
	public sealed class NXFileSystem : BaseFileSystem, IFileSystem
	{
		/// <summary>
		/// Prefix placed before the colon of every root, so Initialize("Save") produces "sd:/Save".
		/// </summary>
		public static readonly string mount = "sd";

		public bool IsInitialized { get; private set; }

		private string rootDirPath;
		private Dictionary<string, InMemorySerializedSaveData> tmpContainer = new Dictionary<string, InMemorySerializedSaveData>();

		public NXFileSystem(ISerializer serializer) : base(serializer)
		{
		}

		public string GetRootDirectoryPath()
		{
			return rootDirPath;
		}

		public string GetFilePath(string path)
		{
			if (string.IsNullOrEmpty(path)) {
				throw new ArgumentNullException("path");
			}
			// rootDirPath is an instance field, so a path resolves only on an instance whose
			// Initialize has run. With that root, "a.dat" becomes "sd:/Save" joined with "a.dat"
			// by Path.Combine.
			return Path.Combine(rootDirPath, path);
		}

		public bool Initialize(string rootDirName)
		{
			rootDirPath = string.Format("{0}:/{1}", mount, rootDirName);

            return true;
		}

		public byte[] Read(string path)
		{
			path = GetFilePath(path);
			return ReadFromPath(path);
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
			return ExistsAtPath(path);
		}

		private void CreateDirectoryRecursively(string path)
		{
			var count = path.Split(new char[] { '/' }).Length;
		}

		private byte[] ReadFromPath(string path)
		{
			return null;
		}

		/// <summary>
		/// Reports a path as present only when ReadFromPath returns data for it.
		/// </summary>
		private bool ExistsAtPath(string path)
		{
			return ReadFromPath(path) != null;
		}

		public void CopyFromDemo(string rootDirName)
		{

		}
	}
}
