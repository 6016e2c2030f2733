/*
 * An object whose Update does nothing, so it never changes itself from one update to the next.
 */
using System;
using Kimchity.Data;
using Kimchity.Sprite;

namespace Kimchity.Model
{
    public class Collision : Object
    {
        public override void Update()
        {
        }
    }
}
