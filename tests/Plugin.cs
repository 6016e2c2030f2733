using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Kimchity.Data;

namespace Kimchity.Tests
{
    /// <summary>Starts the app in the plug-in host, as the start program does.</summary>
    static class Plugin
    {
        public static PluginHost Start()
        {
            var host = new PluginHost();
            host.Start(new App());
            // A Game left by an earlier test must be finalized now, not during this one: its
            // finalizer clears ObjData.Instance.
            Game.Instance = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return host;
        }

        public static void Frames(this PluginHost host, int count)
        {
            for (int i = 0; i < count; i++)
                host.Frame();
        }

        /// <summary>The stored high score; null removes the file.</summary>
        public static void StoreHighScore(string score)
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
                storage.DeleteFile(HighScore._fileName);
            if (score != null)
            {
                HighScore._highestScore = score;
                HighScore.WriteOutHighScore();
            }
        }

        /// <summary>The lines of `show` for one element type, such as "Cloud".</summary>
        public static string[] Lines(this PluginHost host, string type)
        {
            return host.Show().Split('\n').Select(l => l.Trim()).Where(l => Regex.IsMatch(l, "^" + type + "\\b")).ToArray();
        }
    }
}
