/*
 * Sets up the application by hooking the startup, exit and unhandled-exception handlers, capping
 * the frame rate at 60 and, on startup, making a new PageSwitcher the root visual. When no
 * debugger is attached, an unhandled exception is marked handled and later reported to the hosting
 * page. The report is a script that throws a JavaScript Error carrying the exception's message and
 * stack trace.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
namespace Kimchity
{
    public partial class App : Application
    {

        public App() {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;
        
            // Caps host rendering at 60 frames per second; it is set before InitializeComponent
            // loads the XAML.
            this.Host.Settings.MaxFrameRate = 60;
            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e) {
            this.RootVisual = new PageSwitcher();
        }

        private void Application_Exit(object sender, EventArgs e) {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e) {
            if (!System.Diagnostics.Debugger.IsAttached) {
                // Marking the exception handled keeps the application running. With a debugger
                // attached it is left unhandled so the debugger can break on it.
                e.Handled = true;

                // BeginInvoke queues the report on the dispatcher, so it runs after this handler
                // has returned.
                Deployment.Current.Dispatcher.BeginInvoke(delegate {
                    ReportErrorToDOM(e);
                });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e) {
            // Any exception thrown while building or evaluating the script is swallowed by the
            // empty catch below.
            try {
                String errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF pairs become a literal backslash-n,
                // so the text can sit inside the double-quoted JavaScript string built on the next
                // line.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n");

                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception) {
            }
        }

    }
}
