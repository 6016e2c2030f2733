/*
 * An enemy bullet sprite, like Maru, that strokes its Bullet shape in the model's color and
 * follows the model on each Moved. Its draw offsets are computed from the control's own size, not
 * fixed, so the control is centred on the model's position.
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
    public partial class Omaru : UserControl
    {
        private Model.EnemyBullet _model; //モデル
        /// <summary>
        /// These starting values are replaced in the constructor with half the control's height and
        /// width.
        /// </summary>
        private double drawPosY = -5f; //描画位置(本来のY座標の差）
        private double drawPosX = -5f; //描画位置(本来のX座標の差）

        /// <summary>
        /// 通常弾コンストラクタ
        /// </summary>
        /// <param name="model">通常弾のモデル</param>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "To Do")]
        public Omaru(Model.EnemyBullet model)
        {
            InitializeComponent();
            this._model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;

            this.Bullet.Stroke = new SolidColorBrush(_model.color);

            // Computed after InitializeComponent, so Height and Width hold the sizes the XAML set.
            // Example: a Height of 10 gives drawPosY -5.
            this.drawPosY = -this.Height / 2;
            this.drawPosX = -this.Width / 2;
            base.SetValue(Canvas.LeftProperty, model.position.X + this.drawPosX);
            base.SetValue(Canvas.TopProperty, model.position.Y + this.drawPosY);
        }

        private void _model_moved(object sender, EventArgs args)
        {
            // Uses the instance offsets computed in the constructor, so the sprite stays centred
            // as it moves.
            base.SetValue(Canvas.LeftProperty, ((Model.Object)sender).position.X + this.drawPosX);
            base.SetValue(Canvas.TopProperty, ((Model.Object)sender).position.Y + this.drawPosY);
        }
    }
}
