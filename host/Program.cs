// The start: does Unity's part for the first scene (the objects it holds for ProjectStar.Main), then runs
// the Unity stand-in's player loop for the frames given on the command line and quits.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

namespace ProjectStar.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = args.Length > 0 ? int.Parse(args[0]) : 180;
            string root = Directory.GetCurrentDirectory();
            Engine.PersistentDataPath = Path.Combine(root, "run", "persistent");
            Engine.AssetsPath = Path.Combine(root, "assets");

            int exceptions = 0;
            Application.logMessageReceived += (condition, stack, type) => { if (type == LogType.Exception) exceptions++; };

            var game = Assembly.Load("ProjectStar");
            var mainType = game.GetType("ProjectStar.Main");
            if (mainType == null)
            {
                Console.WriteLine($"[Host] ProjectStar.Main is not built yet; {game.GetTypes().Length} game types built");
                return 0;
            }

            // The first scene: Main with its two players, as Unity's serializer fills them.
            var p1 = new GameObject("Player1");
            var p2 = new GameObject("Player2");
            var mainObject = new GameObject("Main");
            mainObject.SetActive(false);
            var main = mainObject.AddComponent(mainType);
            mainType.GetField("p1", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, p1);
            mainType.GetField("p2", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, p2);
            mainObject.SetActive(true);

            for (int i = 0; i < frames && !Engine.HasQuit; i++)
            {
                Engine.RunFrame();
            }
            Engine.Quit();
            Console.WriteLine($"[Host] ran {Time.frameCount} frames, {exceptions} exceptions");
            return exceptions == 0 ? 0 : 1;
        }
    }
}
