using System;
using System.Linq;
using UnityEngine;

namespace Example
{
    // Starts the game on the engine stand-in, then plays the typed commands, one a line.
    public static class Program
    {
        public static void Main(string[] args)
        {
            int seed = args.Length == 2 && args[0] == "--seed" ? int.Parse(args[1]) : Environment.TickCount;
            var player = new Player(Console.Out);
            Scenes.Register();
            Engine.Start(0, seed);
            Engine.Run(0.1f);
            string line;
            while ((line = Console.ReadLine()) != null) player.Run(line);
        }
    }
}
