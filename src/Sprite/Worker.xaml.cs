/*
 * View for a Worker enemy. It registers as the model's uielement and, on each Moved event, sits 28
 * pixels left of and 42 pixels above the model position.
 */
using System.Windows;
using System.Windows.Controls;

namespace Kimchity.Sprite
{
    public partial class Worker : UserControl
    {
        private const double drawPosY = -28 - 14;
        private const double drawPosX = -14 - 14;
        private Model.Worker _model;
        public Worker(Model.Worker model)
        {
            InitializeComponent();

            _model = model;
            _model.Moved += new System.EventHandler(_model_moved);

            this._model.uielement = this;
        }
        void _model_moved(object sender, System.EventArgs args)
        {
            // Left-side enemies are flipped horizontally, with a new ScaleTransform assigned on
            // every move. Nothing sets a position before the first move.
            if (_model.data.side == Data.Side.Left)
            {
                System.Windows.Media.ScaleTransform myScaleTransform = new System.Windows.Media.ScaleTransform();
                myScaleTransform.ScaleX = -1.0;

                this.RenderTransform = myScaleTransform;
            }

            SetValue(Canvas.LeftProperty, ((Model.Object)sender).position.X + drawPosX);
            SetValue(Canvas.TopProperty, ((Model.Object)sender).position.Y + drawPosY);
        }
        
    }
}
