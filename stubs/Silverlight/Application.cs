// Stand-in for the Silverlight 2 plug-in: the application object and its start-up and error events.
// Leaves out the real plug-in's .xap packaging, browser integration and out-of-browser settings.
using System.Collections.Generic;
using System.Windows.Interop;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public SilverlightHost Host { get; private set; }
        public UIElement RootVisual { get; set; }

        public Application()
        {
            Host = new SilverlightHost();
            Current = this;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        internal void RaiseStartup() { if (Startup != null) Startup(this, new StartupEventArgs()); }
        internal void RaiseExit() { if (Exit != null) Exit(this, EventArgs.Empty); }
        internal void RaiseUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            if (UnhandledException != null) UnhandledException(this, e);
        }
    }

    /// <summary>
    /// This type carries no data here, while Silverlight's StartupEventArgs also gives the page's
    /// InitParams.
    /// </summary>
    public class StartupEventArgs : EventArgs
    {
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }

        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public int MaxFrameRate { get; set; } = 60;
    }
}

namespace System.Windows.Threading
{

    /// <summary>Queues work for the next frame; the plug-in host runs it.</summary>
    public class Dispatcher
    {
        internal readonly Queue<Action> queue = new Queue<Action>();

        /// <summary>
        /// This method returns nothing, while Silverlight's BeginInvoke returns a
        /// DispatcherOperation. The action never runs by itself: it waits until PluginHost.Frame
        /// drains the queue.
        /// </summary>
        public void BeginInvoke(Action a)
        {
            queue.Enqueue(a);
        }
    }
}
