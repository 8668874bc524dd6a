/*
 * Checks that saves written through the serializer read back intact, and that a damaged save falls
 * back to the backup left by the previous write, or yields null when that backup is damaged too.
 * xUnit makes a fresh instance per test, so each test gets its own temporary root, set up in the
 * constructor and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Gardaro.Framework.FileSystem;
using Xunit;

namespace ProjectStar.Tests.OwnTypes
{
    public class StandaloneFileSystemTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps each test's root apart from the others.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "own-types-fs-" + Guid.NewGuid().ToString("N"));
        readonly StandaloneFileSystem fs;

        public StandaloneFileSystemTests()
        {
            fs = new StandaloneFileSystem(new CQ3Serializer());
            fs.Initialize(root);
        }

        public void Dispose()
        {
            // Recursive delete also removes the .bak files beside each save.
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        [Fact]
        public void ASaveWrittenIsReadBackWithItsData()
        {
            fs.Serialize("save0.dat", new QuestSaveData("Town", new List<string> { "Gate", "Town" }));

            Assert.True(fs.Exists("save0.dat"));
            var loaded = fs.Deserialize<QuestSaveData>("save0.dat");
            Assert.Equal("Town", loaded.currentFsmState);
            Assert.Equal(new[] { "Gate", "Town" }, loaded.fsmStateHistory);
        }

        [Fact]
        public void ABrokenSaveIsReadFromTheBackupOfThePreviousWrite()
        {
            fs.Serialize("save0.dat", new QuestSaveData("Town", null));
            // The second write leaves the earlier "Town" save in the backup, so the fallback is
            // distinguishable from the current "Castle".
            fs.Serialize("save0.dat", new QuestSaveData("Castle", null));
            Assert.Equal("Castle", fs.Deserialize<QuestSaveData>("save0.dat").currentFsmState);

            File.WriteAllBytes(fs.GetFilePath("save0.dat"), new byte[] { 1, 2, 3 });
            Assert.Equal("Town", fs.Deserialize<QuestSaveData>("save0.dat").currentFsmState);

            File.WriteAllBytes(fs.GetFilePath("save0.dat") + ".bak", new byte[] { 4 });
            // With both files unreadable, Deserialize returns null rather than throwing.
            Assert.Null(fs.Deserialize<QuestSaveData>("save0.dat"));
        }
    }
}
