/*
 * Checks model pieces directly, without the host: the circle and rectangle hit tests of
 * Model.Helper, the City's offset box, enemy scores set by SetData, and the falling Bomb. At
 * builds a bare Collision at a point with a given size, so each assert states its geometry in
 * numbers.
 */
using Kimchity.Data;
using Kimchity.Model;
using Xunit;

namespace Kimchity.Tests
{
    public class ModelTests
    {
        static Collision At(double x, double y, double radius = 0, double width = 0, double height = 0)
        {
            var c = new Collision { radius = radius, width = width, height = height };
            c.position.X = x;
            c.position.Y = y;
            return c;
        }

        [Fact]
        public void CirclesHitUpToTheSumOfTheirRadii()
        {
            // Centres 10 apart (a 6-8-10 triangle) with radii 6 + 4 = 10 only touch, which counts
            // as a hit; 8.01 puts them just over 10 apart.
            Assert.True(Model.Helper.IsHitCircles(At(0, 0, 6), At(6, 8, 4)));
            Assert.False(Model.Helper.IsHitCircles(At(0, 0, 6), At(6, 8.01, 4)));
        }

        [Fact]
        public void RectsThatOnlyShareAnEdgeDoNotHit()
        {
            var a = At(0, 0, width: 10, height: 10);
            // Boxes spanning 0..10 and 10..20 share only an edge; at 9.5 the second box overlaps
            // by 0.5 on both axes.
            Assert.False(Model.Helper.IsHitRect(a, At(10, 0, width: 10, height: 10)));
            Assert.False(Model.Helper.IsHitRect(a, At(0, 10, width: 10, height: 10)));
            Assert.True(Model.Helper.IsHitRect(a, At(9.5, 9.5, width: 10, height: 10)));
        }

        [Fact]
        public void RectOffsetsMoveTheBoxOntoItsCentre()
        {
            var city = new City();
            city.position.X = 320;
            city.position.Y = 350;
            // 62x101 centred: x 289..351, y 299.5..400.5.
            Assert.True(Model.Helper.IsHitRect(city, At(350.9, 400.4, width: 1, height: 1)));
            // X 351 is exactly the box's right edge, so a 1 by 1 box starting there only touches
            // it.
            Assert.False(Model.Helper.IsHitRect(city, At(351, 350, width: 1, height: 1)));
        }

        [Theory]
        [InlineData(EnemyType.Worker, 20, 2000u)]
        [InlineData(EnemyType.Soldier, 20, 3000u)]
        [InlineData(EnemyType.General, 20, 22000u)]
        [InlineData(EnemyType.Airplane, 20, 3000u)]
        public void ScoreIsLifeTimesHundredPlusTheTypesBonus(EnemyType type, int life, uint score)
        {
            var enemy = new Enemy();
            enemy.SetData(new EnemyAppearanceData { type = type, life = life });
            // The score is life × 100 plus a bonus by type: Worker 0, Soldier 1000, General 20000,
            // Airplane 1000.
            Assert.Equal(life, enemy.life);
            Assert.Equal(score, enemy.score);
        }

        [Fact]
        public void BombFallsFasterEachFrameUpToTen()
        {
            var bomb = new Bomb();
            for (int i = 0; i < 12; i++)
                bomb.Update();
            // 1 + 2 + ... + 9 + 10 + 10 + 10
            Assert.Equal(75, bomb.position.Y);
            // The speed stops growing at 10.
            Assert.Equal(10, bomb.vector.y);
        }
    }
}
