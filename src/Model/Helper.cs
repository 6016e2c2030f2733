/*
 * Two collision tests on Object positions: a circle test using radius, and a box test using the
 * index offsets and size.
 */
namespace Kimchity.Model
{
    public class Helper
    {
        public static bool IsHitCircles(Object a, Object b)
        {
            double sumOfRadius = a.radius + b.radius;
            double distX = a.position.X - b.position.X;
            double distY = a.position.Y - b.position.Y;

            // Squared distances avoid a square root, and touching counts as a hit: radii 6 and 30
            // at a distance of 36 give 1296 <= 1296.
            if (distX * distX + distY * distY <= sumOfRadius * sumOfRadius)
            {
                return true;
            }

            return false;
        }

        public static bool IsHitRect(Object a, Object b)
        {
            double aLeft = a.position.X + a.indexX;
            double aRight = a.position.X + a.indexX + a.width;
            double bLeft = b.position.X + b.indexX;
            double bRight = b.position.X + b.indexX + b.width;
            double aTop = a.position.Y + a.indexY;
            double aBottom = a.position.Y + a.indexY + a.height;
            double bTop = b.position.Y + b.indexY;
            double bBottom = b.position.Y + b.indexY + b.height;

            // Strict comparisons mean boxes that only share an edge do not overlap.
            if (aLeft < bRight && aRight > bLeft && aTop < bBottom && aBottom > bTop)
            {
                return true;
            }

            return false;
        }
    }
}
