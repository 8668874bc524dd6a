using System;
using System.Collections.Generic;
using System.IO;

namespace Gardaro.Framework.FileSystem {
    /// <summary>
    /// Holds a save as the bytes written by an ISerializer; one instance is kept for each path.
    /// </summary>
    public class InMemorySerializedSaveData {
        public byte[] serializedSaveData { get; set; }
        public InMemorySerializedSaveData(ISerializer serializer, SaveGameData saveData) {
            // Mainly used for Steam cloud save
            // The only way we can currently make this work is to write the in-memory save data
            //  into bytes and serialize that.
            using (var m = new MemoryStream()) {
                serializer.Serialize(m, saveData);
                serializedSaveData = m.ToArray();

            }
        }
        public InMemorySerializedSaveData(byte[] dataStream) {
            serializedSaveData = dataStream;
        }
    }
    public class InMemoryByteArrayFileSystem : BaseFileSystem, IFileSystem {
        /// <summary>
        /// Static, so every instance shares the root path from the most recent Initialize call.
        /// </summary>
        static string _rootDirPath;
        Dictionary<string, InMemorySerializedSaveData> container;

        public InMemoryByteArrayFileSystem(ISerializer serializer) : base(serializer) {
            container = new Dictionary<string, InMemorySerializedSaveData>();
        }

        public void Delete(string path) {
            container.Remove(path);
        }

        public T Deserialize<T>(string path) {
            // A missing path makes Read return null, and the MemoryStream constructor then throws
            // ArgumentNullException.
            using (var m = new MemoryStream(Read(path))) {
                var result = serializer.Deserialize<T>(m);
                return result;
            }
        }

        public bool Exists(string path) {
            return container.ContainsKey(path);
        }

        public string GetFilePath(string path) {
            if (string.IsNullOrEmpty(path)) {
                throw new ArgumentException("path cannot be null or empty!");
            }
            // Only builds a path string; nothing on disk is created or read.
            return Path.Combine(_rootDirPath, path);
        }

        public string GetRootDirectoryPath() {
            return _rootDirPath;
        }

        public bool Initialize(string rootDirName) {
            _rootDirPath = rootDirName;
            return true; // In-memory file system doesn't need to do that much to be initialized
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, and null with a logged error when the path
        /// is absent.
        /// </summary>
        public byte[] Read(string path) {
            // We do not use the "throws" keyword because it adds overhead to manage the exception
            //  while the exception might never be used.
            if (!container.ContainsKey(path)) {
                UnityEngine.Debug.LogError("Path " + path + " not found.");
                return null;
            }
            return container[path].serializedSaveData;
        }

        public void Serialize(string path, object obj) {
            using (var m = new MemoryStream()) {
                serializer.Serialize(m, obj);
                Write(path, m.ToArray());
            }
        }

        public void Write(string path, byte[] bytes) {
            // An existing entry is updated in place, so anyone holding that
            // InMemorySerializedSaveData sees the new bytes.
            if (!container.ContainsKey(path)) {
                container[path] = new InMemorySerializedSaveData(bytes);
            } else {
                container[path].serializedSaveData = bytes;
            }
        }
    }
}
