// Stand-in for the game: it loads a script assembly the way the game's script hook does, creates
// each script in it, then plays the player's and the world's part, one command a line from
// standard input: a key name, "wait N", "goto X Y Z", "ped X Y Z", "car X Y Z", "enter" or "die".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GTA;

namespace GameStandIn
{
    public static class Host
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono ScriptHook.exe SCRIPT.dll < COMMANDS");
                return 2;
            }
            var scripts = new List<Script>();
            foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
                if (type.IsSubclassOf(typeof(Script)) && !type.IsAbstract)
                    scripts.Add((Script)Activator.CreateInstance(type));

            Ped player = World.Player.Character;
            Vehicle car = null;
            int now = 0;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                Keys key;
                switch (words[0])
                {
                    // Script time passes only inside a wait, one simulated millisecond a step, and
                    // each script ticks when that count is a multiple of its Interval; between
                    // commands no script ticks at all, unlike the game, whose scripts keep ticking
                    // while it runs.
                    case "wait":
                        int slept = now, end = now + int.Parse(words[1]);
                        while (now < end)
                        {
                            now++;
                            foreach (Script script in scripts)
                                if (now % Math.Max(1, script.Interval) == 0)
                                {
                                    Thread.Sleep(now - slept);
                                    slept = now;
                                    script.RaiseTick();
                                }
                        }
                        Thread.Sleep(now - slept);
                        break;
                    case "goto": player.Position = At(words); break;
                    case "ped": World.PutPed(At(words)); break;
                    case "car": car = World.PutVehicle(At(words)); break;
                    case "enter": if (car != null) player.WarpIntoVehicle(car); break;
                    case "die": player.Kill(); break;
                    default:
                        if (Enum.TryParse(words[0], out key) && Enum.IsDefined(typeof(Keys), key))
                            foreach (Script script in scripts) script.PressKey(key);
                        else
                            Console.WriteLine("unknown command: " + line);
                        break;
                }
            }
            return 0;
        }

        private static Vector3 At(string[] words)
        {
            Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
            return new Vector3(number(1), number(2), number(3));
        }
    }
}
