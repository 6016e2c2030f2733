/*
 * Base enemy model: SetData copies appearance data and derives life and score, and each Update
 * moves the enemy sideways by its speed, wraps it across the screen edges, then raises Moved so a
 * view can follow.
 */
using System;
using System.Windows;
using Kimchity.Data;

namespace Kimchity.Model{
	public class Enemy: Object{

	    public enum Status {
	        Normal,
	        Shooting,
	        AfterShooting
	    };
	    protected Kimchity.Helper.BulletShooter shooter;
	    protected int subStatus;
	    protected int bulletnum;
	    
	    public int repair;
		public Data.EnemyAppearanceData data;
		public double totalMove;
		protected Status status;
		public double angle;

        public int life;
        public UInt32 score;
        public void SetData(EnemyAppearanceData _data) {
			this.data = _data;
            life = data.life;
            // Score is life times 100 plus a per-type bonus; a General with life 3 scores 300 +
            // 20000 = 20300, and unlisted types get no bonus.
            score = (UInt32)(life * 100);
            switch (_data.type)
            {
                case Kimchity.Data.EnemyType.Airplane:
                    score += 1000;
                    break;
                case Kimchity.Data.EnemyType.Worker:
                    score += 0;
                    break;
                case Kimchity.Data.EnemyType.Soldier:
                    score += 1000;
                    break;
                case Kimchity.Data.EnemyType.General:
                    score += 20000;
                    break;
            }
        }
		
		override public void Update() {        
	        // The Right side gives a positive x step, so speed 2 moves 2 pixels right per Update;
	        // vector.y is left as it is.
	        vector.x = data.side==Side.Right ? data.speed: -data.speed;
	
	        this.position.X += vector.x;
	        this.position.Y += vector.y;
	
	        // 왼쪽으로 못가면 픽셀 w만큼 뒤로 이동
	        if (position.X < -20)
	            position.X = 680;
	        // 오른쪽으로 못가면 픽셀 w만큼 앞으로 이동
	        if (position.X > 680)
	            position.X = -20;
	        
	        
	        OnMoved(this);
		}
		
	}
}
