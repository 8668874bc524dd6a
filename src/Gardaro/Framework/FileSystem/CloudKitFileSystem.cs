/*
 * Keeps files under a static root inside Unity's temporaryCachePath, in a folder named by
 * Initialize, and logs each initialization, read and write with a [CKFS] prefix. GetFilePath joins
 * relative names onto that shared root, so Initialize must run before any other path-based call.
 * Serialize turns an object into bytes through the injected serializer and hands them to Write,
 * while Deserialize feeds the bytes from Read back to the serializer. Write overwrites the target
 * in place and keeps no temp or backup file.
 */
using System;
using System.IO;

namespace Gardaro.Framework.FileSystem
{
	public sealed class CloudKitFileSystem : BaseFileSystem, IFileSystem
	{
		static string _rootDirPath;
		private string cloudKitContainerIdentifier;

		public CloudKitFileSystem(ISerializer serializer, string cloudKitContainerIdentifier) : base(serializer)
		{
			this.cloudKitContainerIdentifier = cloudKitContainerIdentifier;
		}

		public string GetRootDirectoryPath()
		{
			return _rootDirPath;
		}

		public string GetFilePath(string path)
		{
			if (string.IsNullOrEmpty(path)) {
				// Null and empty paths both raise ArgumentNullException here, while several of the
				// other file systems throw ArgumentException instead.
				throw new ArgumentNullException("path");
			}
			return Path.Combine(_rootDirPath, path);
		}

		/// <summary>
		/// Unlike the other file systems, this does not create the root directory; Write creates it when needed.
		/// </summary>
		public bool Initialize(string rootDirName)
		{
			System.String path = UnityEngine.Application.temporaryCachePath;
			_rootDirPath = System.IO.Path.Combine(path, rootDirName);
			UnityEngine.Debug.Log("[CKFS] Initialize - rootPath=" + path);
			return true;
		}

		public byte[] Read(string fileName)
		{
			string text = this.GetFilePath(fileName);
			UnityEngine.Debug.Log("[CKFS] Read - fileURL=" + text);
			return System.IO.File.ReadAllBytes(text);
		}

		public T Deserialize<T>(string path)
		{
			using (var ms = new System.IO.MemoryStream(Read(path)))
			{
				return serializer.Deserialize<T>(ms);
			}
		}

		public void Write(string fileName, byte[] bytes)
		{
			UnityEngine.Debug.Log("[CKFS] Write - fileName=" + fileName);
			string filePath = GetFilePath(fileName);
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
			System.IO.File.WriteAllBytes(filePath, bytes);
		}

		public void Serialize(string path, object obj)
		{
			using (var ms = new MemoryStream())
			{
				serializer.Serialize(ms, obj);
				Write(path, ms.ToArray());
			}
		}

		public void Delete(string fileName)
		{

		}

		/// <summary>
		/// Returns true when the file exists on disk.
		/// </summary>
		public bool Exists(string fileName)
		{
			var path = GetFilePath(fileName);
			return System.IO.File.Exists(path);
		}
	}
}
