using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide engine: game tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Each game test starts on a fresh engine stand-in with its own data and camera folders.
    public abstract class GameTest : IDisposable
    {
        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        protected readonly string DataFolder;

        protected GameTest()
        {
            EngineHost.Reset();
            // the shipped settings of this checkout, wherever the tests were built to
            EngineHost.ResourcesFolder = Path.Combine(Path.GetDirectoryName(SourceFile()), "..", "QuestModel", "Resources");
            DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            EngineHost.DataFolder = DataFolder;
            EngineHost.CameraFolder = Path.Combine(DataFolder, "Camera");
            Directory.CreateDirectory(EngineHost.CameraFolder);
            // the capture library reads its folder from the environment
            setenv("ENGINE_CAMERA_DIR", EngineHost.CameraFolder, 1);
        }

        static string SourceFile([CallerFilePath] string path = null) { return path; }

        public virtual void Dispose()
        {
            EngineHost.Reset();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }

        // The edition's configs with the shipped blocks, whose JSON GameConfigManager builds, and the
        // Translator that reads them; build inside EngineHost.Build.
        protected static GameConfig ShippedBlocks()
        {
            var config = ScriptableObject.CreateInstance<GameConfig>();
            config.BlocksManager = Resources.Load<BlocksManager>("BlocksManager");
            var manager = Add<GameConfigManager>();
            manager.GameConfig = config;
            manager.BlockConfig = Resources.Load<BlockLocalizeConfig>("BlockLocalizeConfig");
            Add<Translator>();
            return config;
        }

        // Frames until the condition holds, giving the servers real time to answer.
        protected static void Until(Func<bool> condition)
        {
            var end = DateTime.UtcNow.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                EngineHost.Step();
                Thread.Sleep(2);
            }
        }

        // A component on a new object, awake as the engine wakes what a scene holds.
        protected static T Add<T>(string name = null) where T : Component
        {
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }
    }
}
