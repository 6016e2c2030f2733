/*
 * Names the two sides, with left as 0 and right as 1.
 */
namespace Kimchity.Data
{
    public enum Side
    {
        Left = 0,
        Right = 1,
    }
}
