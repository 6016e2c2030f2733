/*
 * A grazing-effect sprite that registers as its model's uielement and is placed once, at the
 * model's position shifted by -29 on both axes. It does not subscribe to Moved, so it never
 * follows the model afterwards. Its only behaviour is to start Storyboard1 when the control loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Kimchity.Model;
using System.Diagnostics.CodeAnalysis;

namespace Kimchity.Sprite.Effect
{
    public partial class Grazing : UserControl
    {
        private Kimchity.Model.Effect _model; //エフェクトのモデル
        private const double drawPosY = -29f; //描画位置(本来のY座標の差）
        private const double drawPosX = -29f; //描画位置(本来のX座標の差）
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "To Do")]
        public Grazing(Kimchity.Model.Effect model)
        {
            InitializeComponent();
            this._model = model;
            _model.uielement = this;

            base.SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            base.SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Starting on Loaded means the animation begins once the control is in the visual
            // tree, not during construction.
            this.Storyboard1.Begin();
        }

    }
}
