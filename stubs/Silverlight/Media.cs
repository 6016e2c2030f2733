// Stand-in for the Silverlight 2 plug-in: brushes, transforms, shapes and storyboards.
// Leaves out all drawing, and the animation clock: a Storyboard jumps to its end values at once.
using System.Collections.Generic;
using System.Reflection;

namespace System.Windows.Media
{
    public static class CompositionTarget
    {
        /// <summary>Raised once a frame by the plug-in host.</summary>
        public static event EventHandler Rendering;

        internal static void RaiseRendering() { if (Rendering != null) Rendering(null, EventArgs.Empty); }
        internal static void Clear() { Rendering = null; }
    }

    public struct Color
    {
        internal byte A, R, G, B;

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        internal readonly Color Color;

        public SolidColorBrush(Color color)
        {
            Color = color;
        }
    }

    public class Transform : DependencyObject
    {
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1.0;
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard : DependencyObject
    {
        public static readonly DependencyProperty TargetNameProperty = new DependencyProperty(typeof(string), null);
        public static readonly DependencyProperty TargetPropertyProperty = new DependencyProperty(typeof(string), null);

        internal readonly List<DoubleAnimation> animations = new List<DoubleAnimation>();
        /// <summary>The component whose names the animations' TargetName refers to.</summary>
        internal FrameworkElement scope;

        /// <summary>There is no clock here: each animated property takes its To value at once.</summary>
        public void Begin()
        {
            foreach (DoubleAnimation animation in animations)
            {
                if (animation.To == null)
                    continue;
                object target = scope.FindName((string)animation.GetValue(TargetNameProperty));
                PropertyInfo property = target.GetType().GetProperty((string)animation.GetValue(TargetPropertyProperty));
                property.SetValue(target, animation.To.Value);
            }
        }
    }

    public class DoubleAnimation : DependencyObject
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public TimeSpan Duration { get; set; }
    }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement
    {
        public Media.Brush Fill { get; set; }
        public Media.Brush Stroke { get; set; }
    }

    public class Rectangle : Shape
    {
    }

    public class Ellipse : Shape
    {
    }
}

namespace System.Windows.Ink
{
    /// <summary>Ink is not used: this type only lets <c>using System.Windows.Ink;</c> resolve.</summary>
    public class StrokeCollection
    {
    }
}

namespace System.Windows.Documents
{
    /// <summary>Text documents are not used: this type only lets <c>using System.Windows.Documents;</c> resolve.</summary>
    public class Inline
    {
    }
}
