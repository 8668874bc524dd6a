/*
 * Stores save files under a static root in the local application data folder, shared by every
 * instance, and on Initialize migrates saves into that root when it holds none. Migration tries
 * the Personal folder first and then a folder relative to the working directory, copying with
 * CopyDirectory and confirming the result with CheckIfDirectoryHasSaves. Write keeps a .bak copy
 * of the previous contents. Deserialize falls back to that backup when the main file fails to
 * parse, and returns default(T) if both fail.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Gardaro.Framework.FileSystem
{
    public class StandaloneFileSystem : BaseFileSystem, IFileSystem
    {
        static readonly string TempExtensionFormat = "{0}.tmp";
        static readonly string BackupExtensionFormat = "{0}.bak";

        static string _rootDirPath;
        static string _oldRootDirPath;
        /// <summary>
        /// Reused to build the temp and backup names. Clearing Length before each AppendFormat
        /// keeps one name from trailing into the next.
        /// </summary>
        StringBuilder stringBuilder;
        public StandaloneFileSystem(ISerializer serializer) : base(serializer)
        {
            stringBuilder = new StringBuilder(255);
        }

        public string GetRootDirectoryPath()
        {
            return _rootDirPath;
        }

        public string GetFilePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("path cannot be null or empty!");
            }
            return Path.Combine(_rootDirPath, path);
        }

        public bool Initialize(string rootDirName)
        {
            string gameDirPath = string.Empty;
            // This is the old, and now deprecated code of getting root directory path.
            string oldDocumentPath = string.Empty;

            oldDocumentPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            _rootDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), rootDirName);
            _oldRootDirPath = Path.Combine(oldDocumentPath, rootDirName);
            // gameDirPath is empty, so Path.Combine returns rootDirName unchanged and this checks
            // a folder relative to the current working directory.
            var gameSaveDir = Path.Combine(gameDirPath, rootDirName);

            Debug.Log($"Root directory path is initially calculated to be {_rootDirPath}, and the old root directory is {_oldRootDirPath}");

            Debug.Log("Checking if we need to perform save migration...");

            // Migration runs only when the new root has no saves, so saves already there are never
            // replaced by copies from other locations.
            if (!CheckIfDirectoryHasSaves(_rootDirPath))
            {
                Debug.Log("Root Directory has no saves. Checking if old root directory is valid...");
                bool migrationSuccessful = false;

                // An empty Personal folder path skips the old location entirely and falls through
                // to the install-path check.
                if (!string.IsNullOrEmpty(oldDocumentPath))
                {
                    Debug.Log("Old root directory is verified to be not bugged. Checking for saves...");
                    if (CheckIfDirectoryHasSaves(_oldRootDirPath))
                    {
                        Debug.Log("Detected saves in old root directory. Migrating save files...");
                        // CopyDirectory skips files already present in the destination. It runs
                        // here only after the source has been seen to exist, so it does not throw
                        // for a missing source.
                        CopyDirectory(_oldRootDirPath, _rootDirPath, true);

                        if (CheckIfDirectoryHasSaves(_rootDirPath))
                        {
                            Debug.Log("Save file migration seems to have been successful. Continuing with initialization.");
                            migrationSuccessful = true;
                            // The flag is set only after the new root is re-checked and found to
                            // hold saves.
                            global::ProjectStar.Main.SaveMigrated = true;
                        }
                    }
                }

                // Reached when the old folder was absent or had no saves, or when its copy left
                // the new root without saves.
                if (!migrationSuccessful)
                {
                    Debug.Log("Checking game install path for any saves...");
                    if (CheckIfDirectoryHasSaves(gameSaveDir))
                    {
                        Debug.Log("Detected saves in game install path. Migrating save files...");
                        CopyDirectory(gameSaveDir, _rootDirPath, true);

                        if (CheckIfDirectoryHasSaves(_rootDirPath))
                        {
                            Debug.Log("Save file migration seems to have been successful. Continuing with initialization.");
                            migrationSuccessful = true;
                            global::ProjectStar.Main.SaveMigrated = true;
                        }
                    }
                    else
                    {
                        Debug.Log("No saves found in game install path as well. Assuming this is a fresh install.");
                    }
                }
            }

            Debug.Log($"Root directory path is {_rootDirPath}, the old root directory path is {_oldRootDirPath}, and the game directory path is {gameSaveDir}.");
            // The root is created whether or not migration ran, so later writes always have a
            // parent directory.
            Directory.CreateDirectory(_rootDirPath);
            return true;
        }

        /// <summary>
        /// Looks only at files directly inside dirPath, not in subfolders, and reports false for a
        /// missing folder. A ".dat" file counts unless its path contains "cq3_settings", so a
        /// folder whose only .dat file is "cq3_settings.dat" reports no saves.
        /// </summary>
        private static bool CheckIfDirectoryHasSaves(string dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                return false;
            }

            var files = Directory.GetFiles(dirPath);
            foreach (var file in files)
            {
                if (file.EndsWith(".dat") && !file.Contains("cq3_settings"))
                {
                    return true;
                }
            }

            return false;
        }

        public byte[] Read(string path)
        {
            path = GetFilePath(path);
            return File.ReadAllBytes(path);
        }

        public T Deserialize<T>(string path)
        {
            // Read sits outside both try blocks, so a missing or unreadable main file throws
            // instead of falling back to the backup.
            var bytes = Read(path);
            try
            {
                using (var ms = new MemoryStream(bytes))
                {
                    return serializer.Deserialize<T>(ms);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());

                Debug.LogWarning("StandaloneFileSystem::Deserialize caught deserialization exception! Attempt to read from backup...");

                stringBuilder.Length = 0;
                // path is still relative here, so "save.dat" becomes "save.dat.bak". Exists and
                // Read resolve that name under the root to the same file Write keeps as the
                // backup.
                var backupFilePath = stringBuilder.AppendFormat(BackupExtensionFormat, path).ToString();
                if (Exists(backupFilePath))
                {
                    bytes = Read(backupFilePath);
                }
            }

            // If no backup exists, bytes still hold the main file, so this second attempt fails
            // the same way and ends in default(T).
            try
            {
                using (var ms = new MemoryStream(bytes))
                {
                    return serializer.Deserialize<T>(ms);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());

                Debug.LogWarning("StandaloneFileSystem::Deserialize caught deserialization exception! From Backup. Proceed to initialize a new instance.");

                // For reference types this is null, so callers must handle a null result.
                return default(T);
            }
        }

        public void Write(string path, byte[] bytes)
        {
            path = GetFilePath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            // A first save writes directly, because there is nothing to back up yet.
            if (!File.Exists(path))
            {
                File.WriteAllBytes(path, bytes);
                return;
            }

            stringBuilder.Length = 0;
            var tempFilePath = stringBuilder.AppendFormat(TempExtensionFormat, path).ToString();
            stringBuilder.Length = 0;
            var backupFilePath = stringBuilder.AppendFormat(BackupExtensionFormat, path).ToString();

            File.WriteAllBytes(tempFilePath, bytes);
            try
            {
                // File.Replace moves the temp file over the target and keeps the old contents as
                // the .bak file, replacing any earlier backup.
                File.Replace(tempFilePath, path, backupFilePath);
            }
            catch (Exception)
            {
                // This fallback reaches the same end state by hand: the old backup is removed, the
                // current file is copied to the backup, the temp file is copied into place, and
                // the temp file is deleted. Any failure during these steps propagates to the
                // caller.
                Debug.Log($"File Replace failed for path {path}, trying manual deletion and copying...");

                if (File.Exists(backupFilePath))
                {
                    File.Delete(backupFilePath);
                }

                File.Copy(path, backupFilePath);

                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                File.Copy(tempFilePath, path);
                File.Delete(tempFilePath);
                Debug.Log($"Manual deletion and copying seems to be successful. Continuing...");
            }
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
            if (File.Exists(path))
            {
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
            Write(path, Encoding.UTF8.GetBytes(JsonUtility.ToJson(obj)));
        }

        public T JsonDeserialize<T>(string path)
        {
            var bytes = Read(path);
            return JsonUtility.FromJson<T>(Encoding.UTF8.GetString(bytes));
        }

        /// <summary>
        /// Both paths resolve under the root. With overwrite false, File.Copy throws if the
        /// destination already exists.
        /// </summary>
        public void Copy(string srcPath, string dstPath, bool overwrite)
        {
            srcPath = GetFilePath(srcPath);
            dstPath = GetFilePath(dstPath);
            File.Copy(srcPath, dstPath, overwrite);
        }

        private static void CopyDirectory(string sourceDir, string destinationDir, bool recursive)
        {
            // Throws DirectoryNotFoundException when the source is missing.
            var dir = new DirectoryInfo(sourceDir);

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory not found: " + dir.FullName);
            }

            // Subdirectories are listed before the destination is created, so a destination nested
            // directly inside the source is not walked into.
            DirectoryInfo[] dirs = dir.GetDirectories();
            Directory.CreateDirectory(destinationDir);

            foreach (FileInfo file in dir.GetFiles())
            {
                string targetFilePath = Path.Combine(destinationDir, file.Name);
                FileInfo copiedFile = null;
                // A file that already exists in the destination is left untouched and skipped.
                if (!File.Exists(targetFilePath))
                {
                    copiedFile = file.CopyTo(targetFilePath);
                }
                else
                {
                    Debug.Log($"Trying to copy file {file} to path {targetFilePath}, but it seems like the file already exists. Skipping and going to next...");
                    continue;
                }
                // A size mismatch triggers up to 4 overwriting copies. If the sizes still differ
                // after the fourth copy, an error is logged and the loop ends without throwing.
                int retryCount = 0;
                while (file.Length != copiedFile.Length && retryCount < 4) {
                    copiedFile = file.CopyTo(targetFilePath, true);
                    retryCount++;
                    if (retryCount >= 4 && file.Length != copiedFile.Length)
                    {
                        Debug.LogError($"Copying of file {file} to targetfile {copiedFile} at path {targetFilePath} seems to have been unsuccessful as their file sizes have a mismatch. Please check the files manually.");
                    }
                }
            }

            // Each subdirectory is copied into a folder of the same name under the destination,
            // using the same skip and retry rules.
            if (recursive)
            {
                foreach (var subDir in dirs)
                {
                    string newDestinationDir = Path.Combine(destinationDir, subDir.Name);
                    CopyDirectory(subDir.FullName, newDestinationDir, true);
                }
            }
        }
    }
}
