// Stand-in for the browser page that embeds the Silverlight 2 plug-in: it creates the App, hands it
// to the plug-in host, and reads commands from standard input, one a line:
//   down KEY, up KEY, click NAME, wait N, show, blur, focus
// At the end of input it raises Application.Exit. There is no window: `show` prints the screen as text.
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Silverlight.Host
{
    public static class Program
    {
        public static void Main()
        {
            var host = new PluginHost();
            var app = new Kimchity.App();
            host.Start(app);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                string argument = words.Length > 1 ? words[1].Trim() : "";
                Key key;
                int frames;
                switch (words[0])
                {
                    case "down":
                    case "up":
                        if (!Enum.TryParse(argument, out key) || !Enum.IsDefined(typeof(Key), key))
                            Console.Error.WriteLine("unknown key: " + argument);
                        else if (words[0] == "down")
                            host.KeyDown(key);
                        else
                            host.KeyUp(key);
                        break;
                    case "click":
                        if (!host.Click(argument))
                            Console.Error.WriteLine("no visible button named " + argument);
                        break;
                    case "wait":
                        if (!int.TryParse(argument, out frames))
                        {
                            Console.Error.WriteLine("wait takes a number of frames: " + argument);
                            break;
                        }
                        for (int i = 0; i < frames; i++)
                        {
                            host.Frame();
                            Thread.Sleep(1000 / app.Host.Settings.MaxFrameRate);
                        }
                        break;
                    case "show":
                        Console.Write(host.Show());
                        break;
                    case "blur":
                        host.Blur();
                        break;
                    case "focus":
                        host.Focus();
                        break;
                    default:
                        Console.Error.WriteLine("unknown command: " + line.Trim());
                        break;
                }
            }
            host.Exit();
        }
    }
}
