/*
 * A round enemy bullet sprite that strokes its Bullet shape in the model's color and follows the
 * model. It registers as the model's uielement and places itself at the model's position shifted
 * by -2 on both axes. It repeats that placement each time Moved is raised.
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
    public partial class Maru : UserControl
    {
        private Model.EnemyBullet _model; //通常弾のモデル
        private const double drawPosY = -2f; //描画位置(本来のY座標の差）
        private const double drawPosX = -2f; //描画位置(本来のX座標の差）

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "To Do")]
        public Maru(Model.EnemyBullet model)
        {
            InitializeComponent();
            this._model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            // The brush is built once from the color value at construction; the Moved handler
            // never updates it.
            this.Bullet.Stroke = new SolidColorBrush(_model.color);

            // The first placement is done here, so the bullet is drawn in the right spot before
            // the first Moved event.
            base.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private void _model_moved(object sender, EventArgs args)
        {
            base.SetValue(Canvas.LeftProperty, ((Model.Object)sender).position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, ((Model.Object)sender).position.Y + drawPosY);
        }

    }
}
