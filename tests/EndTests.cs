/*
 * Drives whole games through the plug-in host to check how a game ends: the start banner, game
 * over with the high-score save, time over, release of an ended game, and pausing on blur. Each
 * test gets a fresh host from Start or StartGame in Plugin, which first clear the read high score
 * and the previous Game. It then advances frames one at a time and checks the text that Show
 * prints.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xunit;
using static Kimchity.Tests.Plugin;

namespace Kimchity.Tests
{
    public class EndTests
    {
        [Fact]
        public void GameStartShowsForTheStartPhase()
        {
            var host = Start();
            host.Frame();
            // Start plus one frame shows the title before the click; the banner is still there
            // after 59 frames and gone at the 60th.
            host.Click("StartButton");
            host.Frames(59);
            Assert.Contains("\"GAME START\"", host.Show());
            host.Frames(1);
            Assert.DoesNotContain("GameStart", host.Show());
        }

        /// <summary>
        /// The stored score decides what the title shows afterwards: the 500 graze beats a stored
        /// 100 but not a stored 1,000.
        /// </summary>
        [Fact]
        public void GameOverSavesAHigherScoreOnlyAndReturnsToTheTitle()
        {
            // The bullet grazes (500) and then hits.
            string schedule = Item(1, "Worker", "Left", 0, bullet: 1);
            StoreHighScore("100");
            var host = StartGame(schedule);
            // 150 frames give the bullet time to graze and then hit; 60 more end the game-over
            // banner and bring back the title.
            host.Frames(150);
            Assert.Contains("\"GAME OVER\"", host.Show());
            host.Frames(60);
            Assert.Contains("HighScoreText @340,300 \"500\"", host.Show());

            StoreHighScore("1,000");
            host = StartGame(schedule);
            host.Frames(210);
            Assert.Contains("HighScoreText @340,300 \"1,000\"", host.Show());

            // A kill (3000) and a graze (500) come just before the hit, while SCORE still lags:
            // the whole score is saved, and a locale with other separators reads the stored one.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            host = StartGame(Item(1, "Soldier", "Left", 0, life: 20, ret: 1));
            // Down 85 and Left 80 frames put the player where the first volley kills the Soldier;
            // 3000 is 20 life times 100 plus the Soldier's 1000 bonus.
            host.Hold(Key.Down, 85);
            host.Hold(Key.Left, 80);
            host.KeyDown(Key.Z);
            host.Frames(70);
            CultureInfo.CurrentCulture = culture;
            // The title was rebuilt while de-DE was current, yet the expected text keeps comma
            // separators.
            Assert.Contains("HighScoreText @340,300 \"3,500\"", host.Show());
        }

        [Fact]
        public void AnEndedGameStopsAndIsReleasedWhileTheNextPlays()
        {
            var host = StartGame(Item(1, "Worker", "Left", 0, bullet: 1));
            host.Frames(150);
            // Taken through CurrentGame at game over, so only the weak reference reaches the ended
            // game from this frame.
            WeakReference ended = CurrentGame();
            host.Frames(60);
            host.Click("StartButton");
            host.Frames(1);
            // The new game has started by now, so the assert fails if anything still reaches the
            // ended one.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(ended.IsAlive);
            host.Frames(60);
            // The click was followed by 1 + 60 frames: 60 of start phase and 1 of play, so 1/60 s
            // is gone and the clock reads 4:59.98.
            Assert.Equal("4:59.98", host.Text("TimeText"));
        }

        /// <summary>The game now playing, held weakly. Made apart, so that no temporary of the
        /// test's own frame keeps the game alive.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static WeakReference CurrentGame()
        {
            return new WeakReference(Game.Instance);
        }

        [Fact]
        public void TimeOverAfter18000FramesThenTheTitle()
        {
            var host = StartGame("");
            // The clock counts 60 frames a second from 5:00: after 17999 frames 1/60 s remains,
            // shown as 0:00.01, and the 18000th frame ends the time.
            host.Frames(17999);
            Assert.Equal("0:00.01", host.Text("TimeText"));
            Assert.DoesNotContain("TimeOver", host.Show());
            host.Frames(1);
            Assert.Contains("\"TIME OVER\"", host.Show());
            host.Frames(60);
            Assert.StartsWith("PageSwitcher\n  Title\n", host.Show());
        }

        [Fact]
        public void BlurPausesTheGameAndFocusGoesOn()
        {
            // The walking Worker and the held Right key keep the screen changing, so an unchanged
            // screen during blur shows the game stopped, and a change one frame after focus shows
            // it resumed.
            var host = StartGame(Item(1, "Worker", "Left", 1.5));
            host.KeyDown(Key.Right);
            host.Frames(10);
            host.Blur();
            string paused = host.Show();
            host.Frames(5);
            Assert.Equal(paused, host.Show());
            host.Focus();
            host.Frames(1);
            Assert.NotEqual(paused, host.Show());
        }
    }
}
