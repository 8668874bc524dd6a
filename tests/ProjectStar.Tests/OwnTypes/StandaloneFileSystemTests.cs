using System;
using System.Collections.Generic;
using System.IO;
using Gardaro.Framework.FileSystem;
using Xunit;

namespace ProjectStar.Tests.OwnTypes
{
    public class StandaloneFileSystemTests : IDisposable
    {
        [Serializable]
        public class Slot
        {
            public string scene;
            public List<int> keys = new List<int>();
        }

        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own temp folder, and Dispose
        /// removes it.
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
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        [Fact]
        public void ASaveWrittenIsReadBackWithItsData()
        {
            fs.Serialize("save0.dat", new Slot { scene = "Town", keys = { 3, 5 } });

            Assert.True(fs.Exists("save0.dat"));
            var loaded = fs.Deserialize<Slot>("save0.dat");
            Assert.Equal("Town", loaded.scene);
            Assert.Equal(new[] { 3, 5 }, loaded.keys);
        }

        [Fact]
        public void ABrokenSaveIsReadFromTheBackupOfThePreviousWrite()
        {
            fs.Serialize("save0.dat", new Slot { scene = "Town" });
            // The second write keeps the first save's contents as the backup.
            fs.Serialize("save0.dat", new Slot { scene = "Castle" });
            Assert.Equal("Castle", fs.Deserialize<Slot>("save0.dat").scene);

            // Overwriting the save with three unreadable bytes makes Deserialize fall back to the
            // backup, which holds Town.
            File.WriteAllBytes(fs.GetFilePath("save0.dat"), new byte[] { 1, 2, 3 });
            Assert.Equal("Town", fs.Deserialize<Slot>("save0.dat").scene);

            File.WriteAllBytes(fs.GetFilePath("save0.dat") + ".bak", new byte[] { 4 });
            // With both the save and the backup broken, Deserialize returns null instead of
            // throwing.
            Assert.Null(fs.Deserialize<Slot>("save0.dat"));
        }
    }
}
