// Stand-in for the Silverlight 2 plug-in: its XAML parser, behind Application.LoadComponent.
// Leaves out markup extensions, styles, templates and type converters beyond the ones the views use
// (numbers, strings, enums, colours and durations).
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        const string PresentationNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        static readonly string[] PresentationClrNamespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives",
            "System.Windows.Shapes", "System.Windows.Media", "System.Windows.Media.Animation",
        };

        /// <summary>Reads "/Assembly;component/path.xaml" from the component's assembly and applies
        /// it to the component.</summary>
        public static void Load(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            Assembly assembly = component.GetType().Assembly;
            if (parts.Length != 2 || parts[0] != assembly.GetName().Name)
                throw new ArgumentException("Not a component of " + assembly.GetName().Name + ": " + resourceLocator);
            using (Stream stream = assembly.GetManifestResourceStream(parts[1]))
            {
                if (stream == null)
                    throw new ArgumentException("No such XAML resource: " + resourceLocator);
                Apply(XElement.Load(stream), component, component);
            }
        }

        /// <summary>Sets the element's attributes and content on target.</summary>
        static void Apply(XElement element, object target, object root)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name == XName.Get("Class", XamlNamespace))
                    continue;
                if (attribute.Name == XName.Get("Name", XamlNamespace))
                {
                    if (target is FrameworkElement fe)
                        fe.Name = attribute.Value;
                    ((FrameworkElement)root).names[attribute.Value] = target;
                }
                else if (attribute.Name.NamespaceName.Length != 0)
                    throw Unknown("attribute", attribute.Name.ToString());
                else
                    SetAttribute(target, attribute.Name.LocalName, attribute.Value, root);
            }

            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot >= 0)
                    SetPropertyElement(target, child, child.Name.LocalName.Substring(dot + 1), root);
                else
                    AddContent(target, Create(child, root));
            }
        }

        static void SetAttribute(object target, string name, string value, object root)
        {
            int dot = name.IndexOf('.');
            if (dot >= 0)
            {
                // Attached property, such as Canvas.Left.
                FieldInfo field = PresentationType(name.Substring(0, dot)).GetField(name.Substring(dot + 1) + "Property", BindingFlags.Public | BindingFlags.Static);
                if (field == null)
                    throw Unknown("attribute", name);
                var dp = (DependencyProperty)field.GetValue(null);
                ((DependencyObject)target).SetValue(dp, Convert(value, dp.PropertyType));
                return;
            }

            EventInfo evt = target.GetType().GetEvent(name);
            if (evt != null)
            {
                MethodInfo handler = root.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (handler == null)
                    throw Unknown("event handler", value);
                evt.AddEventHandler(target, Delegate.CreateDelegate(evt.EventHandlerType, root, handler));
                return;
            }

            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null || !property.CanWrite)
                throw Unknown("attribute", name);
            property.SetValue(target, Convert(value, property.PropertyType));
        }

        /// <summary>A property element such as UserControl.Resources.</summary>
        static void SetPropertyElement(object target, XElement element, string name, object root)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null)
                throw Unknown("property element", element.Name.LocalName);
            foreach (XElement child in element.Elements())
            {
                object value = Create(child, root);
                if (property.GetValue(target) is IDictionary dictionary)
                    dictionary.Add((string)child.Attribute(XName.Get("Key", XamlNamespace)) ?? (string)child.Attribute(XName.Get("Name", XamlNamespace)), value);
                else
                    property.SetValue(target, value);
            }
        }

        /// <summary>
        /// Content is placed by a fixed list of target types rather than by each class's
        /// ContentProperty attribute, as in Silverlight. Any other target throws, and a Storyboard
        /// child that is not a DoubleAnimation fails its cast.
        /// </summary>
        static void AddContent(object target, object content)
        {
            if (target is Panel panel)
                panel.Children.Add((UIElement)content);
            else if (target is UserControl userControl)
                userControl.Content = (UIElement)content;
            else if (target is ButtonBase button)
                button.Content = content;
            else if (target is Storyboard storyboard)
                storyboard.animations.Add((DoubleAnimation)content);
            else
                throw Unknown("content of", target.GetType().Name);
        }

        /// <summary>Creates an element by type name. The app's own types load their own XAML in
        /// their constructors.</summary>
        static object Create(XElement element, object root)
        {
            Type type;
            string ns = element.Name.NamespaceName;
            if (ns == PresentationNamespace)
                type = PresentationType(element.Name.LocalName);
            else if (ns.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                string[] parts = ns.Substring("clr-namespace:".Length).Split(';');
                Assembly assembly = parts.Length > 1 ? Assembly.Load(parts[1].Substring("assembly=".Length)) : root.GetType().Assembly;
                type = assembly.GetType(parts[0] + "." + element.Name.LocalName);
            }
            else
                type = null;
            if (type == null)
                throw Unknown("element", element.Name.ToString());

            object created = Activator.CreateInstance(type);
            if (created is Storyboard storyboard)
                storyboard.scope = (FrameworkElement)root;
            Apply(element, created, root);
            return created;
        }

        static Type PresentationType(string name)
        {
            foreach (string clrNamespace in PresentationClrNamespaces)
            {
                // Types are sought only in this stub's own assembly, so a presentation-namespace
                // element for a class not defined here throws. Silverlight maps that namespace
                // across its own assemblies.
                Type type = typeof(XamlLoader).Assembly.GetType(clrNamespace + "." + name);
                if (type != null)
                    return type;
            }
            throw Unknown("type", name);
        }

        static object Convert(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(object))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(Brush))
                return new SolidColorBrush(ParseColor(text));
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>A colour name, #RRGGBB or #AARRGGBB.</summary>
        static Color ParseColor(string text)
        {
            if (text.StartsWith("#", StringComparison.Ordinal))
            {
                uint argb = uint.Parse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                if (text.Length == 7)
                    argb |= 0xFF000000;
                return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
            }
            // Names come from System.Drawing, whose known colours also include system colours such
            // as Control, which Silverlight's XAML does not accept.
            Drawing.Color named = Drawing.Color.FromName(text);
            if (!named.IsKnownColor)
                throw Unknown("colour", text);
            return Color.FromArgb(named.A, named.R, named.G, named.B);
        }

        static Exception Unknown(string what, string name)
        {
            // Errors are an InvalidOperationException with no line or position, while
            // Silverlight's parser throws XamlParseException.
            return new InvalidOperationException("XAML: unknown " + what + " " + name);
        }
    }
}
