using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Kimchity.Data;
using Kimchity.Model;

namespace Kimchity.Tests
{
    /// <summary>Starts the app in the plug-in host, as the start program does.</summary>
    static class Plugin
    {
        public static PluginHost Start()
        {
            // A new program holds no high score until the title reads the stored one.
            HighScore._highestScore = null;
            var host = new PluginHost();
            host.Start(new App());
            // A Game left by an earlier test must be finalized now, not during this one: its
            // finalizer clears ObjData.Instance.
            Game.Instance = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return host;
        }

        /// <summary>Clicks START as the first input and lets the 60 frames of the start phase pass.
        /// With a schedule, the game reads it as its data.xml instead of the shipped one.</summary>
        public static PluginHost StartGame(params string[] schedule)
        {
            var host = Start();
            if (schedule.Length != 0)
            {
                string folder = Path.Combine(Path.GetTempPath(), "kimchity-tests");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "data.xml"), "<items>" + string.Concat(schedule) + "</items>");
                Directory.SetCurrentDirectory(folder);
            }
            host.Click("StartButton");
            host.Frames(60);
            return host;
        }

        /// <summary>An item of a schedule. StartGame("") plays an empty one.</summary>
        public static string Item(int frame, string type, string side, double speed, int bullet = 0, int life = 10, double above = 0, int ret = 0)
        {
            return FormattableString.Invariant($"<item flame='{frame}' type='{type}' subtype='0' side='{side}' above='{above}' speed='{speed}' firepos='0' bullet='{bullet}' life='{life}' ret='{ret}'/>");
        }

        public static void Frames(this PluginHost host, int count)
        {
            for (int i = 0; i < count; i++)
                host.Frame();
        }

        /// <summary>Holds a key down for a number of frames, then lets it go.</summary>
        public static void Hold(this PluginHost host, Key key, int frames)
        {
            host.KeyDown(key);
            host.Frames(frames);
            host.KeyUp(key);
        }

        /// <summary>The stored high score; null removes the file.</summary>
        public static void StoreHighScore(string score)
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                storage.DeleteFile(HighScore._fileName);
                if (score != null)
                {
                    using (var writer = new StreamWriter(storage.CreateFile(HighScore._fileName)))
                        writer.WriteLine(score);
                }
            }
        }

        /// <summary>The text of a named TextBlock, as `show` prints it.</summary>
        public static string Text(this PluginHost host, string name)
        {
            return Regex.Match(host.Show(), "#" + name + " @-?\\d+,-?\\d+ \"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>The game's score, which SCORE shows with a lag.</summary>
        public static uint Score()
        {
            return (uint)typeof(Game).GetField("score", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.Instance);
        }

        /// <summary>The opacity of the one effect sprite of a type.</summary>
        public static double Opacity<T>() where T : UIElement
        {
            return ObjData.Instance._effectArray.Select(e => e.uielement).OfType<T>().Single().Opacity;
        }

        /// <summary>The lines of `show` for one element type, such as "Cloud".</summary>
        public static string[] Lines(this PluginHost host, string type)
        {
            return host.Show().Split('\n').Select(l => l.Trim()).Where(l => Regex.IsMatch(l, "^" + type + "\\b")).ToArray();
        }
    }
}
