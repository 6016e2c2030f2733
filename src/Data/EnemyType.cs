/*
 * Lists four enemy kinds, numbered 0 to 3 in a fixed order.
 */
namespace Kimchity.Data
{
    public enum EnemyType
    {
        Worker = 0,
        Soldier = 1,
        General = 2,
        Airplane = 3,
    }
}
