/*
 * Fixed 640 by 480 field dimensions, exposed as static read-only doubles.
 */
namespace Kimchity.Data
{
    public class Consts
    {
        public static readonly double width = 640;
        public static readonly double height = 480;
    }
}
