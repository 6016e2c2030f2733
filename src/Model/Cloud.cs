/*
 * Moves a cloud by its vector on each Update and wraps it sideways: below -20 it jumps to width +
 * 40, above width + 40 it jumps to -20. It then calls OnMoved.
 */
using System;
using Kimchity.Data;

namespace Kimchity.Model
{
    public class Cloud : Model.Object
    {
        public override void Update()
        {
            position.X += vector.x;
            position.Y += vector.y;
            if (position.X < -20)
            {
                position.X = (Consts.width + 20 + 20);
            }
            if (position.X > Consts.width + 20 + 20)
            {
                position.X = -20;
            }

            OnMoved(this);

        }
    }
}
