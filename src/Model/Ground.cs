/*
 * A still strip spanning the full game width along the bottom, as tall as LandRect. Its position
 * is its centre, and its Update does nothing.
 */
namespace Kimchity.Model
{
    public class Ground : Object
    {
        public Ground()
        {
            width = Game.Instance.Width;
            height = Game.Instance.LandRect.Height;
            indexX = -1 * (width / 2);
            indexY = -1 * (height / 2);
            position.X = width / 2;
            position.Y = Game.Instance.Height - height / 2;
        }

        public override void Update()
        {

        }
    }
}
