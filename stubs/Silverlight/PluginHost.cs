// Stand-in for the Silverlight 2 plug-in: the part of it that runs an application. It starts the
// app, runs frames (queued dispatcher work, Loaded, CompositionTarget.Rendering), hands on keys,
// clicks and focus, and shows the element tree as text. Leaves out drawing, sound output, the
// browser's script engine and real time: a frame runs when the caller asks for one.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public class PluginHost
    {
        private Application app;
        private HashSet<FrameworkElement> loaded;

        /// <summary>Clears the plug-in's static state, makes the app's folder the current directory
        /// (the package root), raises Startup, then Loaded on the tree that Startup set.</summary>
        public void Start(Application app)
        {
            this.app = app;
            loaded = new HashSet<FrameworkElement>();
            CompositionTarget.Clear();
            Deployment.Current.Dispatcher.queue.Clear();
            Keyboard.Modifiers = ModifierKeys.None;
            Directory.SetCurrentDirectory(Path.GetDirectoryName(app.GetType().Assembly.Location));
            Guard(app.RaiseStartup);
            RaiseLoaded();
        }

        /// <summary>One frame: the queued dispatcher work, Loaded on each element that has newly
        /// joined the tree, then CompositionTarget.Rendering.</summary>
        public void Frame()
        {
            Queue<Action> queue = Deployment.Current.Dispatcher.queue;
            for (int count = queue.Count; count > 0; --count)
                Guard(queue.Dequeue());
            RaiseLoaded();
            Guard(CompositionTarget.RaiseRendering);
        }

        /// <summary>Loaded on each element that has newly joined the tree under RootVisual.</summary>
        private void RaiseLoaded()
        {
            var inTree = Walk(app.RootVisual, 0, false).Select(w => w.element).OfType<FrameworkElement>().ToList();
            var now = new HashSet<FrameworkElement>(inTree);
            foreach (FrameworkElement element in inTree)
            {
                if (!loaded.Contains(element))
                    Guard(element.RaiseLoaded);
            }
            loaded = now;
        }

        public void KeyDown(Key key)
        {
            if (key == Key.Shift)
                Keyboard.Modifiers |= ModifierKeys.Shift;
            var e = new KeyEventArgs(key);
            Bubble(e, element => element.RaiseKeyDown(e));
        }

        public void KeyUp(Key key)
        {
            if (key == Key.Shift)
                Keyboard.Modifiers &= ~ModifierKeys.Shift;
            var e = new KeyEventArgs(key);
            Bubble(e, element => element.RaiseKeyUp(e));
        }

        /// <summary>The plug-in loses focus.</summary>
        public void Blur()
        {
            var e = new RoutedEventArgs();
            Bubble(e, element => element.RaiseLostFocus(e));
        }

        /// <summary>The plug-in regains focus.</summary>
        public void Focus()
        {
            var e = new RoutedEventArgs();
            Bubble(e, element => element.RaiseGotFocus(e));
        }

        /// <summary>Raises Click on the visible Button with that name; false when there is none.</summary>
        public bool Click(string name)
        {
            ButtonBase button = Walk(app.RootVisual, 0, true).Select(w => w.element).OfType<ButtonBase>().FirstOrDefault(b => b.Name == name);
            if (button == null)
                return false;
            Guard(button.RaiseClick);
            return true;
        }

        public void Exit()
        {
            Guard(app.RaiseExit);
        }

        /// <summary>The screen as text: one line per visible element in tree order, indented two
        /// spaces per depth.</summary>
        public string Show()
        {
            var text = new StringBuilder();
            foreach (var (element, depth) in Walk(app.RootVisual, 0, true))
            {
                text.Append(' ', depth * 2).Append(element.GetType().Name);
                var fe = element as FrameworkElement;
                if (fe != null && !string.IsNullOrEmpty(fe.Name))
                    text.Append('#').Append(fe.Name);
                if (element.HasValue(Canvas.LeftProperty) || element.HasValue(Canvas.TopProperty))
                    text.Append(" @").Append(Pixels(element, Canvas.LeftProperty)).Append(',').Append(Pixels(element, Canvas.TopProperty));
                if (element is TextBlock textBlock)
                    text.Append(" \"").Append(textBlock.Text).Append('"');
                if (element is ButtonBase button)
                    text.Append(" \"").Append(button.Content).Append('"');
                text.Append('\n');
            }
            return text.ToString();
        }

        private static string Pixels(UIElement element, DependencyProperty dp)
        {
            return ((int)Math.Round((double)element.GetValue(dp))).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The tree under an element in order, with each element's depth; when visibleOnly,
        /// without collapsed elements and what they hold.</summary>
        private static IEnumerable<(UIElement element, int depth)> Walk(UIElement element, int depth, bool visibleOnly)
        {
            if (element == null || (visibleOnly && element.Visibility == Visibility.Collapsed))
                yield break;
            yield return (element, depth);
            foreach (UIElement child in element.VisualChildren)
            {
                foreach (var inner in Walk(child, depth + 1, visibleOnly))
                    yield return inner;
            }
        }

        /// <summary>Routes an event from the page shown (the innermost UserControl reached from
        /// RootVisual through Content) up through Parent; the route is fixed before it starts.</summary>
        private void Bubble(RoutedEventArgs e, Action<UIElement> raise)
        {
            UIElement page = app.RootVisual;
            while (page is UserControl userControl && userControl.Content is UserControl inner)
                page = inner;
            var route = new List<UIElement>();
            for (DependencyObject element = page; element is UIElement uiElement; element = (element as FrameworkElement)?.Parent)
                route.Add(uiElement);
            foreach (UIElement element in route)
            {
                if (e is KeyEventArgs key && key.Handled)
                    break;
                Guard(() => raise(element));
            }
        }

        /// <summary>An exception raised by the app goes to Application.UnhandledException; if no
        /// handler sets Handled, it goes on.</summary>
        private void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                var e = new ApplicationUnhandledExceptionEventArgs(ex, false);
                app.RaiseUnhandledException(e);
                if (!e.Handled)
                    throw;
            }
        }
    }
}
