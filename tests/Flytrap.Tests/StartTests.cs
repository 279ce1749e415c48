/*
 * Runs the whole game through a harness that advances frames, presses gamepad buttons and reads
 * private fields by name. The tests check the title screen, its three choices and the screens
 * reached from play. Each screen check samples one pixel against a colour, so every check depends
 * on the order of presses that brought the game to that screen.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Flytrap.Tests
{
    /// <summary>
    /// The game started as Program starts it, its content loaded, through its title screen.
    /// The colours are the placeholder images' own.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void Start_OpensOnTheTrialTitleScreen()
        {
            // Ten frames reach the title screen at a 1280 by 720 viewport in trial mode.
            using (GameHarness h = new GameHarness())
            {
                h.Frames(10);
                Assert.Equal(GameState.Title, h.State);
                Assert.Equal(1280, h.Game.GraphicsDevice.Viewport.Width);
                Assert.Equal(720, h.Game.GraphicsDevice.Viewport.Height);
                Assert.True(Guide.IsTrialMode);
                h.AssertShows(0x558b2f, 640, 360);

                // Built again, the waves are not added a second time.
                int levels = h.Get<EnemyWaveController>("waveController").maxLevels;
                h.Game.ReInitialize();
                Assert.Equal(levels, h.Get<EnemyWaveController>("waveController").maxLevels);
            }
        }

        [Fact]
        public void TitleChoices_TutorialThenPlay_PlayAtOnce_Quit()
        {
            using (GameHarness h = new GameHarness())
            {
                // A press 1.2 s after the last one taken is taken at once.
                h.Frames(60);
                // Moving the start time back lets the single frame holding A count as a press,
                // which opens the first tutorial page.
                h.Set("m_StartingTime", System.TimeSpan.FromSeconds(0.8));
                h.Frames(1, Buttons.A);
                Assert.Equal(GameState.Tutorial1, h.State);
                // Y turns the tutorial pages, and the fourth Y leaves Tutorial4 for play.
                h.Press(Buttons.Y);
                h.Press(Buttons.Y);
                h.Press(Buttons.Y);
                Assert.Equal(GameState.Tutorial4, h.State);
                h.Press(Buttons.Y);
                Assert.Equal(GameState.Play, h.State);
            }
            using (GameHarness h = new GameHarness())
            {
                // From the title, Y skips the tutorial and B exits the game, each in a fresh
                // harness so neither choice follows another.
                h.Press(Buttons.Y);
                Assert.Equal(GameState.Play, h.State);
            }
            using (GameHarness h = new GameHarness())
            {
                Assert.False(h.Exited);
                h.Press(Buttons.B);
                Assert.True(h.Exited);
            }
        }

        [Fact]
        public void Screens_TutorialPlayFieldPauseMenuAndCredits_DrawTheirContent()
        {
            using (GameHarness h = new GameHarness())
            {
                // A opens the tutorial and each Y moves one page on, each page checked by its
                // centre pixel.
                h.Press(Buttons.A);
                h.AssertShows(0x00838f, 640, 360);
                h.Press(Buttons.Y);
                h.AssertShows(0x0097a7, 640, 360);
                h.Press(Buttons.Y);
                h.AssertShows(0x00acc1, 640, 360);
                h.Press(Buttons.Y);
                h.AssertShows(0x26c6da, 640, 360);
                h.Press(Buttons.Y);

                // The play field: the plant over its spare lives, against the first level's
                // background, then the next level's enemies coming down, counted by the eye bar.
                h.Frames(5);
                Assert.Equal(GameState.Play, h.State);
                h.AssertShows(0x1c2452, 1000, 60);
                h.AssertShows(0x1b5e20, 640, 500);
                h.AssertShows(0x7cb342, 128, 680);
                // Waits up to 1500 frames for the first enemy to appear, then ten more before its
                // pixel is checked at its position.
                h.Until(() => h.Get<List<EnemyObject>>("enemies").Count > 0, 1500);
                h.Frames(10);
                EnemyObject frog = h.Get<List<EnemyObject>>("enemies")[0];
                h.AssertShows(0xff7043, (int)frog.getPosition.X, (int)frog.getPosition.Y);
                h.AssertShows(0xff5252, 14, 190);

                // The pause menu, each entry lit in turn.
                h.Press(Buttons.Start);
                Assert.Equal(GameState.Menu, h.State);
                h.AssertShows(0xe53935, 640, 360);
                // Until repeats DPadDown until the menu state reaches the named entry, so each
                // entry is checked as it lights. DPadUp from Quit then goes back to Credits.
                h.Until(() => h.Get<MenuState>("m_MyMenuState") == MenuState.Tutorial, Buttons.DPadDown);
                h.AssertShows(0xfb8c00, 640, 360);
                h.Until(() => h.Get<MenuState>("m_MyMenuState") == MenuState.Credits, Buttons.DPadDown);
                h.AssertShows(0x43a047, 640, 360);
                h.Until(() => h.Get<MenuState>("m_MyMenuState") == MenuState.Quit, Buttons.DPadDown);
                h.AssertShows(0x1e88e5, 640, 360);
                h.Until(() => h.Get<MenuState>("m_MyMenuState") == MenuState.Credits, Buttons.DPadUp);

                // The three credits pages.
                h.Press(Buttons.A);
                Assert.Equal(GameState.Credits, h.State);
                h.AssertShows(0x6a1b9a, 640, 360);
                h.Until(() => h.Get<int>("m_CreditsIndex") == 1, Buttons.Y);
                h.AssertShows(0x7b1fa2, 640, 360);
                h.Until(() => h.Get<int>("m_CreditsIndex") == 2, Buttons.Y);
                h.AssertShows(0x8e24aa, 640, 360);
                h.Press(Buttons.Y);
                Assert.Equal(GameState.Menu, h.State);
            }
        }
    }
}
