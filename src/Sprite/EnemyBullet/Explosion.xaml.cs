/*
 * View for an explosion. It is placed once at construction, 28 pixels up and to the left of the
 * model position, never follows later moves, and starts Storyboard1 when loaded.
 */
using System.Windows.Controls;
using System.Windows;

namespace Kimchity.Sprite.EnemyBullet
{
    public partial class Explosion : UserControl
    {
        private const double drawPosY = -28;
        private const double drawPosX = -28;
        private Model.Explosion _model;

        public Explosion(Model.Explosion model)
        {
            InitializeComponent();

            _model = model;

            this._model.uielement = this;

            SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Storyboard1.Begin();
        }
    }
}
