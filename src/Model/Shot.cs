/*
 * Player shots: isHit marks a shot spent in the current frame's checks, and a Bomb falls faster
 * each frame.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Kimchity.Model
{
    public abstract class Shot : Object
    {
        public bool isHit;
        public Shot()
        {
            isHit = false;
        }
    }
    public class Bomb : Shot
    {
        public Bomb()
        {
            width = 56.0;
            height = 60.0;
            indexX = -1.0 * (width / 2);
            indexY = -1.0 * (height / 2);
            vector.y = 1.0;
        }
        /// <summary>
        /// Moves, then speeds up: the fall steps are 1, 2, 3 … up to 10 px per frame, then stay at
        /// 10.
        /// </summary>
        public override void Update()
        {
            position.X += vector.x;
            position.Y += vector.y;
            ++vector.y;
            if (vector.y > 10.0)
                vector.y = 10.0;
            OnMoved(this);
        }
    }
}
