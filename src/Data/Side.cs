namespace Kimchity.Data
{
    /// <summary>
    /// Two sides, with left fixed at 0 and right at 1.
    /// </summary>
    public enum Side
    {
        left = 0,
        right = 1,
    }
}
