/*
 * WPF view of a city model that places itself on a Canvas at the model's position and moves
 * whenever the model raises Moved.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Kimchity.Model;

namespace Kimchity.Sprite
{
    public partial class City : UserControl
    {
        const double drawPosY = -50.0;
        const double drawPosX = -30.0;
        Model.City _model;

        public City(Model.City model)
        {
            InitializeComponent();
            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;

            // The control's top-left sits 30 left of and 50 above the model point, so position
            // (100, 200) gives Left 70, Top 150.
            this.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            this.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);

        }

        private void _model_moved(object sender, EventArgs args)
        {
            this.SetValue(Canvas.LeftProperty, ((Model.Object)sender).position.X + drawPosX);
            this.SetValue(Canvas.TopProperty, ((Model.Object)sender).position.Y + drawPosY);
        }
    }
}
