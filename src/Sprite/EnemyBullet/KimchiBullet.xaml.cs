/*
 * Keeps one enemy bullet's control on the canvas at its model's position. The constructor
 * subscribes to the model's Moved event, stores itself as the model's uielement and places itself.
 * Each Moved event repeats that placement from the sender's position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Kimchity.Model;

namespace Kimchity.Sprite.EnemyBullet
{
    public partial class KimchiBullet : UserControl
    {
        /// <summary>
        /// Fixed drawing offset: a bullet at (100, 100) puts the control's top-left corner at
        /// (76.5, 70).
        /// </summary>
        private const double drawPosY = -30;
        private const double drawPosX = -23.5;
        private Kimchity.Model.EnemyBullet _model;
        public KimchiBullet(Kimchity.Model.EnemyBullet model)
        {
            this.InitializeComponent();
            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            this.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            this.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private void _model_moved(object sender, EventArgs args)
        {
            this.SetValue(Canvas.LeftProperty, ((Kimchity.Model.Object)sender).position.X + drawPosX);
            this.SetValue(Canvas.TopProperty, ((Kimchity.Model.Object)sender).position.Y + drawPosY);
        }
    }
}
