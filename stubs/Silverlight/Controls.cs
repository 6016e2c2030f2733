// Stand-in for the Silverlight 2 plug-in: the controls the game and its views use.
// Leaves out templates, layout, drawing, input focus handling and sound output: a MediaElement
// plays nothing and ends at once.
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class UserControl : Control
    {
        private UIElement content;

        /// <summary>Setting it makes this UserControl the content's Parent.</summary>
        public UIElement Content
        {
            get { return content; }
            set
            {
                if (content is FrameworkElement old)
                    old.Parent = null;
                content = value;
                if (content is FrameworkElement added)
                    added.Parent = this;
            }
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { if (content != null) yield return content; }
        }
    }

    public class UIElementCollection : PresentationFrameworkCollection<UIElement>
    {
        private readonly FrameworkElement owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            this.owner = owner;
        }

        internal override void OnAdded(UIElement value)
        {
            if (value is FrameworkElement fe)
                fe.Parent = owner;
        }

        internal override void OnRemoved(UIElement value)
        {
            if (value is FrameworkElement fe)
                fe.Parent = null;
        }
    }

    public class Panel : FrameworkElement
    {
        public UIElementCollection Children { get; }
        public Media.Brush Background { get; set; }

        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get { return Children.items; }
        }
    }

    public class Canvas : Panel
    {
        /// <summary>
        /// Silverlight's Canvas also has static SetLeft, GetLeft, SetTop and GetTop helpers; here
        /// these properties are reached only through SetValue and GetValue. Setting them moves
        /// nothing, as there is no layout.
        /// </summary>
        public static readonly DependencyProperty LeftProperty = new DependencyProperty(typeof(double), 0.0);
        public static readonly DependencyProperty TopProperty = new DependencyProperty(typeof(double), 0.0);
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Button : Primitives.ButtonBase
    {
    }

    public class MediaElement : FrameworkElement
    {
        private Stream source;

        public event RoutedEventHandler MediaEnded;
        public event EventHandler<ExceptionRoutedEventArgs> MediaFailed;

        public void SetSource(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            source = stream;
        }

        /// <summary>There is no audio here: the media ends at once, raised on the next frame.</summary>
        public void Play()
        {
            if (source == null)
            {
                if (MediaFailed != null) MediaFailed(this, new ExceptionRoutedEventArgs());
                return;
            }
            Deployment.Current.Dispatcher.BeginInvoke(delegate
            {
                if (MediaEnded != null) MediaEnded(this, new RoutedEventArgs());
            });
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : Control
    {
        public object Content { get; set; }

        public event RoutedEventHandler Click;

        /// <summary>
        /// Click comes only from this call, made by PluginHost.Click, while Silverlight also raises
        /// it from the mouse and the keyboard.
        /// </summary>
        internal void RaiseClick() { if (Click != null) Click(this, new RoutedEventArgs()); }
    }
}
