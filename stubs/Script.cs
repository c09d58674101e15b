// Stand-in for the game's .NET script hook: the script base class, the settings file, the game and
// its native calls. Only what the script calls, plus the game's side (a key press, a tick).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace GTA
{
    /// <summary>
    /// Imitates the script hook's script base class, settings file, game and native calls; PressKey
    /// and RaiseTick act as the game, firing bound keys and KeyDown and Tick handlers.
    /// </summary>
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class KeyEventArgs : EventArgs
    {
        public KeyEventArgs(Keys key) { Key = key; }

        public Keys Key { get; private set; }
    }

    public abstract class Script
    {
        private readonly Dictionary<Keys, Action> boundKeys = new Dictionary<Keys, Action>();

        public event KeyEventHandler KeyDown;
        public event EventHandler Tick;

        public int Interval { get; set; }

        public Player Player { get { return World.Player; } }

        public void BindKey(Keys key, Action method)
        {
            Action bound;
            boundKeys.TryGetValue(key, out bound);
            boundKeys[key] = bound + method;
        }

        public static void Wait(int ms)
        {
            // Blocks the calling thread, while the script hook's Wait pauses only the script and
            // the game keeps running.
            Thread.Sleep(ms);
        }

        public static bool Exists(Object thing)
        {
            return thing != null && !thing.Deleted;
        }

        // The game's side: the player presses a key.
        public void PressKey(Keys key)
        {
            Action bound;
            if (boundKeys.TryGetValue(key, out bound)) bound();
            KeyDown?.Invoke(this, new KeyEventArgs(key));
        }

        // The game's side: one tick of the script.
        public void RaiseTick()
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }

    public static class Game
    {
        // The folder of the running program; its scripts/ folder holds the scripts' settings.
        public static string InstallFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static void DisplayText(string text)
        {
            World.Print("text: " + text);
        }
    }

    /// <summary>An INI file: [category] lines, then name=value lines.</summary>
    public class SettingsFile
    {
        private readonly string path;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private SettingsFile(string path) { this.path = path; }

        public static SettingsFile Open(string path)
        {
            return new SettingsFile(path.Replace('\\', Path.DirectorySeparatorChar));
        }

        public void Load()
        {
            values.Clear();
            if (!File.Exists(path)) return;
            string category = "";
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    category = line.Substring(1, line.Length - 2).Trim();
                else if (equals > 0)
                    values[category + "\n" + line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }

        public Keys GetValueKey(string name, string category, Keys defaultValue)
        {
            string text;
            Keys key;
            if (values.TryGetValue(category + "\n" + name, out text) && Enum.TryParse(text, true, out key) && Enum.IsDefined(typeof(Keys), key))
                return key;
            return defaultValue;
        }
    }
}

namespace GTA.Native
{
    public static class Function
    {
        public static void Call(string name, params object[] args)
        {
            // Only prints the call; no native function runs in the game.
            World.Print("native " + name + "(" + string.Join(", ", args.Select(arg =>
                arg is string ? "\"" + arg + "\"" : Convert.ToString(arg, CultureInfo.InvariantCulture))) + ")");
        }
    }
}
