/*
 * An enemy bullet that moves by a fixed vector each frame and queues itself for removal once it is
 * 30 pixels outside the screen. Unlike Bullet, this Update does not touch the canvas.
 */
using System.Windows.Media;

namespace Kimchity.Model
{
    public class EnemyBullet : Object
    {
        public enum Type
        {
            Komaru,
            Maru,
            Oomaru,
            Uroko
        }

        public bool IsGrazed;

        public Color color;
        public Type type { get; set; }

        public EnemyBullet()
        {
            this.color = Color.FromArgb(255, 0, 0, 0);
            this.IsGrazed = false;
        }

        public override void Update()
        {
            this.position.X += this.vector.x;
            this.position.Y += this.vector.y;

            if (this.position.X < -30 || this.position.X > Game.Instance.Width + 30)
            {
                ObjData.Instance._enemybulletArray2remove.Add(this);
            }
            // The two bounds checks are independent, so a bullet past both an X and a Y limit is
            // added to the removal list twice.
            if (this.position.Y < -30 || this.position.Y > Game.Instance.Height + 30)
            {
                ObjData.Instance._enemybulletArray2remove.Add(this);
            }

            OnMoved(this);
        }
    }
}
