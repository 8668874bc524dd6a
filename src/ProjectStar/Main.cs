/*
 * Starts the game. Awake builds five system groups over the shared contexts and seeds the input,
 * camera, file system, player and game state. It then initializes the object and save managers and
 * keeps this object across scene loads. Start initializes the groups. Update runs the
 * initialization group then simulation, FixedUpdate runs the fixed step group, and LateUpdate runs
 * late simulation then presentation. Quitting tears the groups down in reverse order. Exceptions
 * are written into a timestamped Crashes folder together with a copy of the player log.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Gardaro.Framework.FileSystem;

namespace ProjectStar
{
    public class Main : MonoBehaviour
    {
        private InitializationSystemGroup initializationSystemGroup;
        private SimulationSystemGroup simulationSystemGroup;
        private FixedStepSimulationSystemGroup fixedStepSimulationSystemGroup;
        private LateSimulationSystemGroup lateSimulationSystemGroup;
        private PresentationSystemGroup presentationSystemGroup;

        [SerializeField] private GameObject p1;
        [SerializeField] private GameObject p2;
        public static bool SaveMigrated = false;


        private void Awake()
        {
            Debug.Log("[Framework] ===== Awake Main");

            // Registered before the rest of Awake, so exceptions thrown later in startup are
            // already captured.
            InitializeExceptionHandler();

            initializationSystemGroup = new InitializationSystemGroup(Contexts.sharedInstance);
            simulationSystemGroup = new SimulationSystemGroup(Contexts.sharedInstance);
            fixedStepSimulationSystemGroup = new FixedStepSimulationSystemGroup(Contexts.sharedInstance);
            lateSimulationSystemGroup = new LateSimulationSystemGroup(Contexts.sharedInstance);
            presentationSystemGroup = new PresentationSystemGroup(Contexts.sharedInstance);

            // The input stack starts with World as its only state, alongside one entity tagged
            // with the Console input type.
            Contexts.sharedInstance.input.CreateEntity().AddInputSystemType(InputSystemType.Console);
            Contexts.sharedInstance.input.SetInputStack(new InputStack());
            Contexts.sharedInstance.input.inputStack.value.Push(InputState.World);

            Contexts.sharedInstance.view.SetCameraStacks(new CameraOffsetStack(), new CameraFovStack(), new CameraRotationStack());
            // The FOV stack starts with one regular base entry of 1, while the offset and rotation
            // stacks start empty.
            Contexts.sharedInstance.view.cameraStacks.fovStack.Push(new CameraFovStackInfo(1, CameraStackInfoType.REGULAR, true));
            Contexts.sharedInstance.view.SetCurrentCameraInfo(default, default, default, default, default, default, default, default);

            Contexts.sharedInstance.framework.SetFileSystem(FileSystemHelper.GetFileSystem());


            Contexts.sharedInstance.game.SetSecondPlayer(p2);

            // GameObjectManager.Instance must already exist when Main wakes. The second player
            // stays parked off camera until moved.
            p2.transform.position = GameObjectManager.Instance.offCameraPos;

            Contexts.sharedInstance.gameState.ReplaceQuestFastForwardData(new Dictionary<QuestData, Dictionary<UnitSpawner, int>>());
            Contexts.sharedInstance.gameState.isInGame = true;
            Contexts.sharedInstance.game.SetCutsceneOwner(null);

            // Fills the prefab address table before any system can spawn, since the systems are
            // only initialized in Start.
            GameObjectManager.Instance.Initialize();

            SaveGameManager.Instance.Initialize();

            // Children under this object also persist, including a GameObjectManager, which
            // destroys itself without a Main ancestor.
            DontDestroyOnLoad(gameObject);

            ContextsIdExtensions.SubscribeId(Contexts.sharedInstance);
            AddressableSingletonScriptableObject<ShaderPropertyIDTable>.Instance.Populate();

            Application.targetFrameRate = 60;

            // Plain logs get no stack trace, warnings keep script frames only, and errors keep
            // full traces.
            Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.None);
            Application.SetStackTraceLogType(LogType.Warning, StackTraceLogType.ScriptOnly);
            Application.SetStackTraceLogType(LogType.Error, StackTraceLogType.Full);
        }

        /// <summary>
        /// Start runs after Awake of the objects in the loaded scene, so the singletons and
        /// contexts set up above are ready for the systems.
        /// </summary>
        private void Start()
        {
            initializationSystemGroup.Initialize();
            simulationSystemGroup.Initialize();
            fixedStepSimulationSystemGroup.Initialize();
            lateSimulationSystemGroup.Initialize();
            presentationSystemGroup.Initialize();
        }

        private void InitializeExceptionHandler()
        {
            Application.logMessageReceived += LogErrorsToSaveFolder;
        }

        private void LogErrorsToSaveFolder(string condition, string stackTrace, LogType type)
        {
            // Does nothing while quitting and for every log type other than Exception.
            if (!QuitUtility.isQuitting &&  type == LogType.Exception)
            {
                IFileSystem fs = Contexts.sharedInstance.framework.fileSystem.value;
                // The folder name has one-second resolution. Two exceptions in the same second
                // share it, and the existence checks below keep the first one's files.
                string crashesRelPath = Path.Combine("Crashes", DateTime.Now.ToString("yyyy-MM-dd_HHmmss"));
                string logFileRelPath = Path.Combine(crashesRelPath, "error.log");

                string logContent = $"{type}\n\n{condition}\n\n{stackTrace}";

                // error.log goes through the abstract file system with a relative path, while the
                // player log copy below uses File directly on the absolute path GetFilePath
                // returns.
                if (!fs.Exists(logFileRelPath))
                {
                    fs.Write(logFileRelPath, Encoding.UTF8.GetBytes(logContent));
                }

                string originalLogPath = Application.consoleLogPath;
                string targetLogPath = fs.GetFilePath(Path.Combine(crashesRelPath, "output_log.txt"));

                if (!File.Exists(targetLogPath))
                {
                    // File.Copy without overwrite throws if the target exists, hence the check.
                    // consoleLogPath is Unity's current player log.
                    File.Copy(originalLogPath, targetLogPath);
                }
            }
        }

        /// <summary>
        /// Initialization systems execute every frame before simulation, each group followed by its
        /// Cleanup.
        /// </summary>
        void Update()
        {
            initializationSystemGroup.Execute();
            initializationSystemGroup.Cleanup();

            simulationSystemGroup.Execute();
            simulationSystemGroup.Cleanup();
        }

        void FixedUpdate()
        {
            fixedStepSimulationSystemGroup.Execute();
            fixedStepSimulationSystemGroup.Cleanup();
        }

        void LateUpdate()
        {
            lateSimulationSystemGroup.Execute();
            lateSimulationSystemGroup.Cleanup();

            presentationSystemGroup.Execute();
            presentationSystemGroup.Cleanup();
        }

        private void OnApplicationQuit()
        {
            presentationSystemGroup.TearDown();
            lateSimulationSystemGroup.TearDown();
            fixedStepSimulationSystemGroup.TearDown();
            simulationSystemGroup.TearDown();
            initializationSystemGroup.TearDown();
        }

        /// <summary>
        /// Counts only active Main objects. It returns false when more than one exists, and true
        /// for one or none.
        /// </summary>
        public static bool ValidateMain()
        {
            var targets = FindObjectsOfType(typeof(Main));
            if (targets.Length > 1)
            {
                return false;
            }

            return true;
        }
    }
}
