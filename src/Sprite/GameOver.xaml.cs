/*
 * Code-behind for a game-over display that only loads its XAML and has no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Kimchity.Model;
using Kimchity.Data;
using System.Windows.Browser;

namespace Kimchity.Sprite
{
    public partial class GameOver : UserControl
    {
        public GameOver()
        {
            InitializeComponent();
        }

    }
}
