// Stand-in for the Silverlight 2 plug-in: dependency objects and the element tree.
// Leaves out layout, drawing, hit testing, data binding and styles: properties are plain stored values.
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public class DependencyProperty
    {
        internal readonly Type PropertyType;
        internal readonly object DefaultValue;

        /// <summary>
        /// This constructor is internal here; in Silverlight, properties are made through
        /// DependencyProperty.Register or RegisterAttached.
        /// </summary>
        internal DependencyProperty(Type propertyType, object defaultValue)
        {
            PropertyType = propertyType;
            DefaultValue = defaultValue;
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        /// <summary>
        /// Any value is stored without a check against PropertyType and without a change callback,
        /// unlike Silverlight, which rejects a value of the wrong type.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            values[dp] = value;
        }

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }

        internal bool HasValue(DependencyProperty dp)
        {
            return values.ContainsKey(dp);
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed,
    }

    public class UIElement : DependencyObject
    {
        public static readonly DependencyProperty OpacityProperty = new DependencyProperty(typeof(double), 1.0);

        public double Opacity
        {
            get { return (double)GetValue(OpacityProperty); }
            set { SetValue(OpacityProperty, value); }
        }

        public Transform RenderTransform { get; set; }
        public Visibility Visibility { get; set; }

        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event RoutedEventHandler GotFocus;
        public event RoutedEventHandler LostFocus;

        /// <summary>The elements this one holds in the tree, in order.</summary>
        internal virtual IEnumerable<UIElement> VisualChildren { get { yield break; } }

        internal void RaiseKeyDown(KeyEventArgs e) { if (KeyDown != null) KeyDown(this, e); }
        internal void RaiseKeyUp(KeyEventArgs e) { if (KeyUp != null) KeyUp(this, e); }
        internal void RaiseGotFocus(RoutedEventArgs e) { if (GotFocus != null) GotFocus(this, e); }
        internal void RaiseLostFocus(RoutedEventArgs e) { if (LostFocus != null) LostFocus(this, e); }
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public string Name { get; set; }
        public object Tag { get; set; }
        public DependencyObject Parent { get; internal set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();

        public event RoutedEventHandler Loaded;

        /// <summary>
        /// The lookup covers only the names that XamlLoader recorded on this element as the root of
        /// a LoadComponent call, so asking a child element of that XAML gives null. Silverlight
        /// searches the namescope the element belongs to.
        /// </summary>
        public object FindName(string name)
        {
            object found;
            return names.TryGetValue(name, out found) ? found : null;
        }

        internal void RaiseLoaded() { if (Loaded != null) Loaded(this, new RoutedEventArgs()); }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public struct Point
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
    }

    public class PresentationFrameworkCollection<T>
    {
        internal readonly List<T> items = new List<T>();

        public void Add(T value)
        {
            items.Add(value);
            OnAdded(value);
        }

        public bool Remove(T value)
        {
            if (value == null || !items.Remove(value))
                return false;
            OnRemoved(value);
            return true;
        }

        internal virtual void OnAdded(T value) { }
        internal virtual void OnRemoved(T value) { }
    }
}
