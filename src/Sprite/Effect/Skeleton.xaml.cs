/*
 * A skeleton-effect sprite that is placed once, at the model's position shifted by -42 in X and
 * -28 in Y. On each Moved it fades, with opacity set from its model's substatus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Kimchity.Model;
using System.Diagnostics.CodeAnalysis;

namespace Kimchity.Sprite.Effect
{
    public partial class Skeleton : UserControl
    {
        private Kimchity.Model.Effect _model; //エフェクトのモデル
        private const double drawPosY = -28f; //描画位置(本来のY座標の差）
        private const double drawPosX = -42f; //描画位置(本来のX座標の差）
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "To Do")]
        public Skeleton(Kimchity.Model.Effect model)
        {
            InitializeComponent();

            this._model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            // Position is set only here; the Moved handler changes opacity alone, so the sprite
            // does not follow later position changes.
            base.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private void _model_moved(object sender, EventArgs args)
        {
            // Fades as substatus rises: opacity is (60 - substatus) / 60. So substatus 30
            // gives 0.5 and 60 gives 0.
            base.SetValue(UIElement.OpacityProperty, (60 - this._model.substatus) / 60.0);
        }

    }
}
