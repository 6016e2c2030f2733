/*
 * Short-lived visual and firing effects, each updated once per frame by Game.EffectUpdate and
 * queued for removal through ObjData when finished. Timed types count substatus up to a limit,
 * while a ShooterHost lives until its BulletShooter reports it has finished.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Kimchity.Data;
using Kimchity.Sprite;
using Kimchity.Helper;

namespace Kimchity.Model
{
    public class Effect : Model.Object
    {
        public enum Type
        {
            Skeleton,
            Gyuin,
            ShooterHost,
            HitPlayerShot,
            Grazing,
        };

        /// <summary>
        /// Lifetimes in frames: substatus counts from 0 and the effect is queued on the update
        /// where it has reached its limit, so a Skeleton goes on its 61st update. HitPlayerShot
        /// uses 30.
        /// </summary>
        public const int SkeletonDel = 60;
        public const int GyuinDel = 60;
        public const int GrazingDel = 15;

        public int substatus;
        private Type _type;
        /// <summary>
        /// Set only by the ShooterHost constructor; the timed constructor leaves it null.
        /// </summary>
        protected BulletShooter shooter;
        
        public Effect(Type type)
        {
            substatus = 0;
            _type = type;
        }
        /// <summary>
        /// Builds a ShooterHost at the given position with a BulletShooter for the bullet type; no
        /// sprite is made for it here.
        /// </summary>
        public Effect(Point _position, BulletType _bullettype)
        {
            substatus = 0;
            _type = Type.ShooterHost;
            position = _position;
            shooter = new BulletShooter(_position, _bullettype);
        }
        public override void Update()
        {

            switch (_type)
            {
            case Type.Skeleton:
                if (substatus >= SkeletonDel)
                {
                    ObjData.Instance._effectArray2remove.Add(this);
                }
                else
                {
                    ++substatus;
                }
                break;
            case Type.Gyuin:
                if (substatus >= GyuinDel)
                {
                    ObjData.Instance._effectArray2remove.Add(this);
                }
                else
                {
                    ++substatus;
                }
                break;
            case Type.HitPlayerShot:
                if (substatus >= 30)
                {
                    ObjData.Instance._effectArray2remove.Add(this);
                }
                else
                {
                    ++substatus;
                }
                break;
            case Type.ShooterHost:
                // ShooterHost has no timer: BulletShooter.Update returning true ends it.
                if (shooter.Update() == true)
                {
                    ObjData.Instance._effectArray2remove.Add(this);
                }
                break;
            case Type.Grazing:
                if (substatus >= GrazingDel)
                {
                    ObjData.Instance._effectArray2remove.Add(this);
                }
                else
                {
                    ++substatus;
                }
                break;
            }
            

            // OnMoved runs on every update, whatever the type, including the update that queues
            // removal.
            OnMoved(this);
        }

    }
}
