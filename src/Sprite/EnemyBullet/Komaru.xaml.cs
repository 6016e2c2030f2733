/*
 * View for a small enemy bullet. It registers as the model's uielement and places itself one pixel
 * up and to the left of the model at construction, then repeats that placement on every Moved
 * event.
 */
using System.Windows;
using System.Windows.Controls;

namespace Kimchity.Sprite.EnemyBullet
{
    public partial class Komaru : UserControl
    {
        private const double drawPosY = -1;
        private const double drawPosX = -1;
        private Model.EnemyBullet _model;
        public Komaru(Model.EnemyBullet model)
        {
            InitializeComponent();

            _model = model;
            _model.Moved += new System.EventHandler(_model_moved);

            this._model.uielement = this;

            // Placing it here as well shows the bullet at its start point before the first move.
            SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }
        void _model_moved(object sender, System.EventArgs args)
        {
            SetValue(Canvas.LeftProperty, ((Model.Object)sender).position.X + drawPosX);
            SetValue(Canvas.TopProperty, ((Model.Object)sender).position.Y + drawPosY);
        }
    }
}
