/*
 * Plays the game through the plug-in host and checks its rules frame by frame. These cover the
 * start phase and clock, player movement and bounds, shots and bombs, enemies and their scores,
 * the city's level, grazing, and losing a life. Most tests pass StartGame a schedule built by
 * Item, so only the named enemies appear. They then press keys with KeyDown, KeyUp or Hold and
 * advance frames. Results are read from the text Show prints, from the private score field through
 * Score, and from the player and arrays in ObjData.Instance.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using Kimchity.Model;
using Xunit;
using static Kimchity.Tests.Plugin;

namespace Kimchity.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Looked up on each use, so it follows whatever ObjData.Instance holds for the current
        /// game.
        /// </summary>
        static MapoTofu Player { get { return ObjData.Instance._mapotofu; } }

        [Fact]
        public void StartPhaseHoldsPlayFor60FramesThenTimeCountsDown()
        {
            var host = Start();
            host.Frame();
            host.Click("StartButton");
            host.KeyDown(Key.Down);
            // Down is held through the 60 start frames but Y stays 20; the first play frame moves
            // it 4, to 24, and takes 1/60 s, shown as 4:59.98.
            host.Frames(60);
            Assert.Equal("5:00.00", host.Text("TimeText"));
            Assert.Equal(20, Player.position.Y);
            host.Frames(1);
            Assert.Equal("4:59.98", host.Text("TimeText"));
            Assert.Equal(24, Player.position.Y);
            // Six play frames are 0.1 s: 4:59.90.
            host.Frames(5);
            Assert.Equal("4:59.90", host.Text("TimeText"));
        }

        [Fact]
        public void ArrowsMoveThePlayerSlowerWithShiftAndKeepItOnScreen()
        {
            var host = StartGame("");
            // The Hantei opacity is expected to be 0.1 while Shift is held and 0.05 one frame
            // after it is released.
            var hantei = ((Sprite.MapoTofu)Player.uielement).Hantei;
            host.KeyDown(Key.Down);
            host.Frames(1);
            // Steps traced: 4 a frame, 2.5 with Shift, and each axis times 0.7 on a diagonal, so
            // 2.5 × 0.7 = 1.75 takes X from 320 to 321.75 and Y from 26.5 to 28.25.
            Assert.Equal(24, Player.position.Y);
            host.KeyDown(Key.Shift);
            host.Frames(1);
            Assert.Equal(26.5, Player.position.Y);
            host.KeyDown(Key.Right);
            host.Frames(1);
            Assert.Equal(321.75, Player.position.X, 6);
            Assert.Equal(28.25, Player.position.Y, 6);
            Assert.Equal(0.1, hantei.Opacity, 6);

            host.KeyUp(Key.Shift);
            host.Frames(1);
            // Without Shift the diagonal step is 4 × 0.7 = 2.8: 321.75 to 324.55.
            Assert.Equal(324.55, Player.position.X, 6);
            Assert.Equal(0.05, hantei.Opacity, 6);
            // 200 frames are more than enough to reach the corner, and the position is held at 640
            // by 400; 300 frames back stop at 0,0.
            host.Frames(200);
            Assert.Equal(640, Player.position.X);
            Assert.Equal(400, Player.position.Y);
            host.KeyUp(Key.Right);
            host.KeyUp(Key.Down);
            host.KeyDown(Key.Up);
            host.KeyDown(Key.Left);
            host.Frames(300);
            Assert.Equal(0, Player.position.X);
            Assert.Equal(0, Player.position.Y);
        }

        [Fact]
        public void ZFiresEightWaysEvery15FramesWithTheShotSound()
        {
            var host = StartGame("");
            host.KeyDown(Key.Z);
            host.Frames(1);
            // One press gives eight bullets at 0, π/4, … 7π/4 radians, in that order.
            Assert.Equal(8, host.Lines("Bullet").Length);
            Assert.Equal(Enumerable.Range(0, 8).Select(i => i * Math.PI / 4), ObjData.Instance._bulletArray.Cast<Bullet>().Select(b => b.radians));
            // The shot sound lives one frame; sounds come on frames 1 and 16, so a held Z fires
            // every 15 frames.
            Assert.Single(host.Lines("MediaElement"));
            host.Frames(1);
            Assert.Empty(host.Lines("MediaElement"));
            host.Frames(13);
            Assert.Empty(host.Lines("MediaElement"));
            host.Frames(1);
            Assert.Single(host.Lines("MediaElement"));
            // All eight bullets of the new volley start at the player's position.
            Assert.Equal(8, ObjData.Instance._bulletArray.Count(b => ((Bullet)b).position.Equals(Player.position)));
        }

        [Fact]
        public void BombExplodesOnTheGroundOrOnTheCityAndOnlyTheCityLosesLevel()
        {
            var host = StartGame("");
            // 55 frames of Left at 4 take X from 320 to 100, off the city; holding X 10 frames
            // still drops one bomb, which has burst on the ground within 45 frames without
            // touching the level of 100.
            host.Hold(Key.Left, 55);
            host.KeyDown(Key.X);
            host.Frames(10);
            Assert.Single(host.Lines("Bomb"));
            host.KeyUp(Key.X);
            host.Frames(35);
            Assert.Empty(host.Lines("Bomb"));
            Assert.Single(host.Lines("Explosion"));
            Assert.Equal("100", host.Text("LevelText"));

            // 55 frames of Right bring X back to 320, above the city, where the burst lowers the
            // level.
            host.Hold(Key.Right, 55);
            host.Hold(Key.X, 1);
            host.Frames(30);
            Assert.Single(host.Lines("Explosion"));
            Assert.True(int.Parse(host.Text("LevelText")) < 100);
        }

        [Fact]
        public void ExplosionTakesLifeFromAnEnemyUntilItDies()
        {
            var host = StartGame(Item(1, "Soldier", "Left", 0, life: 20));
            // 80 frames of Left bring X to 0; the explosion must take the Soldier's 20 life within
            // 40 frames, scoring 20 × 100 + 1000.
            host.Hold(Key.Left, 80);
            host.Hold(Key.X, 1);
            host.Frames(40);
            Assert.Empty(host.Lines("Soldier"));
            Assert.Single(host.Lines("Skeleton"));
            Assert.Equal(3000u, Score());
        }

        [Fact]
        public void EnemiesAppearAtTheirFrameAndWorkersFireOnceFireposFar()
        {
            var frames = XElement.Load("data.xml").Elements("item").Select(e => (int)e.Attribute("flame")).ToList();
            // The flame values of the shipped data.xml must never decrease.
            Assert.Equal(frames.OrderBy(f => f), frames);
            var host = StartGame();
            // With the shipped schedule the first Worker appears 60 frames after StartGame
            // returns.
            host.Frames(59);
            Assert.Empty(host.Lines("Worker"));
            host.Frames(1);
            Assert.Single(host.Lines("Worker"));
            // The first Worker walks 1.5 a frame and fires at 100.
            host.Frames(66);
            // At 1.5 a frame it has walked 99 after 66 frames and passes 100 on the 67th, when the
            // Komaru shot appears.
            Assert.Empty(host.Lines("Komaru"));
            host.Frames(1);
            Assert.Single(host.Lines("Komaru"));
        }

        [Fact]
        public void ShotsKillAnEnemyForItsScoreWithASkeletonASoundAndALastVolley()
        {
            var host = StartGame(Item(1, "Soldier", "Left", 0, life: 20, ret: 1));
            host.Hold(Key.Down, 85);
            host.Hold(Key.Left, 80);
            host.KeyDown(Key.Z);
            // The volley kills the Soldier in the same frame, so the skeleton, two sounds and the
            // 3000 score show at once; with ret 1, Komaru follows one frame later.
            host.Frames(1);
            Assert.Empty(host.Lines("Soldier"));
            Assert.Single(host.Lines("Skeleton"));
            Assert.Equal(2, host.Lines("MediaElement").Length);
            Assert.Equal(3000u, Score());
            Assert.Empty(host.Lines("Komaru"));
            double opacity = Opacity<Sprite.Effect.Skeleton>();
            host.Frames(1);
            Assert.Single(host.Lines("Komaru"));
            // The skeleton fades out over its 60 frames.
            Assert.Equal(opacity - 1 / 60.0, Opacity<Sprite.Effect.Skeleton>(), 6);
        }

        [Fact]
        public void WalkersReachingTheCityRaiseLevelAndFrom150TheCityChargesAndFires()
        {
            var host = StartGame(Item(1, "Worker", "Left", 3), Item(2, "Worker", "Right", 3), Item(3, "Soldier", "Right", 3));
            // Two Workers and a Soldier at speed 3 all reach the city within 110 frames and leave
            // the screen, raising the level from 100 to 143.
            host.Frames(110);
            Assert.Empty(host.Lines("Worker"));
            Assert.Empty(host.Lines("Soldier"));
            Assert.Equal("143", host.Text("LevelText"));

            host = StartGame(Item(1, "Worker", "Left", 3), Item(2, "Worker", "Right", 3), Item(3, "Worker", "Left", 3));
            // Three Workers raise it to 160; 300 frames later the city shows its Gyuin charge but
            // no Maru shots yet.
            host.Frames(110);
            Assert.Equal("160", host.Text("LevelText"));
            host.Frames(300);
            Assert.Single(host.Lines("Gyuin"));
            Assert.Empty(host.Lines("Maru"));
            double opacity = Opacity<Sprite.Effect.Gyuin>();
            host.Frames(1);
            Assert.Equal(opacity - 1 / 60.0, Opacity<Sprite.Effect.Gyuin>(), 6);
            // The charge fades 1/60 a frame; 100 frames later it is gone and Maru shots are on
            // screen.
            host.Frames(100);
            Assert.Empty(host.Lines("Gyuin"));
            Assert.NotEmpty(host.Lines("Maru"));
        }

        [Fact]
        public void LevelStopsAt666WhereTheCityFiresItsTopPattern()
        {
            var host = StartGame(Enumerable.Range(1, 30).Select(i => Item(i, "Worker", "Left", 3)).ToArray());
            // Thirty Workers reach the city within 140 frames, and the level reads exactly 666.
            host.Frames(140);
            Assert.Equal("666", host.Text("LevelText"));
            host.Frames(400);
            Assert.NotEmpty(host.Lines("KimchiBullet"));
        }

        [Fact]
        public void ABulletPassingCloseGrazesOnceWithA15FrameEffect()
        {
            var host = StartGame(Item(1, "Worker", "Left", 0, bullet: 1));
            // Four frames of Right move the player 16, so the bullet passes close; the loop waits
            // up to 200 frames for the graze score.
            host.Hold(Key.Right, 4);
            for (int i = 0; i < 200 && Score() == 0; i++)
                host.Frame();
            Assert.Equal(500u, Score());
            Assert.Single(host.Lines("Grazing"));
            // The Grazing effect stays through the graze frame and 15 more, then goes; 30 further
            // frames add no score and leave the life at 001.
            host.Frames(15);
            Assert.Single(host.Lines("Grazing"));
            host.Frames(1);
            Assert.Empty(host.Lines("Grazing"));
            host.Frames(30);
            Assert.Equal(500u, Score());
            Assert.Equal("001", host.Text("LifeText"));
        }

        [Fact]
        public void AnEnemyTouchingThePlayerTakesTheLife()
        {
            var host = StartGame(Item(1, "Airplane", "Left", 4, above: 338));
            // The life is still 001 after 80 frames and 000 within 10 more, once the Airplane with
            // above 338 reaches the player.
            host.Frames(80);
            Assert.Equal("001", host.Text("LifeText"));
            host.Frames(10);
            Assert.Equal("000", host.Text("LifeText"));
        }
    }
}
