/*
 * A sprite for a bomb model that registers itself as the model's uielement and subscribes to its
 * Moved event. It places itself on the parent Canvas at the model's position shifted by fixed draw
 * offsets, -30 in X and -28 in Y. It repeats that placement each time the model raises Moved.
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
    public partial class Bomb : UserControl
    {
        private Kimchity.Model.Bomb _model; //ボムのモデル
        private const double drawPosY = -28f; //描画位置(本来のY座標の差）
        private const double drawPosX = -30f; //描画位置(本来のX座標の差）
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "To Do")]
        public Bomb(Kimchity.Model.Bomb model)
        {
            InitializeComponent();
            this._model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;

            // The first placement is done here, so the sprite is in the right spot before the
            // model first raises Moved.
            base.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private void _model_moved(object sender, EventArgs args)
        {
            // Reads the position from the sender, which is the model this sprite subscribed to.
            base.SetValue(Canvas.LeftProperty, ((Model.Object)sender).position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, ((Model.Object)sender).position.Y + drawPosY);
        }

    }
}
