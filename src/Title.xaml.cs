/*
 * The title screen. It drifts ten clouds while focused, shows the high score on load, reveals the
 * how-to-play panel on request, and starts a Game through the parent PageSwitcher when the start
 * button or the Z or X key is pressed. Cloud animation runs from the per-frame Rendering event,
 * gated by isMove, which the focus events switch on and off.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Kimchity
{
    public partial class Title : UserControl
    {
        bool isMove;

        List<Model.Cloud> Clouds = new List<Model.Cloud>();

        public Title()
        {
            InitializeComponent();

            // The handler stays attached until a game starts, and isMove is used to turn the
            // animation on and off.
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);

            // Clouds are staggered by index. For example, cloud 3 starts at Y 144 to 154 and X 90
            // to 130, with a horizontal speed from 5 to 15.
            for (int i = 0; i < 10; ++i)
            {
                var model = new Model.Cloud();
                var sprite = new Sprite.Cloud(model);
                // Each Random is seeded from the clock, so clouds built within the same
                // millisecond get the same Y jitter.
                Random rnd = new Random(DateTime.Now.Millisecond);
                model.position.Y = (rnd.NextDouble() * 10) + (i * 48);
                rnd = new Random(DateTime.Now.Millisecond + DateTime.Now.Month + i);
                model.position.X = (rnd.NextDouble() * 40) + (i * 30);
                rnd = new Random(DateTime.Now.Millisecond + DateTime.Now.Second + i);
                model.vector.x = (rnd.NextDouble() * 10) + 5;
                Clouds.Add(model);
                this.LayoutRoot.Children.Add(sprite);
            }

            this.isMove = true;
        }

        private void HTPButton_Click(object sender, RoutedEventArgs e)
        {
            this.howtoplay.Visibility = Visibility.Visible;
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            PageSwitcher ps = this.Parent as PageSwitcher;
            // Removing a new delegate works because delegates compare equal by target and method,
            // which stops the title's cloud updates once the game starts.
            CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
            ps.Navigate(new Game(ps));
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isMove = true;
        }

        void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (isMove == true)
            {
                this.UpdateTick();
            }
        }

        private void UpdateTick()
        {
            foreach (Model.Object obj in Clouds)
            {
                obj.Update();
            }
        }
        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            this.isMove = false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.HighScoreText.Text = Data.HighScore.ReadHighScore();
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Z || e.Key == Key.X)
            {
                var ps = this.Parent as PageSwitcher;
                // As with the start button, the render handler is detached before navigating.
                CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
                ps.Navigate(new Game(ps));
            }
        }
    }
}
