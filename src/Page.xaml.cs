/*
 * Root control that shows the title screen by creating a Title and adding it to LayoutRoot at
 * construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Kimchity
{
    public partial class Page : UserControl
    {
        UserControl childPage;
        public Page()
        {
            InitializeComponent();
            childPage = new Title();
            this.LayoutRoot.Children.Add(childPage);
        }
    }
}
