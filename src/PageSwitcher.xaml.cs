/*
 * A root control that shows one page at a time as its Content. It shows a new Title when created,
 * unless the XAML has already set content. Navigate replaces the current page with the control it
 * is given.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Kimchity.Model;
using Kimchity.Data;

namespace Kimchity
{
    public partial class PageSwitcher : UserControl
    {
        public PageSwitcher()
        {
            // Required to initialize variables
            InitializeComponent();

            // タイトル表示
            if (Content == null)
                Content = new Title();
        }

        public void Navigate(UserControl next)
        {

            Content = next;
        }

    }
}
