/*
 * A static table of enemy bullet patterns, indexed by an enemy's bullet number. Airplane reads its
 * entry to decide whether to shoot, and hands that entry to a BulletShooter.
 */
namespace Kimchity.Data
{
    public class BulletType
    {
        public int looks;
        public double speed;
        public int way;
        public int orbit;
        public double angle;
        public double interval;
        public int bulletnum;
        public int kind;

        /// <summary>
        /// Entry 0 has bulletnum 0, so an Airplane given bullet 0 never enters its shooting state.
        /// Entries 1 to 11 all have bulletnum 1, and every entry uses kind 0, orbit 0 and interval
        /// 0.
        /// </summary>
        public static readonly BulletType[] BulletTypeData = {
            new BulletType(){ kind=0, looks=0, speed=3.8, way=1, orbit=0, angle=0, bulletnum=0, interval=0},
            new BulletType(){ kind=0, looks=0, speed=3.8, way=1, orbit=0, angle=0, bulletnum=1, interval=0},
            new BulletType(){ kind=0, looks=0, speed=3.4, way=20, orbit=0, angle=0.2, bulletnum=1, interval=0},
            new BulletType(){ kind=0, looks=1, speed=4.0, way=2, orbit=0, angle=0.5, bulletnum=1, interval=0},
            new BulletType(){ kind=0, looks=2, speed=3.5, way=3, orbit=0, angle=1.0, bulletnum=1, interval=0},
            new BulletType(){ kind=0, looks=3, speed=4.0, way=2, orbit=0, angle=1.5, bulletnum=1, interval=0},
            new BulletType(){ kind=0, looks=0, speed=2.0, way=4, orbit=0, angle=0, bulletnum=1, interval=0},
            new BulletType(){ kind=0, looks=0, speed=2.0, way=3, orbit=0, angle=0, bulletnum=1, interval=0},
            new BulletType(){ kind=0, looks=0, speed=2.0, way=2, orbit=0, angle=0, bulletnum=1, interval=0},
            new BulletType(){ kind=0, looks=0, speed=2.0, way=5, orbit=0, angle=0, bulletnum=1, interval=0},
            new BulletType(){ kind=0, looks=0, speed=3.5, way=6, orbit=0, angle=0, bulletnum=1, interval=0},
            new BulletType(){ kind=0, looks=0, speed=2.0, way=1, orbit=0, angle=0, bulletnum=1, interval=0},
        };
    }
}
