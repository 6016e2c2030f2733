/*
 * The player sprite, which follows its model at a -28 offset on both axes and fades a hit-box
 * element, Hantei, in or out. On each Moved, hanteiopacity rises by 5 while the model reports
 * IsWithShift and falls by 5 otherwise. It is held between 0 and 100, and Hantei's opacity is set
 * to hanteiopacity / 100.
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
    public partial class MapoTofu : UserControl
    {
        private Model.MapoTofu _model; //プレイヤーのモデル
        /// <summary>
        /// Starts at 0, so the hit box is hidden until shift is held.
        /// </summary>
        private int hanteiopacity = 0;//当たり判定透明度
        private const double drawPosY = -28f; //描画位置(本来のY座標の差）
        private const double drawPosX = -28f; //描画位置(本来のX座標の差）
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "To Do")]
        public MapoTofu(Model.MapoTofu model)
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
            if (_model.IsWithShift)	//シフトキー押下中なら(当たり判定が見えてるような状態)
            {
                // Moving from 0 to fully shown takes 20 Moved events; for example 95 + 5 reaches
                // 100, and any higher value is clamped back to 100.
                this.hanteiopacity += 5 ;
                if (this.hanteiopacity > 100 )
                {
                    this.hanteiopacity = 100; 
                }
                
            }
            else
            {
                // Falls at the same rate of 5 per event, so fading out from 100 also takes 20
                // events.
                this.hanteiopacity-=5;//透明度を下げて透明に
                if (this.hanteiopacity <0 )
                {
                    this.hanteiopacity = 0;
                }
            }
            // Dividing by 100.0 gives a double from 0.0 to 1.0; integer division would give only 0
            // or 1.
            this.Hantei.SetValue(Button.OpacityProperty, this.hanteiopacity / 100.0);//setValueで当たり判定を透過

            base.SetValue(Canvas.LeftProperty, ((Model.Object)sender).position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, ((Model.Object)sender).position.Y + drawPosY);
        }

    }
}
