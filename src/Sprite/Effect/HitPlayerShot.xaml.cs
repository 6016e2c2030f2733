/*
 * Sprite for the effect shown where a player's Bullet hits an enemy: placed once at the effect's
 * position and animated by Storyboard1 when loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Kimchity.Model;

namespace Kimchity.Sprite.Effect
{
    public partial class HitPlayerShot : UserControl
    {
        /// <summary>
        /// The sprite is drawn 15 px left of and above the effect's position.
        /// </summary>
        private const double drawPosY = -15;
        private const double drawPosX = -15;
        private Kimchity.Model.Effect _model;
        public HitPlayerShot(Kimchity.Model.Effect model)
        {
            InitializeComponent();

            _model = model;
            // Registering as uielement lets Game.RemoveObjects take this sprite off the canvas
            // when the effect ends.
            _model.uielement = this;
            
            SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }
        

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Storyboard1.Begin();
        }

    }
}
