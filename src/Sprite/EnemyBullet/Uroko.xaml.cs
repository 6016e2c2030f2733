/*
 * An enemy bullet sprite that follows its model and turns to face the way it is travelling. It is
 * placed at the model's position shifted by -2 on both axes. On each Moved it rebuilds a rotation
 * from the model's vector and then places itself again. Until the first Moved it is drawn without
 * rotation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Kimchity.Model;
using System.Diagnostics.CodeAnalysis;

namespace Kimchity.Sprite.EnemyBullet
{
    public partial class Uroko : UserControl
    {
        private Model.EnemyBullet _model; //通常弾のモデル
        private const double drawPosY = -2f; //描画位置(本来のY座標の差）
        private const double drawPosX = -2f; //描画位置(本来のX座標の差）


        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "To Do")]
        public Uroko(Model.EnemyBullet model)
        {
            InitializeComponent();

            this._model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;

            base.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private void _model_moved(object sender, EventArgs args)
        {
            RotateTransform trans = new RotateTransform();
            // Atan2 gives the vector's angle from the +x axis in radians; dividing by π and
            // multiplying by 180 gives the degrees RotateTransform uses. Example: vector (1, 1)
            // gives π/4, which is 45 degrees.
            trans.Angle = Math.Atan2(this._model.vector.y, this._model.vector.x) / Math.PI * 180;
            //回転の中心を指定する
            trans.CenterX = 2f;
            // A centre of (2, 2) matches the -2 draw offsets, so the sprite turns about the
            // model's position.
            trans.CenterY = 2f;
            //回転のオブジェクトを設置する
            this.RenderTransform = trans;

            base.SetValue(Canvas.LeftProperty, ((Model.Object)sender).position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, ((Model.Object)sender).position.Y + drawPosY);
        }

    }
}
