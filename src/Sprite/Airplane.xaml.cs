/*
 * View for an enemy aircraft. It registers itself as the model's uielement and, on every Moved
 * event, places itself on the Canvas 28 pixels up and to the left of the model position.
 */
using System.Windows;
using System.Windows.Controls;

namespace Kimchity.Sprite
{
    public partial class Airplane : UserControl
    {
        private const double drawPosY = -28;
        private const double drawPosX = -28;
        private Model.Airplane _model;
        public Airplane(Model.Airplane model)
        {
            InitializeComponent();
            _model = model;
            _model.Moved += new System.EventHandler(_model_moved);

            this._model.uielement = this;
        }
        void _model_moved(object sender, System.EventArgs args)
        {
            // Left-side enemies get a horizontal flip, with a new ScaleTransform assigned on every
            // move.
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
