/*
 * A 56 by 56 shot, centred on its position, that does not move itself. On its 60th Update it adds
 * itself to the explosion removal list.
 */
using Kimchity.Data;
using Kimchity.Helper;

namespace Kimchity.Model
{
    public class Explosion : Shot
    {
        public const int Damage = 5;

        private int substatus;

        public Explosion()
        {
            this.substatus = 0;

            this.width = 56;
            this.height = 56;
            this.indexX = -1.0 * (this.width / 2.0);
            this.indexY = -1.0 * (this.height / 2.0);
        }

        public override void Update()
        {
            this.substatus++;
            // The test is == 60, not >= 60, so it is queued once; later updates keep counting
            // without queuing it again.
            if (this.substatus == 60)
            {
                ObjData.Instance._explosionArray2remove.Add(this);
            }

            OnMoved(this);
        }
    }
}
