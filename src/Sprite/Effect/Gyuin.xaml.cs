/*
 * A sprite for the charging effect that is placed once, at the model's position shifted by -50 on
 * both axes. On each Moved it changes only its opacity, fading as the effect model's substatus
 * rises.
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
    public partial class Gyuin : UserControl
    {
        private Kimchity.Model.Effect _model; //エフェクトのモデル
        private const double drawPosY = -50f; //描画位置(本来のY座標の差）
        private const double drawPosX = -50f; //描画位置(本来のX座標の差）

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "To Do")]
        public Gyuin(Kimchity.Model.Effect model)
        {
            InitializeComponent();

            this._model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;

            // This is the only place the position is set; the Moved handler does not move the
            // sprite, so it stays where it was created.
            base.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private void _model_moved(object sender, EventArgs args)
        {
            // Opacity is (60 - substatus) / 60, so it falls by 1/60 per update. Substatus 0 gives
            // 1, and 59 gives 1/60.
            base.Opacity = (60 - ((Model.Effect)sender).substatus) / 60.0;
        }

    }
}
