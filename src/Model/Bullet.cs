/*
 * A player shot that flies in a straight line at a fixed angle and speed. Once it is 30 pixels off
 * screen, it removes its sprite and queues itself for removal.
 */
using System;

namespace Kimchity.Model
{
    public class Bullet : Shot
    {
        public const int Damage = 10;

        public double radians;

        public double speed;

        public Bullet()
        {
            width = 56;
            height = 28;
            indexX = -1 * (width / 2);
            indexY = -1 * (height / 2);
            vector.y = 10;
            speed = 7;
        }

        public override void Update()
        {
            // Velocity is recomputed from radians every frame, which overwrites the constructor's
            // vector.y. For example, radians π/4 at speed 7 gives about (4.95, 4.95) per frame.
            vector.x = Math.Cos(radians) * speed;
            vector.y = Math.Sin(radians) * speed;

            position.X += vector.x;
            position.Y += vector.y;

            if (position.X < -30 || position.X > Game.Instance.Width + 30)
            {
                Game.Instance.GameObjectCanvas.Children.Remove(this.uielement);
                ObjData.Instance._bulletArray2remove.Add(this);
            }
            else if (position.Y < -30 || position.Y > Game.Instance.Height  + 30)
            {
                Game.Instance.GameObjectCanvas.Children.Remove(this.uielement);
                ObjData.Instance._bulletArray2remove.Add(this);
            }

            OnMoved(this);
        }
    }
}
