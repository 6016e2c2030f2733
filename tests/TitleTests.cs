/*
 * Checks the title page through the plug-in host: its layout, the moving clouds, the high score,
 * the how-to-play panel, the ways into a game, pausing on blur, and that play continues after a
 * frame handler fails. Each test starts with Plugin.Start, which clears the read high score, and
 * usually lets one frame pass before checking what Show prints.
 */
using System;
using System.IO;
using System.Windows.Input;
using System.Windows.Media;
using Xunit;

namespace Kimchity.Tests
{
    public class TitleTests
    {
        [Fact]
        public void StartShowsTheTitleWithTenMovingClouds()
        {
            var host = Plugin.Start();
            host.Frames(1);
            string screen = host.Show();
            Assert.StartsWith("PageSwitcher\n  Title\n    Canvas#LayoutRoot\n", screen);
            Assert.Contains("Button#StartButton @260,340 \"START\"", screen);
            Assert.Contains("Button#HTPButton @260,380 \"HOW TO PLAY\"", screen);
            Assert.DoesNotContain("CloseButton", screen);
            // After one frame there are ten Cloud lines; one more frame moves them, so the lines
            // differ.
            string[] clouds = host.Lines("Cloud");
            Assert.Equal(10, clouds.Length);
            host.Frames(1);
            Assert.NotEqual(clouds, host.Lines("Cloud"));
        }

        [Fact]
        public void TitleShowsTheDefaultOrTheStoredHighScore()
        {
            // With the file deleted the title shows 100,000,000; a stored value is shown as
            // written once Start has built a new title.
            Plugin.StoreHighScore(null);
            var host = Plugin.Start();
            host.Frames(1);
            Assert.Contains("HighScoreText @340,300 \"100,000,000\"", host.Show());

            Plugin.StoreHighScore("1,234,500");
            host = Plugin.Start();
            host.Frames(1);
            Assert.Contains("HighScoreText @340,300 \"1,234,500\"", host.Show());
        }

        [Fact]
        public void HowToPlayOpensAndCloses()
        {
            var host = Plugin.Start();
            host.Frames(1);
            // Click returns false when no element of that name is on screen, so CloseButton exists
            // only while the panel is open.
            Assert.False(host.Click("CloseButton"));
            Assert.True(host.Click("HTPButton"));
            Assert.Contains("HowToPlay#howtoplay", host.Show());
            Assert.Contains("\"Z: shoot\"", host.Show());
            Assert.True(host.Click("CloseButton"));
            Assert.DoesNotContain("HowToPlay", host.Show());
        }

        [Fact]
        public void StartButtonStartsAGame()
        {
            var host = Plugin.Start();
            host.Frames(1);
            Assert.True(host.Click("StartButton"));
            Assert.StartsWith("PageSwitcher\n  Game\n", host.Show());
        }

        [Fact]
        public void ZStartsAGameAndOtherKeysDoNot()
        {
            var host = Plugin.Start();
            host.Frames(1);
            // Pressing and releasing Up leaves the title; Z starts a game on key down, with no
            // frame in between.
            host.KeyDown(Key.Up);
            host.KeyUp(Key.Up);
            Assert.StartsWith("PageSwitcher\n  Title\n", host.Show());
            host.KeyDown(Key.Z);
            Assert.StartsWith("PageSwitcher\n  Game\n", host.Show());
        }

        [Fact]
        public void BlurStopsTheCloudsAndFocusStartsThem()
        {
            var host = Plugin.Start();
            host.Frames(1);
            host.Blur();
            // After blur the cloud lines stay the same for 3 frames; one frame after focus they
            // have moved.
            string[] clouds = host.Lines("Cloud");
            host.Frames(3);
            Assert.Equal(clouds, host.Lines("Cloud"));
            host.Focus();
            host.Frames(1);
            Assert.NotEqual(clouds, host.Lines("Cloud"));
        }

        [Fact]
        public void AnErrorInAHandlerIsReportedToThePageAndPlayGoesOn()
        {
            var host = Plugin.Start();
            EventHandler failOnce = null;
            // The handler removes itself before throwing, so only the first of the two frames
            // fails.
            failOnce = (sender, e) =>
            {
                CompositionTarget.Rendering -= failOnce;
                throw new InvalidOperationException("broken handler");
            };
            CompositionTarget.Rendering += failOnce;
            // The host reports the error on standard error, captured here and restored in finally
            // so that a failing run still leaves the console as it was.
            TextWriter stderr = Console.Error;
            var page = new StringWriter();
            Console.SetError(page);
            try
            {
                host.Frames(2);
            }
            finally
            {
                Console.SetError(stderr);
            }
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application broken handler", page.ToString());
            // The clouds still move after the error.
            string[] clouds = host.Lines("Cloud");
            host.Frames(1);
            Assert.NotEqual(clouds, host.Lines("Cloud"));
        }
    }
}
