// The start: for now it loads the game assembly and says how much of it is built.
using System;
using System.Reflection;

namespace ProjectStar.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var game = Assembly.Load("ProjectStar");
            Console.WriteLine($"[Host] {game.GetName().Name}: {game.GetTypes().Length} types built");
            return 0;
        }
    }
}
