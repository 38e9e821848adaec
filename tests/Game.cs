using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // A new start of the game as the example makes it: the scripts' static state as a new process has it,
    // scene 0 loaded, then a player's typed commands.
    sealed class Game
    {
        // The scripts' static fields as they stand before any game ran.
        static readonly (FieldInfo field, object value)[] initial = typeof(ChainPull).Assembly.GetTypes()
            .Where(type => !type.ContainsGenericParameters)
            .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(field => !field.IsLiteral && !field.IsInitOnly)
            .Select(field => (field, field.GetValue(null)))
            .ToArray();

        readonly StringWriter output = new StringWriter();
        readonly Player player;

        public Game(int seed = 1, int scene = 0)
        {
            // Readonly statics are left out of the list, so what they hold carries over from
            // earlier games. The rest go back to their first values.
            foreach (var (field, value) in initial) field.SetValue(null, value);
            player = new Player(output);
            Scenes.Register();
            Engine.Start(scene, seed);
            // The first frames of the scene have run before any command is played.
            Engine.Run(0.1f);
        }

        // Into the garage with the promotion alert answered; seeds pick the service demands:
        // 1 wash, dish, engine (battery, water); 3 electric, dish, engine; 5 petrol, fan stock, engine; 6 petrol, light, spoiler 2; 7 tires, fan stock, engine.
        public static Game Garage(int seed = 1) => new Game(seed).Play("wait 1.5", "tap PRIDALINStartAlert_No_Btn", "wait 1", "tap PlayButton", "wait 2");

        /// <summary>
        /// The 13 s wait lets the car come in and its demands show.
        /// </summary>
        public static Game CheckedIn(int seed) => Garage(seed).Play("tap FChain_Png", "wait 13");

        public static Game Map(int number) => Garage().Play("tap MoveToRacing", "wait 1.5", $"tap Map{number}ImgForUI", "wait 1.5");

        // Back on the map choice after a race on Map1: the fixed step stays 0.05 s, longer than a frame.
        public static Game Raced() => Map(1).Play("tap Car_1_Image", "wait 1", "tap PlayButton", "wait 4", "key Escape", "wait 1");

        public Game Play(params string[] commands)
        {
            foreach (var command in commands) player.Run(command);
            return this;
        }

        public string Said => output.ToString();

        /// <summary>
        /// mark comes from Mark. Output only grows, so an earlier mark is always in range.
        /// </summary>
        public string SaidSince(int mark) => output.ToString().Substring(mark);

        public int Mark => output.ToString().Length;

        public static GameObject Find(string name) => Player.Find(name);

        public static T Script<T>(string name) where T : class => Find(name).GetComponent<T>();

        public static string Text(string name) => Script<TextMesh>(name).text;

        // Runs frame by frame and tells whether the condition held in any of them.
        public static bool Sometime(float seconds, Func<bool> condition)
        {
            bool seen = false;
            // The condition is checked after each frame, never before the first, and the clock
            // moves on by the whole span.
            for (float t = 0; t < seconds; t += Engine.FrameTime)
            {
                Engine.Frame();
                seen |= condition();
            }
            return seen;
        }
    }
}
