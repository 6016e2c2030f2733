using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Kimchity.Model;

namespace Kimchity.Sprite
{
    /// <summary>
    /// TimeOver.xaml の相互作用ロジック
    /// </summary>
    public partial class TimeOver : UserControl
    {
        /// <summary>
        /// This control has no logic of its own. All of its content comes from the markup loaded by
        /// InitializeComponent.
        /// </summary>
        public TimeOver()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
