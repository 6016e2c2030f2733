/*
 * Moves an enemy aircraft horizontally across the screen until it leaves it. Its state goes from
 * Normal to Shooting to AfterShooting. The switch to Shooting happens once, after it has travelled
 * firepos pixels, and while shooting a BulletShooter built from its bullet table entry runs each
 * frame until it reports completion.
 */
using System;
using Kimchity.Helper;

namespace Kimchity.Model
{
    public class Airplane : Enemy
    {
        public Airplane()
        {
            width = 50;
            height = 50;
            // Negative half-size offsets make position the centre of the 50 by 50 box, which
            // IsHitRect relies on.
            indexX = -1 * (width / 2);
            indexY = -1 * (height / 2);
        }

        public override void Update()
        {
            vector.x = (data.side == Data.Side.Left) ? data.speed : -data.speed;

            if ((this.status == Status.Normal) && (Data.BulletType.BulletTypeData[data.bullet].bulletnum != 0) && (this.totalMove >= data.firepos))
            {
                this.status = Status.Shooting;
                this.bulletnum = 0;
                this.subStatus = 0;
                this.shooter = new BulletShooter(this.position, Data.BulletType.BulletTypeData[this.data.bullet]);
            }

            if (this.status == Status.AfterShooting)
            {
                this.position.X += this.vector.x;
                this.position.Y += this.vector.y;
            }
            else if (this.status == Status.Shooting)
            {
                if (this.shooter.Update() == true)
                {
                    this.status = Status.AfterShooting;
                    this.subStatus = 0;
                }
                this.subStatus++;
                this.position.X += this.vector.x;
                this.position.Y += this.vector.y;
            }
            else if (this.status == Status.Normal)
            {
                this.position.X += this.vector.x;
                this.position.Y += this.vector.y;
                // Only the Normal state accumulates distance, so firepos is measured from spawn to
                // the point where shooting begins.
                this.totalMove += Math.Abs(this.vector.x);
            }

            // An enemy more than 30 pixels past either side edge is queued in the removal list,
            // not removed directly.
            if (this.position.X < -30)
            {
                ObjData.Instance._enemyArray2remove.Add(this);
            }
            else if (this.position.X > Game.Instance.Width + 30)
            {
                ObjData.Instance._enemyArray2remove.Add(this);
            }

            OnMoved(this);
        }
    }
}
