using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Flytrap.Tests
{
    /// <summary>
    /// Starts a Game1 in this thread as Program's Run does (its first frame initializes it and
    /// loads its content), then steps its Update and Draw with chosen times, player one's pad
    /// handed to the controller stand-in.
    /// </summary>
    sealed class GameHarness : IDisposable
    {
        public readonly Game1 Game = new Game1();

        public GameHarness()
        {
            Game.RunOneFrame();
            // No window manager gives the window focus here; an inactive game pauses play.
            object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            platform.GetType().GetProperty("IsActive").SetValue(platform, true);
        }

        public static GamePadState Pad(params Buttons[] buttons)
        {
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, buttons);
        }

        static readonly MethodInfo s_Update = typeof(Game1).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo s_Draw = typeof(Game1).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance);
        TimeSpan m_Total = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Runs frames of a sixtieth of a second each, Update then Draw, with the buttons held.
        /// </summary>
        public void Frames(int count, params Buttons[] buttons)
        {
            for (int i = 0; i < count; i++)
                Step(true, buttons);
            GamePad.TestState = Pad();
        }

        void Step(bool draw, Buttons[] buttons)
        {
            GamePad.TestState = Pad(buttons);
            m_Screen = null;
            TimeSpan elapsed = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
            m_Total += elapsed;
            GameTime time = new GameTime(m_Total, elapsed);
            s_Update.Invoke(Game, new object[] { time });
            if (draw)
                s_Draw.Invoke(Game, new object[] { time });
        }

        /// <summary>
        /// Holds the buttons until the game leaves the state it is in, then lets go for a frame.
        /// </summary>
        public void Press(params Buttons[] buttons)
        {
            GameState before = State;
            Until(() => State != before || Exited, buttons);
        }

        /// <summary>
        /// Holds the buttons until done is true (at most four seconds), then lets go for a frame.
        /// </summary>
        public void Until(Func<bool> done, params Buttons[] buttons)
        {
            Until(done, 240, buttons);
        }

        /// <summary>
        /// Holds the buttons until done is true, for at most the given frames, then lets go for a
        /// frame.
        /// </summary>
        public void Until(Func<bool> done, int most, params Buttons[] buttons)
        {
            // Every eighth frame is drawn, as the game's own loop skips draws when it falls
            // behind: the drawing here is done in software.
            for (int i = 1; i <= most && !done(); i++)
                Step(i % 8 == 0, buttons);
            Frames(1);
        }

        public PlayerObject Avatar
        {
            get { return Get<PlayerObject>("flytrapAvatar"); }
        }

        public System.Collections.Generic.List<EnemyObject> Enemies
        {
            get { return Get<System.Collections.Generic.List<EnemyObject>>("enemies"); }
        }

        /// <summary>
        /// Steers the plant until it stands with its centre within 12 pixels of x, letting go
        /// early enough for it to slide to a stop there.
        /// </summary>
        public void MoveTo(Func<float> x)
        {
            for (int i = 0; i < 600; i++)
            {
                float gap = x() - Avatar.GetCenter().X;
                float slide = Avatar.velocity.X * Avatar.velocity.X / (2 * 0.575f);
                if (Math.Abs(gap) < 12 && Avatar.velocity.X == 0)
                    break;
                if (Math.Abs(gap) > slide + 12)
                    Step(i % 8 == 0, new[] { gap > 0 ? Buttons.DPadRight : Buttons.DPadLeft });
                else
                    Step(i % 8 == 0, new Buttons[0]);
            }
            Frames(1);
        }

        /// <summary>
        /// Puts the game where a long play would have brought it: the given level's layers all
        /// spawned and its enemies all gone, so that the next frames end it.
        /// </summary>
        public void EndOfLevel(int level)
        {
            EnemyWaveController waves = Get<EnemyWaveController>("waveController");
            waves.currentLevel = level;
            waves.currentLayer = 100;
            Enemies.Clear();
            Set("currentEnemyTotal", waves.getEnemies());
        }

        public GameState State
        {
            get { return Get<GameState>("m_MyState"); }
            set { Set("m_MyState", value); }
        }

        public bool Exited
        {
            get
            {
                // Exit asks the game to stop; at the end of the frame the window's platform
                // counts the request.
                object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
                return (bool)typeof(Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game)
                    || (int)platform.GetType().GetField("_isExiting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(platform) > 0;
            }
        }

        public T Get<T>(string field)
        {
            return (T)typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(Game);
        }

        /// <summary>
        /// A field of an object that the game holds in one of its fields.
        /// </summary>
        public T Get<T>(string field, string inner)
        {
            object held = Get<object>(field);
            return (T)held.GetType().GetField(inner, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(held);
        }

        public void Set(string field, object value)
        {
            typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(Game, value);
        }

        Color[] m_Screen;

        /// <summary>
        /// The colour the last frame left at a point of the window. Reading the back buffer is
        /// slow, so one read serves every point until the next frame.
        /// </summary>
        public Color Pixel(int x, int y)
        {
            if (m_Screen == null)
            {
                m_Screen = new Color[1280 * 720];
                Game.GraphicsDevice.GetBackBufferData(m_Screen);
            }
            return m_Screen[y * 1280 + x];
        }

        /// <summary>
        /// Asserts that the last frame shows the given placeholder colour at a point.
        /// </summary>
        public void AssertShows(uint rgb, int x, int y)
        {
            Color seen = Pixel(x, y);
            Color expected = new Color((int)(rgb >> 16) & 255, (int)(rgb >> 8) & 255, (int)rgb & 255);
            Assert.True(Math.Abs(seen.R - expected.R) <= 2 && Math.Abs(seen.G - expected.G) <= 2 && Math.Abs(seen.B - expected.B) <= 2,
                "expected " + expected + " at " + x + "," + y + " but saw " + seen);
        }

        /// <summary>
        /// The games are kept to the end of the run: disposing one shuts down MonoGame's sound
        /// system, which does not start again in the same process.
        /// </summary>
        static readonly System.Collections.Generic.List<Game1> s_Finished = new System.Collections.Generic.List<Game1>();

        public void Dispose()
        {
            GamePad.TestState = null;
            s_Finished.Add(Game);
        }
    }
}
