/*
 * An enemy with a 20 by 20 hit box centred on its position, and with repair set to 3.
 */
using Kimchity.Data;
using Kimchity.Helper;

namespace Kimchity.Model
{
    public class General : Enemy
    {
        public General()
            : base()
        {
            this.width = 20;
            this.height = 20;
            this.indexX = -1.0 * (this.width / 2.0);
            this.indexY = -1.0 * (this.height / 2.0);

            this.repair = 3;
        }
    }
}
