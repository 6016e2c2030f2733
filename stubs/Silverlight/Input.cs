// Stand-in for the Silverlight 2 plug-in: keyboard input and the browser bridge.
// Leaves out the browser's DOM and script engine: HtmlPage.Window.Eval writes the script to
// standard error instead of running it.
namespace System.Windows.Input
{
    public enum Key
    {
        Shift,
        Left,
        Up,
        Right,
        Down,
        X,
        Z,
    }

    [Flags]
    public enum ModifierKeys
    {
        None = 0,
        Shift = 4,
    }

    public static class Keyboard
    {
        public static ModifierKeys Modifiers { get; internal set; }
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; private set; }
        public bool Handled { get; set; }

        internal KeyEventArgs(Key key)
        {
            Key = key;
        }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>There is no page script here: the script goes to standard error.</summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
