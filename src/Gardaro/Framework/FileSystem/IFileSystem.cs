namespace Gardaro.Framework.FileSystem
{
    /// <summary>
    /// A platform's save storage. Paths are relative to the root set by Initialize.
    /// </summary>
    public interface IFileSystem
    {
        bool Initialize(string rootDirName);
        string GetRootDirectoryPath();
        string GetFilePath(string path);
        byte[] Read(string path);
        void Write(string path, byte[] bytes);
        T Deserialize<T>(string path);
        void Serialize(string path, object obj);
        void Delete(string path);
        bool Exists(string path);
    }
}
