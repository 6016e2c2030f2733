/*
 * A mutable x/y pair that models add to position each update.
 */
namespace Kimchity.Model
{
    public class Vector
    {
        public double x;
        public double y;
    }
}
