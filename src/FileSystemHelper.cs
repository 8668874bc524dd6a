/*
 * Builds the file system for the current platform, gives it a CQ3Serializer and roots it at the
 * project's base path. Also adds a copy helper that reads a file as T and writes it to another
 * path. Save loading uses that helper to restore a main save from its .bak backup.
 */
using UnityEngine;
using Gardaro;
using Gardaro.Framework.FileSystem;

public static class FileSystemHelper {
    // The idea with this class is that we have multiplatform file systems, so we need a way of instantiating whatever is applicable.
    public static IFileSystem GetFileSystem() {
        IFileSystem fileSystem = null;

        switch (ApplicationExtensions.devicePlatform) {
            case DevicePlatform.macOS:
            case DevicePlatform.Windows:
                fileSystem = new StandaloneFileSystem(new CQ3Serializer());
                break;
            case DevicePlatform.Android:
                fileSystem = new AndroidFileSystem(new CQ3Serializer());
                break;
            case DevicePlatform.iOS:
                fileSystem = new iOSFileSystem(new CQ3Serializer());
                break;
            case DevicePlatform.Switch:
                fileSystem = new NXFileSystem(new CQ3Serializer());
                break;
            case DevicePlatform.PS4:
                fileSystem = new PS4FileSystem(new CQ3Serializer());
                break;
            case DevicePlatform.tvOS:
                fileSystem = new tvOSFileSystem(new CQ3Serializer());
                break;
            case DevicePlatform.XboxOne:
            case DevicePlatform.XboxSeriesX:
                fileSystem = new XboxFileSystem(new CQ3Serializer());
                break;
            // Unsupported platforms, including None, get a no-op file system after a warning, so
            // the method still returns an instance.
            default:
                Debug.LogWarning($"Device platform {ApplicationExtensions.devicePlatform} has no FileSystem implementation!");
                fileSystem = new NoOpFileSystem(new CQ3Serializer());
                break;
        }
        // Initialization runs on every branch, so callers get an instance rooted at the base path.
        fileSystem.Initialize(Constants.Paths.basePath);
        return fileSystem;
    }

    /// <summary>
    /// Returns false and leaves the destination untouched when the source is missing. Otherwise it
    /// reads the source as T, writes it to destinationPath and returns true.
    /// </summary>
    public static bool CopyFile<T>(this IFileSystem fs, string sourcePath, string destinationPath) {
        if (!fs.Exists(sourcePath)) {
            return false;
        }

        var data = fs.Deserialize<T>(sourcePath);

        fs.Serialize(destinationPath, data);
        return true;
    }
}
