/*
 * A walking enemy that stops to fire once, then walks on: Update runs a Normal, Shooting,
 * AfterShooting state machine driven by distance walked and a BulletShooter.
 */
using System;
using System.Windows;
using Kimchity.Data;

namespace Kimchity.Model{
	public class Worker: Enemy{
		
		public Worker():base() {
            width = 20;
            height = 20;
            // Offsets of -10 centre the 20 by 20 box on position.
            indexX = -1 * (width / 2);
            indexY = -1 * (height / 2);
            repair = 20;
        }
		
		
		
		override public void Update() {        
	        vector.x = data.side==Side.Left ? data.speed: -data.speed;
	        // Firing starts once the total horizontal distance reaches firepos, and only for
	        // bullet types with a nonzero bullet count; since this runs before the branches below,
	        // the shooter gets its first Update in the same call.
	        if (this.status == Status.Normal && Data.BulletType.BulletTypeData[data.bullet].bulletnum != 0 && this.totalMove >= data.firepos) {
	            subStatus = 0;
	            bulletnum = 0;
	            this.status = Status.Shooting;
	            shooter = new Kimchity.Helper.BulletShooter(this.position, Data.BulletType.BulletTypeData[data.bullet]);
	        }
	        if (status == Status.AfterShooting) {
	            position.X += vector.x;
	            position.Y += vector.y;
	        }
	        else if (status == Status.Shooting) {
	            if (shooter.Update()) {
	                status = Status.AfterShooting;
	                subStatus = 0;
	            }
	        }
	        else if (this.status == Status.Normal) {
	            position.X += vector.x;
	            position.Y += vector.y;
	            this.totalMove += Math.Abs(vector.x);
	        }
	        
	        OnMoved(this);
	
		}
	}
}
