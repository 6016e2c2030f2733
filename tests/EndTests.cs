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
            host.Click("StartButton");
            host.Frames(59);
            Assert.Contains("\"GAME START\"", host.Show());
            host.Frames(1);
            Assert.DoesNotContain("GameStart", host.Show());
        }

        [Fact]
        public void GameOverSavesAHigherScoreOnlyAndReturnsToTheTitle()
        {
            // The bullet grazes (500) and then hits.
            string schedule = Item(1, "Worker", "Left", 0, bullet: 1);
            StoreHighScore("100");
            var host = StartGame(schedule);
            host.Frames(150);
            Assert.Contains("\"GAME OVER\"", host.Show());
            host.Frames(60);
            Assert.Contains("HighScoreText @340,300 \"500\"", host.Show());

            StoreHighScore("1,000");
            host = StartGame(schedule);
            host.Frames(210);
            Assert.Contains("HighScoreText @340,300 \"1,000\"", host.Show());
        }

        [Fact]
        public void TimeOverAfter18000FramesThenTheTitle()
        {
            var host = StartGame("");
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
