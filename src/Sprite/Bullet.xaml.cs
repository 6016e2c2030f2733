/*
 * A sprite for a normal bullet model that registers itself as the model's uielement and subscribes
 * to its Moved event. It places itself on the parent Canvas at the model's position shifted by -28
 * on both axes. It repeats that placement each time Moved is raised.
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
    public partial class Bullet : UserControl
    {
        private Kimchity.Model.Bullet _bullmodel; //通常弾のモデル
        private const double drawPosY = -28f; //描画位置(本来のY座標の差）
        private const double drawPosX = -28f; //描画位置(本来のX座標の差）
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "To Do")]
        public Bullet(Kimchity.Model.Bullet model)
        {
            InitializeComponent();

            this._bullmodel = model;
            _bullmodel.Moved += new EventHandler(_model_moved);
            _bullmodel.uielement = this;
 
            // The first placement is done here, so the sprite is in the right spot before the
            // first Moved event.
            base.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private void _model_moved(object sender, EventArgs args)
        {
            // Both offsets are -28, so a point 28 pixels into the control sits on the model's
            // position.
            base.SetValue(Canvas.LeftProperty, ((Model.Object)sender).position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, ((Model.Object)sender).position.Y + drawPosY);
        }

    }
}
