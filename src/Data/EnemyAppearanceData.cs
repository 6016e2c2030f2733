/*
 * One enemy spawn record. Airplane uses side for direction, speed per frame, firepos as distance
 * travelled, and bullet as a table index.
 */
namespace Kimchity.Data
{
    public class EnemyAppearanceData
    {
        public int frame; // 出現タイミング
        public EnemyType type;
        public int subtype;
        public Side side; // 出現方向
        public double above; // 出てくる列指定
        public double speed;
        public double firepos; // 打つ座標
        public int bullet; // 打つ弾の種類
        public int life;
        public int ret;
    }
}
