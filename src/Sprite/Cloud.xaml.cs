/*
 * A sprite for a cloud model that registers itself as the model's uielement and subscribes to
 * Moved. On each move it places itself at the model's position shifted by -5 on both axes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Kimchity.Model;
using System.Diagnostics.CodeAnalysis;

namespace Kimchity.Sprite
{
    public partial class Cloud : UserControl
    {
        private Kimchity.Model.Object _model; //雲のモデル
        private const double drawPosY = -5f; //描画位置(本来のY座標の差）
        private const double drawPosX = -5f; //描画位置(本来のX座標の差）

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "To Do")]
        public Cloud(Kimchity.Model.Object model)
        {
            InitializeComponent();

            this._model = model;
            _model.Moved += new EventHandler(_model_moved);
            // The constructor sets no position. Until the model first raises Moved, the sprite
            // stays at the Canvas default position.
            _model.uielement = this;


        }

        private void _model_moved(object sender, EventArgs e)
        {
            base.SetValue(Canvas.LeftProperty, ((Model.Object)sender).position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, ((Model.Object)sender).position.Y + drawPosY);

        }
    }
}
