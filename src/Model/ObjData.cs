/*
 * Shared store of the live game objects, one list per kind, reached through the static Instance.
 * Each list has a matching removal list that Update methods fill instead of changing the live
 * lists.
 */
using System.Collections.Generic;

namespace Kimchity.Model
{
    public class ObjData
    {
        public static ObjData Instance;
        public MapoTofu _mapotofu;
        public City _kimchity;
        public List<Enemy> _enemyArray = new List<Enemy>();
        public List<Shot> _bulletArray = new List<Shot>();
        public List<EnemyBullet> _enemybulletArray = new List<EnemyBullet>();
        public List<Effect> _effectArray = new List<Effect>();
        public List<Explosion> _explosionArray = new List<Explosion>();

        /** 消すもの */
        public List<Enemy> _enemyArray2remove = new List<Enemy>();
        /// <summary>
        /// Player Bullet objects queue themselves here when they leave the screen.
        /// </summary>
        public List<Shot> _bulletArray2remove = new List<Shot>();
        public List<EnemyBullet> _enemybulletArray2remove = new List<EnemyBullet>();
        public List<Effect> _effectArray2remove = new List<Effect>();
        public List<Explosion> _explosionArray2remove = new List<Explosion>();
    }
}
