/*
 * Advances the game by one frame. It first tracks window focus and reads the current player's
 * gamepad into a few action flags. It then runs a state machine over m_MyState: the title, menu,
 * tutorial, credits, trial and end screens each handle their own input and fade timelines and then
 * return early. Only in Play does the plant move and snap to an attack space, the beam, spray and
 * inhale cone act on the power-up and on each enemy, and enemies lunge at the plant or at extra
 * lives. After that, dead enemies are removed, new layers spawn from waveController, and a
 * finished level recomputes difficulty, advances the time of day and restarts the intro and music,
 * with fields such as enemies, extraLives, playerLives and several frame counters carrying this
 * state between frames.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using System.Threading;


namespace Flytrap
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Order matters inside this method. Input flags are built before the state switch, and a
        /// state change made by the switch takes effect on the same frame. The gameplay section
        /// only runs once Play is confirmed. The enemy loop runs before removal and spawning, so
        /// currentEnemyTotal already includes this frame's removals when the level-end test reads
        /// it. Any exception thrown below is caught at the bottom and turns the game into the Error
        /// state.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {

            //ini fps crap
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Float division by zero yields infinity rather than throwing, so a zero-length frame
            // does not crash here. A frame of 1/60 s gives about 60.
            float fps = 1.0f / elapsed;
            // The field is set to 2 just before the test, so the block below runs on every frame
            // and leaves deltaFPSTime at 1 afterwards.
            deltaFPSTime = 2f;
            if (deltaFPSTime > 1.0f)
            {

                // The window title only shows IsRunningSlowly as True or False, not the frame rate
                // itself.
                this.Window.Title = gameTime.IsRunningSlowly.ToString();
                FPStext = "I am running at <" + fps + "> FPS\n Game is slow: " + gameTime.IsRunningSlowly;

                deltaFPSTime -= 1.0f;

            }


            // The generator is reseeded every frame from the millisecond component of total game
            // time.
            randNum = new Random(gameTime.TotalGameTime.Milliseconds);

            // Losing focus during play opens the menu. Music pauses unless the menu already paused
            // it, and it resumes on return.
            if (IsActive == false)
            {
                // Losing focus in Play moves the game to Menu, and the Menu case further down
                // pauses the music on this same frame through its own state check.
                if (m_MyState == GameState.Play)
                {
                    m_MyState = GameState.Menu;
                }
                // Every other state, such as Title, a tutorial page or an end screen, pauses the
                // music directly here on each unfocused frame.
                if (m_MyState != GameState.Menu)
                {
                    MediaPlayer.Pause();
                }
                // The flag remembers the lost focus until the first active frame. The store and
                // sign-in paths below also set it before opening the guide, so the branch that
                // follows can resume the music once the game is active again.
                m_ResumeFromActive = true;
            }
            else if (IsActive && m_ResumeFromActive)
            {
                // In Menu the music stays paused after focus returns. Choosing Resume or Quit in
                // the menu resumes it instead.
                if (m_MyState != GameState.Menu)
                {
                    MediaPlayer.Resume();
                }
                m_ResumeFromActive = false;
            }

            // The whole frame is guarded by this try. An exception anywhere below calls
            // Debugger.Break, switches m_MyState to Error, stores the message in ErrorText and
            // skips base.Update for that frame.
            try
            {
            
                // These flags are rebuilt from the pad on every frame and are only read later in
                // the Play section, so no action carries over from one frame to the next.
                bool moveRight = false;
                bool moveLeft = false;
                bool doAttack = false;
                bool doAttackGrab = false;
                bool EndGame = false;
                bool startPressed = false;
                bool pauseGame = false;

                // Trial mode ends play after level 5.
                if (Guide.IsTrialMode)
                {
                    // This check runs on every frame in any state, so going past level 5 in a
                    // trial forces TrialOver even from the menu or an end screen.
                    if (waveController.currentLevel > 5)
                    {
                        m_MyState = GameState.TrialOver;
                    }
                }

                // The spray origin is 50 px above the plant's center. The second and third beam
                // emitters are offset a tenth of the screen width left and right.
                Vector2 waterSpawn = new Vector2(flytrapAvatar.getPosition.X + flytrapAvatar.width / 2, flytrapAvatar.getPosition.Y + flytrapAvatar.height / 2 - 50);

                // emsSoFar is the emitter's index. Emitter 0 sits on waterSpawn, emitter 1 a tenth
                // of the width to the left and emitter 2 the same distance to the right, and any
                // later emitters stay on waterSpawn. With a 1280 px viewport the offset is 128 px.
                // Positions are refreshed every frame, even while the beam is off.
                int emsSoFar = 0;
                foreach (ParticleEmitters pe in WaterEmitter)
                {
                    pe.position = waterSpawn;
                    if (emsSoFar == 1)
                    {
                        pe.position.X -= GraphicsDevice.Viewport.Width / 10;
                    }
                    else if (emsSoFar == 2)
                    {
                        pe.position.X += GraphicsDevice.Viewport.Width / 10;
                    }
                    ++emsSoFar;
                }
                // The spray emitter always uses the unshifted spawn point, centred on the plant.
                WaterSprayEmitter.position = waterSpawn;

                // Gameplay reads only CurrentPlayer's pad. The Title case below polls all four
                // pads to decide which one that is.
                GamePadState tmpGamePad = GamePad.GetState(CurrentPlayer);
                // Movement needs a non-zero stick X or the D-pad and is ignored while the plant is
                // dead or regrowing. Stick and D-pad together can set both directions on one
                // frame, and the animation chain below then checks the left branch first.
                if ((tmpGamePad.ThumbSticks.Left.X > 0 || tmpGamePad.DPad.Right == ButtonState.Pressed) && (!flytrapAvatar.IsDead && !flytrapAvatar.IsGrowing))
                {
                    moveRight = true;
                }
                if ((tmpGamePad.ThumbSticks.Left.X < 0 || tmpGamePad.DPad.Left == ButtonState.Pressed) && (!flytrapAvatar.IsDead && !flytrapAvatar.IsGrowing))
                {
                    moveLeft = true;
                }
                // Firing needs a pulled right trigger or X, a live and fully grown plant, and the
                // Play state, so a trigger held on another screen does nothing.
                if ((tmpGamePad.Triggers.Right > 0
                    || tmpGamePad.Buttons.X == ButtonState.Pressed)
                    && (!flytrapAvatar.IsDead && !flytrapAvatar.IsGrowing)
                    && (m_MyState == GameState.Play))
                {
                    doAttack = true;

                }

                // Inhaling uses the left trigger or A under the same conditions. Both flags can be
                // true together; the beam code below only fires when inhale is not also held, so
                // inhaling wins.
                if ((tmpGamePad.Triggers.Left > 0
                    || tmpGamePad.Buttons.A == ButtonState.Pressed)
                    && (!flytrapAvatar.IsDead && !flytrapAvatar.IsGrowing)
                    && (m_MyState == GameState.Play))
                {
                    doAttackGrab = true;

                }

                // Start is read as held, not as a fresh press, so the pause timer rule that
                // follows is what stops it repeating.
                startPressed = (tmpGamePad.Buttons.Start == ButtonState.Pressed);

                 pauseGame = false;

                if (EndGame)
                {
                    m_GameReport.print();
                    this.Exit();

                }
                // A pad that disconnects during play sends the game to the menu, where the music
                // is paused on the same frame.
                if (m_MyState == GameState.Play && !tmpGamePad.IsConnected)
                {
                    m_MyState = GameState.Menu;
                }
                // Start only pauses when m_PauseTimer is 0. The menu raises the timer toward 60
                // and play counts it back down, so holding Start cannot toggle the pause on every
                // frame.
                if (startPressed && m_MyState == GameState.Play && m_PauseTimer == 0)
                {
                    m_MyState = GameState.Menu;
                }
                else if (m_MyState == GameState.Play)
                {
                    m_PauseTimer--;
                    m_PauseTimer = (int)(MathHelper.Clamp((float)m_PauseTimer, 0f, 60f));
                }

                // Each non-Play screen has a case here. Play and Error have none and fall to
                // default, and every state except Play returns right after the switch.
                switch (m_MyState)
                {
                    case GameState.Title:
                        {
                            // The first pad, in order One to Four, that presses a button after the
                            // 400 ms debounce wins. Each break leaves this for loop, not the
                            // switch, so later pads are not checked on that frame.
                            for (PlayerIndex p = PlayerIndex.One; p <= PlayerIndex.Four; p = p + 1)
                            {
                                if (GamePad.GetState(p).Buttons.A == ButtonState.Pressed)
                                {
                                    // m_StartingTime holds the time of the last accepted screen
                                    // change. A press must come more than 400 ms after it, which
                                    // keeps one held button from skipping through several screens.
                                    if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                                    {
                                        CurrentPlayer = p;
                                        // A starts from the first tutorial page, while Y further
                                        // down skips the tutorial and starts play directly.
                                        m_MyState = GameState.Tutorial1;
                                        m_StartingTime = gameTime.TotalGameTime;
                                        break;
                                    }
                                }
                                if (GamePad.GetState(p).Buttons.Y == ButtonState.Pressed)
                                {
                                    if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                                    {
                                        CurrentPlayer = p;
                                        m_MyState = GameState.Play;
                                        m_StartingTime = gameTime.TotalGameTime;
                                        break;
                                    }
                                }
                                // B on the title screen quits the game.
                                if (GamePad.GetState(p).Buttons.B == ButtonState.Pressed)
                                {
                                    if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                                    {
                                        Exit();
                                        break;
                                    }
                                }
                                if (GamePad.GetState(p).Buttons.X == ButtonState.Pressed)
                                {
                                    if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                                    {
                                        // Outside trial mode X does nothing. In trial mode it
                                        // opens the store, or the sign-in screen when the profile
                                        // lacks the privilege.
                                        CurrentPlayer = p;
                                        if (!Guide.IsTrialMode)
                                        {
                                            break;
                                        }
                                        try
                                        {
                                            MediaPlayer.Pause();
                                            m_ResumeFromActive = true;
                                            // Opening the store pauses the music and sets
                                            // m_ResumeFromActive, so the focus branch at the top
                                            // of Update resumes it once the game is active again.
                                            Guide.ShowMarketplace(p);
                                            break;
                                        }
                                        catch (GamerPrivilegeException)
                                        {
                                            MediaPlayer.Pause();
                                            m_ResumeFromActive = true;
                                            Guide.ShowSignIn(1, true);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case GameState.GameEndWin:
                    case GameState.GameEndLose:
                        // SetupReset runs on every frame that either end screen is shown, before
                        // the fade logic below.
                        SetupReset();
                        if (m_MyState == GameState.GameEndWin)
                        {
                            // Holding enemyWaveTimer at 0 keeps the wave timer from building up
                            // toward a spawn while the end screen runs.
                            enemyWaveTimer = 0;
                            // The victory timeline has several phases: light-up at 8 per frame to
                            // 360, back text fading in to 430, front text fading in to 568, spiral
                            // from 568, text fading out from 898, then an idle count.
                            if (m_VictoryTimer < 360)
                            {
                                m_reverseFont = false;
                                // At 8 per frame this first phase takes 45 frames, from 0 to 360,
                                // with m_LightMask growing at the same rate.
                                m_VictoryTimer += 8;
                                m_LightMask += 8;

                            }
                            else if (m_VictoryTimer < 430)
                            {
                                // The light sound starts on the first frame of this phase, while
                                // the back text is still fully transparent, and is not restarted
                                // if it is already playing.
                                if (m_FontColorBack.A == 0)
                                    if (SFXi_Light.State != SoundState.Playing)
                                        SFXi_Light.Play();
                                // The timer now moves by 1 per frame, so this phase lasts 70
                                // frames. The back text reaches 255 after 64 of them: 63 steps of
                                // 4 reach 252, and the next step is pinned.
                                m_VictoryTimer++;
                                m_LightMask += 8;
                                // Alpha is a byte, so it only steps up by 4 while at most 251.
                                // Otherwise it is pinned at 255 to avoid wrapping.
                                if (m_FontColorBack.A <= 251)
                                {
                                    m_FontColorBack.A += 4;
                                }
                                else
                                {
                                    m_FontColorBack.A = 255;
                                }
                                m_FontColor.A = 0;
                            }
                            else if (m_VictoryTimer < 568)
                            {
                                // This phase lasts 138 frames. The front text fades in at 4 per
                                // frame while the back text fades out at 2 per frame, so the back
                                // text needs 128 frames to reach 0.
                                m_VictoryTimer++;
                                m_LightMask += 8;
                                if (m_FontColor.A == 0)
                                    if (SFXi_LevelAppear.State != SoundState.Playing)
                                        SFXi_LevelAppear.Play();
                                if (m_FontColor.A <= 251)
                                {
                                    m_FontColor.A += 4;
                                }
                                else
                                {
                                    m_FontColor.A = 255;
                                }
                                if (m_FontColorBack.A < 2)
                                {
                                    m_FontColorBack.A = 0;
                                }
                                else
                                {
                                    m_FontColorBack.A -= 2;
                                }
                            }
                            else if (m_VictoryTimer < 608)
                            {
                                // From 568 to 607 the timer steps by 1, so one spiral turn takes
                                // 39 frames. The angle is recomputed from the timer on each frame
                                // rather than accumulated, so it cannot drift.
                                m_VictoryTimer++;
                                // The spiral makes one full turn over the 39 frames after 568,
                                // counted negatively. For example, 587.5 gives -180°. The timer
                                // steps 1, then 2, then 3 per frame, so the spin speeds up.
                                m_SpiralRadians = -1 * MathHelper.ToRadians((m_VictoryTimer - 568) / ((float)607 - 568) * 360);
                            }
                            else if (m_VictoryTimer < 658)
                            {
                                // Stepping by 2 from 608 to 658 takes 25 frames and uses the same
                                // angle formula, so the spiral passes one full turn and keeps
                                // spinning faster.
                                m_VictoryTimer += 2;
                                m_SpiralRadians = -1 * MathHelper.ToRadians((m_VictoryTimer - 568) / ((float)607 - 568) * 360);

                            }
                            else if (m_VictoryTimer < 898)
                            {
                                // At 3 per frame this phase lasts 80 frames. By 898 the angle is
                                // (330/39)×360, about 3046°, which is roughly eight and a half
                                // turns.
                                m_VictoryTimer += 3;
                                m_SpiralRadians = -1 * MathHelper.ToRadians((m_VictoryTimer - 568) / ((float)607 - 568) * 360);

                            }
                            else if (m_VictoryTimer < 1298)
                            {
                                // In this phase both text layers fade out at 4 per frame while the
                                // spiral keeps turning at 3 timer steps per frame, for about 134
                                // frames.
                                m_VictoryTimer += 3;
                                m_SpiralRadians = -1 * MathHelper.ToRadians((m_VictoryTimer - 568) / ((float)607 - 568) * 360);
                                // The vanish sound plays only on the first frame of this phase,
                                // while the front text is still exactly 255. The fade below makes
                                // the test false from the next frame on.
                                if (m_FontColor.A == 255)
                                    SFXi_LevelVanish.Play();
                                if (m_FontColor.A < 4)
                                {
                                    m_FontColor.A = 0;
                                }
                                else
                                {
                                    m_FontColor.A -= 4;
                                }
                                if (m_FontColorBack.A < 4)
                                {
                                    m_FontColorBack.A = 0;
                                }
                                else
                                {
                                    m_FontColorBack.A -= 4;
                                }
                            }
                            else
                            {
                                // After 1298 the timer idles at 1 per frame, so reaching 1570
                                // takes 272 more frames.
                                m_VictoryTimer++;

                            }
                            // The victory sequence is complete at 1570. Start is accepted only
                            // from 1580, which lets the final frames play out.
                            if (m_VictoryTimer >= 1570)
                            {
                                // m_VictoryIndex stays 1 until Start resets it. The Start handler
                                // needs both this flag and the 1580 threshold.
                                m_VictoryIndex = 1;

                            }
                            m_FontColor.A = (byte)MathHelper.Clamp((float)m_FontColor.A, 0f, 255f);
                            m_FontColorBack.A = (byte)MathHelper.Clamp((float)m_FontColorBack.A, 0f, 255f);
                        }
                        else
                        {
                            enemyWaveTimer = 0;
                            // The lose screen fades in the back text over 180 frames and then the
                            // front text.
                            if (m_FailureTimer < 180)
                            {
                                // The back text fades in at 8 per frame and reaches 255 after 32
                                // frames: 31 steps reach 248, and the next is pinned. The front
                                // text is held at 0 meanwhile.
                                m_FailureTimer++;
                                if (m_FontColorBack.A <= 246)
                                {
                                    m_FontColorBack.A += 8;
                                }
                                else
                                {
                                    m_FontColorBack.A = 255;
                                }
                                m_FontColor.A = 0;
                            }
                            else if (m_VictoryTimer < 568)
                            {
                                // The front text fades in at 8 per frame while the back text fades
                                // out at the same rate, with both clamped at their ends.
                                m_FailureTimer++;

                                if (m_FontColor.A <= 246)
                                {
                                    m_FontColor.A += 8;
                                }
                                else
                                {
                                    m_FontColor.A = 255;
                                }
                                if (m_FontColorBack.A < 8)
                                {
                                    m_FontColorBack.A = 0;
                                }
                                else
                                {
                                    m_FontColorBack.A -= 8;
                                }
                            }
                            else
                            {
                                m_FailureTimer++;

                            }
                            m_FontColor.A = (byte)MathHelper.Clamp((float)m_FontColor.A, 0f, 255f);
                            m_FontColorBack.A = (byte)MathHelper.Clamp((float)m_FontColorBack.A, 0f, 255f);

                        }
                        // Start is checked on every end-screen frame, after that frame's fade
                        // step.
                        if (tmpGamePad.Buttons.Start == ButtonState.Pressed)
                        {
                            // After losing, Start restarts play at once. After winning, it returns
                            // to the title only once the sequence has finished.
                            if (m_MyState == GameState.GameEndLose)
                            {
                                // A loss restarts play at once. m_DoOnce_PlaySong lets the music
                                // code later in a Play frame start the time-of-day track again.
                                ResetGame(gameTime);
                               
                                m_MyState = GameState.Play;
                                m_DoOnce_PlaySong = true;
                            }
                            else if (m_VictoryIndex == 1 && m_VictoryTimer >= 1580)
                            {
                                // The victory timers are cleared here so that the next win plays
                                // its sequence from the start.
                                ResetGame(gameTime);
                                m_VictoryTimer = 0;
                                m_VictoryIndex = 0;
                                m_MyState = GameState.Title;
                            }
                        }
                        break;
                    case GameState.Credits:
                        // Each Y press after the 400 ms debounce shows the next credits page. With
                        // pages 0, 1 and 2, the press on page 2 resets the index and returns to
                        // the menu.
                        if (tmpGamePad.Buttons.Y == ButtonState.Pressed)
                        {
                            if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                            {
                                if (m_CreditsIndex >= 2)
                                {
                                    m_CreditsIndex = 0;
                                    m_MyState = GameState.Menu;
                                }
                                else
                                {
                                    m_CreditsIndex++;
                                }
                                m_StartingTime = gameTime.TotalGameTime;
                            }
                        }
                        break;
                    case GameState.Menu:
                        // The menu keeps the music paused on every frame it is open. This covers
                        // entry from Play through Start, lost focus or a disconnected pad.
                        if (MediaPlayer.State != MediaState.Paused)
                        {
                            MediaPlayer.Pause();
                        }

                        m_PauseTimer++;
                        m_PauseTimer = (int)(MathHelper.Clamp((float)m_PauseTimer, 0f, 60f));

                        // m_ControlLagTimer counts menu frames since the last move or choice and
                        // is capped at 60. Moves and confirms both need at least 16, which is
                        // about a quarter second at 60 frames per second.
                        m_ControlLagTimer++;
                        m_ControlLagTimer = (int)(MathHelper.Clamp((float)m_ControlLagTimer, 0f, 60f));

                        if (tmpGamePad.DPad.Down == ButtonState.Pressed || tmpGamePad.ThumbSticks.Left.Y < 0)
                        {
                            // Menu moves repeat at most once every 16 frames. Selection wraps
                            // between Resume and Quit.
                            if(m_ControlLagTimer < 16)
                                break;
                            // Stepping down relies on the MenuState order Resume, Tutorial,
                            // Credits, Quit. Going past Quit wraps back to Resume.
                            if (m_MyMenuState == MenuState.Quit)
                            {
                                m_MyMenuState = MenuState.Resume;
                            }
                            else
                            {
                                m_MyMenuState += 1;
                            }
                            m_ControlLagTimer = 0;
                        }
                        else if (tmpGamePad.DPad.Up == ButtonState.Pressed || tmpGamePad.ThumbSticks.Left.Y > 0)
                        {
                            if (m_ControlLagTimer < 16)
                                break;
                            // Stepping up from Resume wraps to Quit, mirroring the downward wrap.
                            if (m_MyMenuState == MenuState.Resume)
                            {
                                m_MyMenuState = MenuState.Quit;
                            }
                            else
                            {
                                m_MyMenuState -= 1;
                            }
                            m_ControlLagTimer = 0;
                        }
                        else if (tmpGamePad.Buttons.A == ButtonState.Pressed && m_ControlLagTimer >= 16)
                        {
                            // Every choice zeroes both timers, so the next screen starts with no
                            // pause lockout and the menu needs 16 fresh frames before it reacts
                            // again.
                            switch (m_MyMenuState)
                            {
                                case MenuState.Resume:
                                    m_MyState = GameState.Play;
                                    // Resume is the menu's direct path back to Play, and it
                                    // restarts the music that the menu paused on entry.
                                    MediaPlayer.Resume();
                                    m_PauseTimer = 0;
                                    m_ControlLagTimer = 0;
                                    break;
                                case MenuState.Tutorial:
                                    m_MyState = GameState.Tutorial1;
                                    m_PauseTimer = 0;
                                    m_ControlLagTimer = 0;
                                    // m_FromMenu makes the last tutorial page return to the menu
                                    // instead of starting play.
                                    m_FromMenu = true;
                                    break;
                                case MenuState.Credits:
                                    // The credits are entered without updating m_StartingTime, so
                                    // their 400 ms debounce is measured from the last screen
                                    // change that did update it.
                                    m_MyState = GameState.Credits;
                                    m_PauseTimer = 0;
                                    m_ControlLagTimer = 0;
                                    break;
                                case MenuState.Quit:
                                    // Quit resets the game and returns to the title, resuming the
                                    // music that the menu paused.
                                    SetupReset();
                                    ResetGame(gameTime);
                                    m_MyState = GameState.Title;
                                    MediaPlayer.Resume();
                                    m_PauseTimer = 0;
                                    m_ControlLagTimer = 0;
                                    break;
                            }
                            // The cursor returns to Resume after any confirmed choice.
                            m_MyMenuState = MenuState.Resume;
                        }
                        break;
                    case GameState.Tutorial1:
                        // Each tutorial page advances on Y with the 400 ms debounce and restarts
                        // the debounce clock, so one press moves only one page.
                        if (tmpGamePad.Buttons.Y == ButtonState.Pressed)
                        {
                            if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                            {
                                m_MyState = GameState.Tutorial2;
                                m_StartingTime = gameTime.TotalGameTime;
                            }
                        }
                        break;
                    case GameState.Tutorial2:
                        if (tmpGamePad.Buttons.Y == ButtonState.Pressed)
                        {
                            if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                            {
                                m_MyState = GameState.Tutorial3;
                                m_StartingTime = gameTime.TotalGameTime;
                            }
                        }
                        break;
                    case GameState.Tutorial3:
                        if (tmpGamePad.Buttons.Y == ButtonState.Pressed)
                        {
                            if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                            {
                                m_MyState = GameState.Tutorial4;
                                m_StartingTime = gameTime.TotalGameTime;
                            }
                        }
                        break;
                    case GameState.Tutorial4:
                        if (tmpGamePad.Buttons.Y == ButtonState.Pressed)
                        {
                            if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                            {
                                // The final page returns to the menu when the tutorial was opened
                                // from there, and otherwise starts play.
                                if(m_FromMenu)
                                {
                                    m_FromMenu = false;
                                    m_MyState = GameState.Menu;
                                }
                                else
                                    m_MyState = GameState.Play;

                                m_StartingTime = gameTime.TotalGameTime;
                            }
                        }
                        break;
                    case GameState.TrialOver:
                        // Outside this case, only the Play section switches vibration off, so it
                        // is stopped here on every trial-over frame.
                        GamePad.SetVibration(CurrentPlayer, 0f, 0f);
                         // This reads the pad again instead of tmpGamePad. B after the debounce
                         // quits the game.
                         if (GamePad.GetState(CurrentPlayer).Buttons.B == ButtonState.Pressed)
                         {
                             if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                             {
                                 this.Exit();
                             }
                         }
                         if (GamePad.GetState(CurrentPlayer).Buttons.X == ButtonState.Pressed)
                         {
                             if ((gameTime.TotalGameTime - m_StartingTime).TotalMilliseconds > 400)
                            {
                                 // X opens the store only while still in trial mode. A missing
                                 // privilege falls back to the sign-in screen, and in both cases
                                 // the music is paused until the game becomes active again.
                                 if (Guide.IsTrialMode)
                                 {
                                     try
                                     {
                                         MediaPlayer.Pause();
                                         m_ResumeFromActive = true;
                                         Guide.ShowMarketplace(CurrentPlayer);
                                     }
                                     catch (GamerPrivilegeException)
                                     {
                                         MediaPlayer.Pause();
                                         m_ResumeFromActive = true;
                                         Guide.ShowSignIn(1, true);
                                     }
                                 }
                             }
                         }
                         // Buying the game during the trial-over screen returns straight to play.
                         if (!Guide.IsTrialMode)
                         {
                             m_MyState = GameState.Play;
                         }
                        break;
                    default:

                        break;
                }

                // Every state other than Play stops here after pumping GamerServices, so none of
                // the gameplay below runs.
                if (m_MyState != GameState.Play)
                {
                    // Non-Play frames return before the base.Update call at the end of the try, so
                    // GamerServices is updated directly here instead.
                    this.GamerServices.Update(gameTime);
                    return;
                }

                // With neither trigger action held, vibration is switched off. The inhale and beam
                // branches set strengths of 0.2 and 0.4 on their own frames.
                if (!doAttackGrab && !doAttack && m_MyState == GameState.Play)
                {

                    GamePad.SetVibration(CurrentPlayer, 0f, 0f);
                }
                m_IsSliding = false;

                // Animation priority runs: dead (10), growing (11), input left, input right,
                // drifting right, drifting left, then standing with inhale (5) or idle (4).
                if (flytrapAvatar.IsDead == true)
                {
                    flytrapAvatar.animationSet.SetActiveAnimation(10);
                }
                else if (flytrapAvatar.IsGrowing == true)
                {
                    flytrapAvatar.animationSet.SetActiveAnimation(11);
                }
                else if (moveLeft == true && flytrapAvatar.velocity.X <= 0)
                {
                    // With the stick, acceleration scales with its tilt, which is negative here; a
                    // tilt of -0.5 adds half of flytrapDeltaVelocity to the left. The D-pad alone
                    // gives the full step. Input against the current velocity skips this branch
                    // and falls into a drifting branch, which brakes the plant first.
                    if(tmpGamePad.ThumbSticks.Left.X != 0)
                        flytrapAvatar.velocity += new Vector2(flytrapDeltaVelocity * tmpGamePad.ThumbSticks.Left.X, 0.0f);
                    else
                        flytrapAvatar.velocity -= new Vector2(flytrapDeltaVelocity, 0.0f);
                    // Moving left shows animation 7 while inhaling and 0 otherwise, whether or not
                    // the beam is firing.
                    if (doAttackGrab == true)
                    {
                        flytrapAvatar.animationSet.SetActiveAnimation(7);
                    }
                    else if (doAttack == true)
                    {
                        flytrapAvatar.animationSet.SetActiveAnimation(0);
                    }
                    else
                    {
                        flytrapAvatar.animationSet.SetActiveAnimation(0);
                    }
                }
                else if (moveRight == true && flytrapAvatar.velocity.X >= 0)
                {
                    if(tmpGamePad.ThumbSticks.Left.X != 0)
                        flytrapAvatar.velocity += new Vector2(flytrapDeltaVelocity * tmpGamePad.ThumbSticks.Left.X, 0.0f);
                    else
                        flytrapAvatar.velocity += new Vector2(flytrapDeltaVelocity, 0.0f);
                    // Moving right shows animation 6 while inhaling and 2 otherwise.
                    if (doAttackGrab == true)
                    {
                        flytrapAvatar.animationSet.SetActiveAnimation(6);
                    }
                    else
                    {
                        flytrapAvatar.animationSet.SetActiveAnimation(2);
                    }
                }
                else if (flytrapAvatar.velocity.X > 0)
                {
                    // Without matching input, velocity decays by flytrapDropOffVelocity each
                    // frame, and the clamp stops it at 0 so drifting never reverses direction.
                    flytrapAvatar.velocity -= new Vector2(flytrapDropOffVelocity, 0.0f);
                    flytrapAvatar.velocity.X = MathHelper.Clamp(flytrapAvatar.velocity.X, 0, flytrapMaxVelocity);
                    if (doAttackGrab == true)
                    {
                        flytrapAvatar.animationSet.SetActiveAnimation(9);
                    }
                    else
                    {
                        flytrapAvatar.animationSet.SetActiveAnimation(3);
                    }

                    // ClosestAttackSpace is nudged up one space when the center passes the next
                    // twentieth of the width; with a 1280 px viewport and space 5, that happens
                    // past 384 px. This value serves only the enemy checks this frame, because the
                    // binary search after the move sets the space again.
                    if (flytrapAvatar.GetCenter().X >= GraphicsDevice.Viewport.Width * (flytrapAvatar.ClosestAttackSpace+1) / 20)
                    {
                        flytrapAvatar.ClosestAttackSpace++;
                    }
                }
                else if (flytrapAvatar.velocity.X < 0)
                {
                    flytrapAvatar.velocity += new Vector2(flytrapDropOffVelocity, 0.0f);
                    flytrapAvatar.velocity.X = MathHelper.Clamp(flytrapAvatar.velocity.X, -flytrapMaxVelocity, 0.0f);
                    if (doAttackGrab == true)
                    {
                        flytrapAvatar.animationSet.SetActiveAnimation(8);
                    }
                    else
                    {
                        flytrapAvatar.animationSet.SetActiveAnimation(1);
                    }

                    // Drifting left lowers the space once the center falls below n/20 of the
                    // width, mirroring the rightward nudge.
                    if (flytrapAvatar.GetCenter().X < GraphicsDevice.Viewport.Width * flytrapAvatar.ClosestAttackSpace / 20)
                    {
                        flytrapAvatar.ClosestAttackSpace--;
                    }
                }
                else if (doAttackGrab == true)
                {
                    // When standing still, animation 5 shows inhaling and 4 is plain idle.
                    flytrapAvatar.animationSet.SetActiveAnimation(5);
                }
                else
                {
                    flytrapAvatar.animationSet.SetActiveAnimation(4);
                }
                if (pauseGame == true)
                {
                    m_FlyPowerup.alive = true;
                    m_FlyPowerup.getPosition = new Vector2(-m_FlyPowerup.width, GraphicsDevice.Viewport.Height / 20 * (((float)randNum.NextDouble() * 11) + 2.5f));
                    m_FlyPowerup.Swallowed = false;
                    m_FlyPowerup.Inhaled = false;
                    m_FlyPowerup.Splashed = false;
                    m_FlyPowerup.Crazy = false;
                }

                // Both cone halves are hidden on every Play frame and shown again only while
                // inhaling, so letting go of the button removes them at once.
                inhaleConeTop.alive = false;
                inhaleConeBottom.alive = false;
                // Inhaling cancels the beam and spray, resetting them to their idle form, and
                // ducks the fire sound by 20% per frame.
                if (doAttackGrab == true)
                {
                    SFXi_Inhale.Play();
                    if (m_MyState == GameState.Play)
                    {
                        GamePad.SetVibration(CurrentPlayer, 0.2f, 0.2f);
                    }
                    // Clearing started means the next beam press reinitializes each emitter with
                    // the sprite and size chosen for the current life count.
                    WaterSprayEmitter.started = false;
                    WaterSprayEmitter.EndBeam();
                    WaterSprayEmitter.Reinitialize(ParticleType.WaterSplash, 0, 0);
                    foreach (ParticleEmitters pe in WaterEmitter)
                    {
                        pe.started = false;
                        pe.EndBeam();
                        pe.Reinitialize(ParticleType.WaterBeam, 0.18f, 0);

                    }
                    // Starting from the 0.7 set when the beam fires, the volume drops to 0.56
                    // after one inhale frame and to about 0.23 after five.
                    if (SFXi_Fire.State == SoundState.Playing)
                        SFXi_Fire.Volume *= 0.8f;
                    
                    inhaleConeBottom.animationSet.SetActiveAnimation(0);
                    inhaleConeTop.animationSet.SetActiveAnimation(0);
                    inhaleConeTop.alive = true;
                    inhaleConeBottom.alive = true;
                    // Both cone halves animate from the frame time in milliseconds at the same
                    // rate, so they stay in step.
                    inhaleConeTop.UpdateIdle(gameTime.ElapsedGameTime.Milliseconds, 2f * 100);
                    inhaleConeBottom.UpdateIdle(gameTime.ElapsedGameTime.Milliseconds, 2f * 100);
                    Vector2 distance = new Vector2(0f, 0f);
                    float inhaleRadius = inhaleConeTop.width / 2;
                    // The horizontal gap is made absolute so the cone test below behaves the same
                    // on both sides of the plant.
                    distance = (m_FlyPowerup.GetCenter() - inhaleConeBottom.GetCenter());
                    if (distance.X < 0)
                    {
                        distance.X *= -1;
                    }
                    // The inhale cone narrows linearly from half its width at the top to zero at
                    // its bottom edge. A quarter of the target's scaled width is added so large
                    // bodies catch at the rim.
                    inhaleRadius *= (1 - ((((m_FlyPowerup.getPosition.Y) - (inhaleConeTop.getPosition.Y)) / (inhaleConeTop.height))));
                    inhaleRadius += m_FlyPowerup.width * .5f / 4f;
                    // A catch needs the power-up within the cone's height and its narrowing
                    // radius. It must also be alive and not on animation 0.
                    if (distance.Y < inhaleConeTop.height && distance.X < inhaleRadius && m_FlyPowerup.alive == true && m_FlyPowerup.animationSet.getActiveAnimation != 0)
                    {
                        // origin is the plant's center, the point the power-up is pulled toward.
                        Vector2 origin = new Vector2(flytrapAvatar.getPosition.X + flytrapAvatar.width / 2, flytrapAvatar.getPosition.Y + flytrapAvatar.height / 2);
                        // x is the whole horizontal gap, so the position update near the end of
                        // this method moves the power-up's position straight onto the plant's
                        // center line in this frame.
                        float x = origin.X - m_FlyPowerup.getPosition.X;
                        // The pull-down speed grows with height on screen and is clamped to 1..15.
                        // For example, Y=400 gives 3+4.5 = 7.5.
                        float y = 3f + 0.01125f * m_FlyPowerup.getPosition.Y;
                        y = MathHelper.Clamp(y, 1f, 15f);
                        m_FlyPowerup.velocity = new Vector2(x, y);
                        // Animation 1 marks the inhaled power-up. Splashed is cleared so the
                        // splash flight code does not work against the pull.
                        m_FlyPowerup.animationSet.SetActiveAnimation(1);
                        m_FlyPowerup.Inhaled = true;
                        m_FlyPowerup.Splashed = false;



                        distance = (m_FlyPowerup.GetCenter() - flytrapAvatar.GetCenter());
                        // Within 150 px of the plant's center the power-up is swallowed. From then
                        // on, the swallow block further down sinks it instead of the inhale pull
                        // moving it.
                        if (distance.Length() < 150 && m_FlyPowerup.alive == true)
                        {
                            SFXi_Swallow.Play();
                            m_FlyPowerup.Swallowed = true;
                            m_FlyPowerup.Inhaled = false;
                            m_FlyPowerup.Splashed = false;
                        }

                    }
                }
                else if (m_FlyPowerup.Inhaled)
                {
                    // Releasing inhale mid-pull leaves the power-up on animation 2, the same
                    // animation a beam hit gives it.
                    m_FlyPowerup.animationSet.SetActiveAnimation(2);
                    m_FlyPowerup.Inhaled = false;
                }

                float maxMoveSpeed = 16;
                // flytrapXVelocity is carried over from the previous frame's move. Moving right at
                // 8 px per frame gives -8, so arcVelocity is 0 and the arc is -45°.
                float arcVelocity = flytrapXVelocity + 8f;
                // Beam arc in degrees is (flytrapXVelocity+8)/16*90-45, clamped to ±60, then
                // converted to radians. flytrapXVelocity is old X minus new X, so it is positive
                // when moving left. A value of 0 gives 0°, and 8 gives 45°.
                float arcRadians = (arcVelocity / maxMoveSpeed) * 90 - 45;
                // The clamp only applies once flytrapXVelocity goes past about ±10.7 px per frame,
                // where the formula would pass ±60°.
                arcRadians = MathHelper.Clamp(arcRadians, -60, 60);
                arcRadians *= (float)(Math.PI / 180);

                // The beam fires only when inhale is not also held, so inhaling always wins when
                // both buttons are pressed.
                if (doAttack == true && !doAttackGrab)
                {
                    int myCounter = 0;
                    if (m_MyState == GameState.Play)
                    {
                        GamePad.SetVibration(CurrentPlayer, 0.4f, 0.4f);
                    }
                    int currentWater = 0;
                    foreach (ParticleEmitters mPart in WaterEmitter)
                    {

                        // m_ChangeHead is set whenever the beam is off. It is consumed by
                        // whichever emitter comes first in the loop on the first firing frame, so
                        // only that one emitter gets ChangeHead.
                        if (m_ChangeHead == true)
                        {
                            mPart.ChangeHead = true;
                              m_ChangeHead = false;
                        }

                        // An emitter is reinitialized only on the first frame of a press. Later
                        // frames just resume and update it.
                        if (mPart.started == false)
                        {
                            // The super beam is used when lives are below 2 or at 800 or more.
                            if (playerLives < 2 || playerLives >= 800)
                            {
                                // The super beam swaps the sprite and passes 1 instead of 0.63 to
                                // Reinitialize. The sound choice below follows the same lives
                                // rule.
                                mPart.getSprite = m_SuperBeamSprite;
                                mPart.Reinitialize(ParticleType.WaterBeam, 1f, 0);
                            }
                            else
                            {
                                mPart.getSprite = m_BeamSprite;
                                mPart.Reinitialize(ParticleType.WaterBeam, 0.63f, 0);
                            }
                            // Starting at waterSpawn puts emitters 1 and 2 on the center for this
                            // frame. The offsets at the top of Update shift them out again on the
                            // next frame.
                            mPart.position = waterSpawn;
                            mPart.started = true;
                            // The volume returns to 0.7 whenever an emitter starts, which undoes
                            // any ducking left over from an earlier inhale.
                            SFXi_Fire.Volume = 0.7f;
                            if (playerLives < 2 || playerLives >= 800)
                            {
                                SFXi_SuperFire.Play();
                            }
                            else
                            {
                                SFXi_Fire.Play();
                            }
                            myCounter++;
                        }
                        // On every frame the beam is held, each emitter is resumed and updated
                        // with the current arc.
                        mPart.ResumeBeam();
                        mPart.Update(gameTime, true, arcRadians);
                        currentWater++;
                    }
                    // The spray starts together with the beam and is updated without an arc.
                    if (WaterSprayEmitter.started == false)
                    {
                        WaterSprayEmitter.Reinitialize(ParticleType.WaterSplash, 0, 0);
                        WaterSprayEmitter.position = waterSpawn;
                        WaterSprayEmitter.started = true;
                    }
                    WaterSprayEmitter.Update(gameTime, false, 0);

                }
                else
                {
                    m_ChangeHead = true;
                    foreach (ParticleEmitters mPart in WaterEmitter)
                    {

                        // Emitters that are still running get one more update with the arc and are
                        // then ended, so particles already in flight can finish instead of
                        // vanishing.
                        if (mPart.started == true)
                        {
                            mPart.Update(gameTime, true, arcRadians);
                            mPart.EndBeam();
                        }
                    }
                    if (WaterSprayEmitter.started == true)
                    {
                        WaterSprayEmitter.Update(gameTime, false, 0);
                        WaterSprayEmitter.EndBeam();
                    }


                    // While the beam is off, used water is refilled one particle per frame, down
                    // to 0.
                    foreach (ParticleEmitters mPart in WaterEmitter)
                    {
                        // With 80 particles used, 80 idle frames are needed to refill. The clamp
                        // holds current at 0 once full.
                        mPart.current--;
                        mPart.current = (int)MathHelper.Clamp((float)mPart.current, 0, 10000);


                    }
                    {
                        WaterSprayEmitter.current--;
                        WaterSprayEmitter.current = (int)MathHelper.Clamp((float)WaterSprayEmitter.current, 0, 10000);
                    }
                }


                // The death explosions keep updating on every Play frame while they are started,
                // independent of the beam.
                if (DeathExplosionEmitter.started == true)
                {
                    DeathExplosionEmitter.Update(gameTime, false, 0.0f);
                }

                if (DeathExplosionEmitter2.started == true)
                {
                    DeathExplosionEmitter2.Update(gameTime, false, 0.0f);
                }

                int apparentBonusDivisor = 37;
                // Removal is deferred to this list. Its entries also feed the extra-life gauge
                // after the level checks further down.
                List<EnemyObject> enemiesToBeRemoved = new List<EnemyObject>();
                // waterUpdate is set true before the enemy loop and cleared after the first
                // enemy's water checks.
                bool waterUpdate = true;
                
                // m_IsEating is rebuilt on each frame and becomes true only while some enemy is
                // being swallowed.
                m_IsEating = false;
                foreach (EnemyObject eStruct in enemies)
                {
                    // Dead enemies release their three sound instances and are queued. Removal
                    // waits until after the loop, because changing a list during foreach throws.
                    if (eStruct.alive == false)
                    {
                        // A dead enemy gets nothing else this frame. Only its sound instances are
                        // released, each one only while it is not yet disposed.
                        if (!eStruct.grunt.IsDisposed)
                        {
                            eStruct.grunt.Dispose();
                        }
                        if (!eStruct.splash.IsDisposed)
                        {
                            eStruct.splash.Dispose();
                        }
                        if (!eStruct.stomp.IsDisposed)
                        {
                            eStruct.stomp.Dispose();
                        }
                        enemiesToBeRemoved.Add(eStruct);
                        continue;
                    }
                    // Animation 0 is restored only for an enemy doing nothing else: not splashed,
                    // inhaled, swallowed or attacking, and without doOnce_Attack set.
                    if (!eStruct.isSplashed && !eStruct.inhaled && !eStruct.swallowed && !eStruct.isAttacking && !eStruct.doOnce_Attack)
                        eStruct.animationSet.SetActiveAnimation(0);

                    // Releasing inhale clears the inhaled flag on every enemy.
                    if (doAttackGrab == false)
                    {
                        eStruct.inhaled = false;
                        
                    }
                    else if (doAttackGrab == true && !flytrapAvatar.IsDead && !flytrapAvatar.IsGrowing)
                    {
                        // An enemy's distance is measured to the top edge of the bottom cone half,
                        // not to its center as for the power-up.
                        Vector2 distance = new Vector2(0f, 0f);
                        float inhaleRadius = inhaleConeTop.width / 2;
                        Vector2 BottomCord = inhaleConeBottom.GetCenter();
                        BottomCord.Y = BottomCord.Y - inhaleConeBottom.height / 2;

                        distance = (eStruct.GetCenter() - BottomCord);
                        if (distance.X < 0)
                        {
                            distance.X *= -1;
                        }
                        inhaleRadius = inhaleConeTop.width / 2;
                        inhaleRadius *= (1 - ((((eStruct.getPosition.Y) - (inhaleConeTop.getPosition.Y)) / (inhaleConeTop.height))));
                        // Enemies get a quarter of their scaled width as a margin, while the
                        // power-up gets an eighth of its width.
                        inhaleRadius += eStruct.width * eStruct.getScale / 4f;
                        // Only stunned (splashed) enemies that are not in the middle of an attack
                        // can be pulled in.
                        if (distance.Y < inhaleConeTop.height && distance.X < inhaleRadius && eStruct.isSplashed && !eStruct.isAttacking)
                        {
                            Vector2 origin = new Vector2(flytrapAvatar.getPosition.X + flytrapAvatar.width / 2, flytrapAvatar.getPosition.Y + flytrapAvatar.height / 2);
                            // As with the power-up, x is the whole horizontal gap to the plant's
                            // center.
                            float x = origin.X - eStruct.getPosition.X;
                            // Enemies fall more slowly than the power-up (base 1 instead of 3),
                            // and big ones are slowed by a further 20%.
                            float y = 1f + 0.01125f * eStruct.getPosition.Y;
                            if (eStruct.IsBig())
                            {
                                y *= 0.8f;
                            }
                            y = MathHelper.Clamp(y, 1f, 15f);
                            eStruct.inhaleVector = new Vector2(x, y);
                            eStruct.animationSet.SetActiveAnimation(2);
                            // Within 150 px of the plant's center the enemy is swallowed. The
                            // swallow block at the end of the loop then sinks it.
                            distance = (eStruct.GetCenter() - flytrapAvatar.GetCenter());
                            if (distance.Length() < 150 && eStruct.alive == true)
                            {
                                SFXi_Swallow.Play();
                                eStruct.swallowed = true;
                            }

                        }
                        else if (eStruct.animationSet.getActiveAnimation == 2)
                        {
                            // An enemy that leaves the cone while on the pull animation (2) loses
                            // its collision motion and restarts animation 1, so it drops out of
                            // the pull.
                            eStruct.collisionVector = new Vector2(0f, 0f);
                            eStruct.animationSet.SetActiveAnimation(1);
                            eStruct.animationSet.ResetCurrentAnimation();
                        }
                    }

                    Vector2 distanceFromFlytrap = new Vector2(0f, 0f);
                    // The 100000 X sentinel means "no life in this column". Its Y stays 0, which
                    // fails the >50*scale band checks, so no life attack is started.
                    Vector2 distanceFromLife = new Vector2(100000f, 0f);
                    // A new ExtraLifeObject is used when no life shares this column. It copies the
                    // enemy's attack space, so only its alive flag and the distanceFromLife
                    // sentinel decide whether the life checks pass.
                    ExtraLifeObject closestLife = new ExtraLifeObject();

                    closestLife.ClosestAttackSpace = eStruct.ClosestAttackSpace;

                    // Each enemy type measures from its own point: a wasp from its stinger, a
                    // caterpillar from 80 scaled px below its position, and others from their
                    // center.
                    if (eStruct.IsWasp())
                    {
                        distanceFromFlytrap = (flytrapAvatar.GetCenter() - eStruct.GetStingerPoint());
                    }
                    else if (eStruct.IsCatapillar())
                    {
                        distanceFromFlytrap = flytrapAvatar.GetCenter() - new Vector2(eStruct.getPosition.X, eStruct.getPosition.Y + 80 * eStruct.getScale);
                    }
                    else
                    {
                        distanceFromFlytrap = flytrapAvatar.GetCenter() - eStruct.GetCenter();
                    }
                    // distanceFromEnemy gets an absolute X for the range tests, while
                    // distanceFromFlytrap keeps the sign used to aim lunges.
                    Vector2 distanceFromEnemy = distanceFromFlytrap;
                    // A null life list means the game is already lost. The state change ends the
                    // rest of this frame.
                    if (extraLives == null)
                    {
                        m_MyState = GameState.GameEndLose;
                        return;
                    }
                    // When more than one live life shares the column, the last one in the list is
                    // used.
                    foreach (ExtraLifeObject tmpXtraLife in extraLives)
                    {
                        if (tmpXtraLife.ClosestAttackSpace == eStruct.ClosestAttackSpace && tmpXtraLife.alive == true)
                        {
                            distanceFromLife = tmpXtraLife.GetCenter() - eStruct.GetCenter();
                            closestLife = tmpXtraLife;
                        }
                    }
                    // This ends the frame when an earlier enemy in this loop has already caused
                    // the loss, so the remaining enemies are skipped.
                    if (m_MyState == GameState.GameEndLose)
                    {
                        return;
                    }
                    if (distanceFromFlytrap.X < 0)
                    {
                        distanceFromEnemy.X = distanceFromEnemy.X * -1;
                    }
                    if (distanceFromLife.X < 0)
                    {
                        distanceFromLife.X = distanceFromLife.X * -1;
                    }

                    // A standing plant (velocity 0) passes both directional tests, so an enemy one
                    // space to either side or in the same space counts as adjacent.
                    bool adjacentPosCheck = false;
                    if ((flytrapAvatar.velocity.X >= 0) && flytrapAvatar.ClosestAttackSpace == (eStruct.ClosestAttackSpace + 1))
                        adjacentPosCheck = true;
                    else if ((flytrapAvatar.velocity.X <= 0) && flytrapAvatar.ClosestAttackSpace == (eStruct.ClosestAttackSpace - 1))
                        adjacentPosCheck = true;
                    else if (flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace)
                        adjacentPosCheck = true;
                    if (eStruct.IsWasp())
                    {
                        // Wasps only count as adjacent when one or two spaces to either side of
                        // the plant, never in the same space.
                        adjacentPosCheck = (flytrapAvatar.ClosestAttackSpace <= eStruct.ClosestAttackSpace + 2 && flytrapAvatar.ClosestAttackSpace >= eStruct.ClosestAttackSpace + 1) || (flytrapAvatar.ClosestAttackSpace >= eStruct.ClosestAttackSpace - 2 && flytrapAvatar.ClosestAttackSpace <= eStruct.ClosestAttackSpace - 1);
                    }


                    try
                    {
                        // attackHandled lets only one attack branch below act for this enemy on
                        // this frame. The order is: plant lunge, the two big-enemy checks, then
                        // extra lives.
                        bool attackHandled = false;
                        // An ordinary enemy only lunges while the plant is between 40 and 170
                        // scaled pixels below it.
                        if (distanceFromEnemy.Y < (170 * eStruct.getScale) && distanceFromEnemy.Y > (40 * eStruct.getScale))
                        {
                            // Small and big enemies are excluded here. Big ones have their own
                            // checks below, and small ones only bounce off the plant.
                            if (adjacentPosCheck == true && eStruct.alive == true && eStruct.doOnce_Attack == false
                                && eStruct.isSplashed == false && eStruct.inhaled == false && eStruct.swallowed == false && !eStruct.IsSmall() && !eStruct.IsBig())
                            {
                                // A wasp never lunges from directly above the plant; it must be in
                                // a neighbouring space.
                                if (!eStruct.IsWasp() || eStruct.ClosestAttackSpace != flytrapAvatar.ClosestAttackSpace)
                                {
                                    // While the plant is invincible, attackHandled stays false, so
                                    // the same enemy can still pick an extra life further down.
                                    if (!flytrapAvatar.Invincible)
                                    {
                                        attackHandled = true;
                                        // attackHandled is set even for an enemy already
                                        // attacking, which keeps it from switching to a life in
                                        // the middle of a lunge.
                                        if (!eStruct.isAttacking)
                                        {
                                            // IsInsectPossessed turns each new attacker crazy at
                                            // the moment it lunges.
                                            if (IsInsectPossessed)
                                            {
                                                eStruct.isCrazy = true;
                                            }

                                            // These cases choose TargetAttackSpot and the X gap to
                                            // its screen position. With the plant moving right and
                                            // both in space 6, the target is space 7, which on a
                                            // 1280 px screen sits at 448 px.
                                            if (flytrapAvatar.velocity.X == 0)
                                            {
                                                if (flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace
                                                    || flytrapAvatar.ClosestAttackSpace + 1 == eStruct.ClosestAttackSpace
                                                    || flytrapAvatar.ClosestAttackSpace - 1 == eStruct.ClosestAttackSpace)
                                                {
                                                    // Attack space n sits at n/20 of the viewport width.
                                                    // The chosen target space leads the plant's motion
                                                    // by one space, so the attacker lands where the
                                                    // plant is heading.
                                                    distanceFromFlytrap.X = eStruct.getPosition.X - (flytrapAvatar.ClosestAttackSpace / 20f) * GraphicsDevice.Viewport.Width;
                                                    eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace;
                                                }
                                            }
                                            else if (flytrapAvatar.velocity.X > 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace)
                                            {
                                                distanceFromFlytrap.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace + 1) / 20f) * GraphicsDevice.Viewport.Width;
                                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace + 1;
                                            }
                                            else if (flytrapAvatar.velocity.X < 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace + 1)
                                            {
                                                distanceFromFlytrap.X = eStruct.getPosition.X - (eStruct.ClosestAttackSpace / 20f) * GraphicsDevice.Viewport.Width;
                                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace - 1;
                                            }
                                            else if (flytrapAvatar.velocity.X < 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace)
                                            {
                                                distanceFromFlytrap.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace - 1) / 20f) * GraphicsDevice.Viewport.Width;
                                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace - 1;
                                            }
                                            else if (flytrapAvatar.velocity.X > 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace - 1)
                                            {
                                                distanceFromFlytrap.X = eStruct.getPosition.X - (eStruct.ClosestAttackSpace / 20f) * GraphicsDevice.Viewport.Width;
                                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace + 1;
                                            }
                                            else if (flytrapAvatar.velocity.X > 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace - 2)
                                            {
                                                distanceFromFlytrap.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace - 1) / 20f) * GraphicsDevice.Viewport.Width;
                                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace + 1;
                                            }
                                            else if (flytrapAvatar.velocity.X < 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace - 1)
                                            {
                                                distanceFromFlytrap.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace - 2) / 20f) * GraphicsDevice.Viewport.Width;
                                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace - 1;
                                            }
                                            else if (flytrapAvatar.velocity.X > 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace + 1)
                                            {
                                                distanceFromFlytrap.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace + 2) / 20f) * GraphicsDevice.Viewport.Width;
                                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace + 1;
                                            }
                                            else if (flytrapAvatar.velocity.X < 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace + 2)
                                            {
                                                distanceFromFlytrap.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace + 1) / 20f) * GraphicsDevice.Viewport.Width;
                                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace - 1;
                                            }
                                       



                                            // The sign flip turns "enemy minus target" into
                                            // "target minus enemy". Dividing by 30 spreads the
                                            // lunge over about 30 frames.
                                            distanceFromFlytrap.X *= -1;
                                            // doOnce_Attack blocks a second lunge until water
                                            // stuns the enemy, which clears it together with
                                            // isAttacking.
                                            eStruct.isAttacking = true;
                                            eStruct.doOnce_Attack = true;
                                            eStruct.attackTarget = flytrapAvatar;
                                            // The lunge is spread over 30 frames: a gap of 120 px
                                            // across and 90 px down gives a step of (4, 3).
                                            float x = distanceFromFlytrap.X / 30f;
                                            float y = distanceFromFlytrap.Y / 30f;
                                            eStruct.inhaleVector = new Vector2(x, y);
                                            eStruct.animationSet.SetActiveAnimation(3);
                                            eStruct.animationSet.ResetCurrentAnimation();
                                            // Direction follows the side of the target, with -1
                                            // for the left.
                                            if (distanceFromFlytrap.X < 0)
                                            {
                                                eStruct.Direction = -1;
                                            }
                                            else
                                            {
                                                eStruct.Direction = 1;
                                            }
                                            // IsTargettingFlytrap keeps a yellow wasp from being
                                            // redirected to an extra life later on.
                                            eStruct.IsTargettingFlytrap = true;
                                        }
                                    }
                                }
                            }
                        }

                        // The first big-enemy check starts when the enemy's half-height line
                        // reaches the plant's top. Blue caterpillars are left out of it but not
                        // out of the next check.
                        if (!attackHandled && (eStruct.IsBig() && eStruct.getPosition.Y + eStruct.height * eStruct.getScale / 2 >= flytrapAvatar.getPosition.Y) && eStruct.alive == true && eStruct.doOnce_Attack == false
                            && eStruct.isSplashed == false && eStruct.inhaled == false && eStruct.swallowed == false && eStruct.GetEnemyType != EnemyType.blueCatapillar)
                        {
                            if (!eStruct.IsWasp() || eStruct.ClosestAttackSpace != flytrapAvatar.ClosestAttackSpace)
                            {
                                if (!flytrapAvatar.Invincible)
                                {
                                    attackHandled = true;
                                    // Big enemies aim at the plant's reference point directly,
                                    // with no attack-space lead, and only while more than 50
                                    // scaled px above it.
                                    if (eStruct.isAttacking == false && distanceFromEnemy.Y > (50 * eStruct.getScale))
                                    {
                                        eStruct.isAttacking = true;
                                        eStruct.doOnce_Attack = true;
                                        eStruct.attackTarget = flytrapAvatar;
                                        float x = distanceFromFlytrap.X / 30f;
                                        float y = distanceFromFlytrap.Y / 30f;
                                        eStruct.inhaleVector = new Vector2(x, y);
                                        eStruct.animationSet.SetActiveAnimation(3);
                                        eStruct.animationSet.ResetCurrentAnimation();
                                        if (distanceFromFlytrap.X < 0)
                                        {
                                            eStruct.Direction = -1;
                                        }
                                        else
                                        {
                                            eStruct.Direction = 1;
                                        }
                                    }
                                }
                            }
                        }

                        // The second big-enemy check uses the enemy's full height and needs the
                        // horizontal gap under 270 px.
                        if (!attackHandled && (eStruct.IsBig() && eStruct.getPosition.Y + eStruct.height * eStruct.getScale >= flytrapAvatar.getPosition.Y) && eStruct.alive == true && eStruct.doOnce_Attack == false
                           && eStruct.isSplashed == false && eStruct.inhaled == false && eStruct.swallowed == false  && distanceFromEnemy.X < 270)
                        {
                            if (!eStruct.IsWasp() || eStruct.ClosestAttackSpace != flytrapAvatar.ClosestAttackSpace)
                            {
                                if (!flytrapAvatar.Invincible)
                                {
                                    attackHandled = true;
                                    if (eStruct.isAttacking == false && distanceFromEnemy.Y > (50 * eStruct.getScale))
                                    {
                                        eStruct.isAttacking = true;
                                        eStruct.doOnce_Attack = true;
                                        eStruct.attackTarget = flytrapAvatar;
                                        float x = distanceFromFlytrap.X / 30f;
                                        float y = distanceFromFlytrap.Y / 30f;
                                        eStruct.inhaleVector = new Vector2(x, y);
                                        eStruct.animationSet.SetActiveAnimation(3);
                                        eStruct.animationSet.ResetCurrentAnimation();
                                        if (distanceFromFlytrap.X < 0)
                                        {
                                            eStruct.Direction = -1;
                                        }
                                        else
                                        {
                                            eStruct.Direction = 1;
                                        }
                                    }
                                }
                            }
                        }

                        // An enemy goes for an extra life only when it is above the life, 50 to
                        // 200 scaled px away vertically and in the same column. Yellow wasps take
                        // the second branch, which also needs them not to be targeting the plant.
                        if (!attackHandled && distanceFromLife.Y < (200 * eStruct.getScale) && distanceFromLife.Y > (50 * eStruct.getScale) && closestLife.alive == true && eStruct.GetCenter().Y < closestLife.GetCenter().Y && eStruct.alive == true && eStruct.doOnce_Attack == false
                            && eStruct.isSplashed == false && eStruct.inhaled == false && eStruct.swallowed == false && eStruct.GetEnemyType != EnemyType.yellowWasp)
                        {
                            if (eStruct.ClosestAttackSpace == closestLife.ClosestAttackSpace)
                            {
                                // The life is aimed at through its attack-space position rather
                                // than its center.
                                distanceFromLife.X = (closestLife.ClosestAttackSpace / 20f) * GraphicsDevice.Viewport.Width - eStruct.getPosition.X;
                                eStruct.TargetAttackSpot = closestLife.ClosestAttackSpace;
                                eStruct.isAttacking = true;
                                eStruct.doOnce_Attack = true;
                                eStruct.attackTarget = closestLife;
                                // Attacks on an extra life use a divisor of 50, so they travel
                                // more slowly than the /30 lunge at the plant.
                                float x = distanceFromLife.X / 50f;
                                float y = distanceFromLife.Y / 50f;
                                eStruct.inhaleVector = new Vector2(x, y);
                                eStruct.animationSet.SetActiveAnimation(3);
                                eStruct.animationSet.ResetCurrentAnimation();
                            }
                        }
                        else if (!attackHandled && distanceFromLife.Y < (200 * eStruct.getScale) && distanceFromLife.Y > (50 * eStruct.getScale) && closestLife.alive == true && eStruct.GetCenter().Y < closestLife.GetCenter().Y && eStruct.alive == true && eStruct.doOnce_Attack == false
                            && eStruct.isSplashed == false && eStruct.inhaled == false && eStruct.swallowed == false && eStruct.GetEnemyType == EnemyType.yellowWasp && !eStruct.IsTargettingFlytrap)
                        {
                            if (eStruct.ClosestAttackSpace == closestLife.ClosestAttackSpace)
                            {
                                distanceFromLife.X = (closestLife.ClosestAttackSpace / 20f) * GraphicsDevice.Viewport.Width - eStruct.getPosition.X;
                                eStruct.TargetAttackSpot = closestLife.ClosestAttackSpace;
                                eStruct.isAttacking = true;
                                eStruct.doOnce_Attack = true;
                                eStruct.attackTarget = closestLife;
                                float x = distanceFromLife.X / 50f;
                                float y = distanceFromLife.Y / 50f;
                                eStruct.inhaleVector = new Vector2(x, y);
                                eStruct.animationSet.SetActiveAnimation(3);
                                eStruct.animationSet.ResetCurrentAnimation();
                            }
                        }
                    }
                    catch (Exception)
                    {

                        // A failure in one enemy's attack checks stops at the debugger, and the
                        // loop then carries on with that enemy's remaining steps.
                        System.Diagnostics.Debugger.Break();

                    }
                    
                    // Small enemies touching the plant bounce off with a random 400–1000 splash
                    // delay instead of hurting it.
                    if (distanceFromEnemy.Y < 25f && eStruct.IsSmall() && distanceFromEnemy.X < 25f && eStruct.isSplashed == false && eStruct.inhaled == false)
                    {
                        // Restarting animation 3 first means a later lunge plays it from its
                        // beginning.
                        if (eStruct.animationSet.getActiveAnimation == 3)
                        {
                            eStruct.animationSet.ResetCurrentAnimation();
                        }
                        // Random.Next excludes its upper bound, so the delay is between 400 and
                        // 999.
                        eStruct.DelaySplash(randNum.Next(400,1000));
                        eStruct.animationSet.SetActiveAnimation(1);
                        // Negative momentum pushes the small enemy back up, the same sign the
                        // water uses for stunning.
                        eStruct.momentum = -10.0f;
                        if (eStruct.IsCatapillar())
                        {
                            eStruct.animationSet.SetFrame(3);
                        }
                        eStruct.IgnoreCrazy = true;

                        if (eStruct.grunt != null)
                            if(!eStruct.grunt.IsDisposed)
                                eStruct.grunt.Stop();
                        if (eStruct.splash != null)
                            if(!eStruct.splash.IsDisposed)
                                eStruct.splash.Stop();

                        // The upward kick of 2.5 matches the knock-back that other enemies get
                        // when the plant dies.
                        eStruct.collisionVector += new Vector2(0f, -2.5f);
                        SFXi_Bounce.Play();
                    }
                    

                    if (eStruct.isAttacking && eStruct.inhaled == false && eStruct.isSplashed == false)
                    {
                        // Only a wasp lunging at the plant re-aims here, and only when UpdateWasp
                        // returns true while the plant stands still with no input.
                        if (eStruct.IsWasp() && !eStruct.IsSmall() && eStruct.IsTargettingFlytrap)
                        {
                            if (eStruct.UpdateWasp() && flytrapAvatar.velocity.X == 0 && !moveRight && !moveLeft)
                            {
                                distanceFromFlytrap.X = flytrapAvatar.GetCenter().X - eStruct.GetStingerPoint().X;
                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace;
                                eStruct.inhaleVector.X = distanceFromFlytrap.X / 30f;
                                if (distanceFromFlytrap.X < 0)
                                {
                                    eStruct.Direction = -1;
                                }
                                else
                                {
                                    eStruct.Direction = 1;
                                }
                            }


                        }

                        // While hopOffset is still 0, the lunge is re-aimed each frame with the
                        // same space table as above. It uses 20 frames instead of 30, so it tracks
                        // a moving plant faster.
                        if (eStruct.hopOffset == 0.0f)
                        {
                            if (flytrapAvatar.velocity.X == 0)
                            {
                                if (flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace
                                || flytrapAvatar.ClosestAttackSpace + 1 == eStruct.ClosestAttackSpace
                                || flytrapAvatar.ClosestAttackSpace - 1 == eStruct.ClosestAttackSpace)
                                {
                                    distanceFromEnemy.X = eStruct.getPosition.X - (flytrapAvatar.ClosestAttackSpace / 20f) * GraphicsDevice.Viewport.Width;
                                    eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace;
                                    distanceFromEnemy.X *= -1;
                                    eStruct.inhaleVector.X = distanceFromEnemy.X / 20f;
                                }
                            }
                            else if (flytrapAvatar.velocity.X > 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace)
                            {
                                distanceFromEnemy.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace + 1) / 20f) * GraphicsDevice.Viewport.Width;
                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace + 1;
                                distanceFromEnemy.X *= -1;
                                eStruct.inhaleVector.X = distanceFromEnemy.X / 20f;
                            }
                            else if (flytrapAvatar.velocity.X < 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace + 1)
                            {
                                distanceFromEnemy.X = eStruct.getPosition.X - (eStruct.ClosestAttackSpace / 20f) * GraphicsDevice.Viewport.Width;
                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace - 1;
                                distanceFromEnemy.X *= -1;
                                eStruct.inhaleVector.X = distanceFromEnemy.X / 20f;
                            }
                            else if (flytrapAvatar.velocity.X < 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace)
                            {
                                distanceFromEnemy.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace - 1) / 20f) * GraphicsDevice.Viewport.Width;
                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace - 1;
                                distanceFromEnemy.X *= -1;
                                eStruct.inhaleVector.X = distanceFromEnemy.X / 20f;
                            }
                            else if (flytrapAvatar.velocity.X > 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace - 1)
                            {
                                distanceFromEnemy.X = eStruct.getPosition.X - (eStruct.ClosestAttackSpace / 20f) * GraphicsDevice.Viewport.Width;
                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace + 1;
                                distanceFromEnemy.X *= -1;
                                eStruct.inhaleVector.X = distanceFromEnemy.X / 20f;
                            }
                            else if (flytrapAvatar.velocity.X > 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace - 2)
                            {
                                distanceFromEnemy.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace - 1) / 20f) * GraphicsDevice.Viewport.Width;
                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace + 1;
                                distanceFromEnemy.X *= -1;
                                eStruct.inhaleVector.X = distanceFromEnemy.X / 20f;
                            }
                            else if (flytrapAvatar.velocity.X < 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace - 1)
                            {
                                distanceFromEnemy.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace - 2) / 20f) * GraphicsDevice.Viewport.Width;
                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace - 1;
                                distanceFromEnemy.X *= -1;
                                eStruct.inhaleVector.X = distanceFromEnemy.X / 20f;
                            }
                            else if (flytrapAvatar.velocity.X > 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace + 1)
                            {
                                distanceFromEnemy.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace + 2) / 20f) * GraphicsDevice.Viewport.Width;
                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace + 1;
                                distanceFromEnemy.X *= -1;
                                eStruct.inhaleVector.X = distanceFromEnemy.X / 20f;
                            }
                            else if (flytrapAvatar.velocity.X < 0 && flytrapAvatar.ClosestAttackSpace == eStruct.ClosestAttackSpace + 2)
                            {
                                distanceFromEnemy.X = eStruct.getPosition.X - ((eStruct.ClosestAttackSpace + 1) / 20f) * GraphicsDevice.Viewport.Width;
                                eStruct.TargetAttackSpot = flytrapAvatar.ClosestAttackSpace - 1;
                                distanceFromEnemy.X *= -1;
                                eStruct.inhaleVector.X = distanceFromEnemy.X / 20f;
                            }
                        }
                        // The bite resolves once the enemy is within 25 scaled pixels vertically,
                        // or 45 for caterpillars, whose reference point sits lower on the body.
                        if (distanceFromEnemy.Y < 25f * eStruct.getScale || ((distanceFromEnemy.Y < 45f * eStruct.getScale) && eStruct.IsCatapillar()))
                        {
                            if (!flytrapAvatar.Invincible)
                            {

                                // Frogs switch to animation 4 as soon as they are in range, before
                                // the hit test.
                                if (eStruct.IsFrog())
                                {
                                    eStruct.animationSet.SetActiveAnimation(4);
                                }
                           
                                // Only the horizontal offset counts, measured from the enemy's
                                // position to the plant's center.
                                Vector2 distanceFromSplash = eStruct.getPosition - flytrapAvatar.GetCenter();
                                distanceFromSplash.Y = 0;
                                // For a frog 210 px wide at scale 1, the radius is 210×0.49, about
                                // 103 px.
                                float splashR = 0.49f * eStruct.getScale;
                                int hopThreshold = 15;
             

                                // Wasps use a tighter radius of 0.23, a later hop threshold of 67,
                                // and measure from the stinger.
                                if (eStruct.GetEnemyType == EnemyType.yellowWasp || eStruct.GetEnemyType == EnemyType.greenWasp || eStruct.GetEnemyType == EnemyType.blueWasp)
                                {
                                    splashR = 0.23f * eStruct.getScale;
                                    hopThreshold = 67;
                                    distanceFromSplash = eStruct.GetStingerPoint() - flytrapAvatar.GetCenter();
                                }
                                if (eStruct.IsCatapillar())
                                {
                                    splashR = 0.3f * eStruct.getScale;
                                }
                                // The hit only lands after hopOffset passes the threshold:
                                // 15 for most enemies and 67 for wasps. The enemy
                                // must also be above the plant's center by at least 5 px and
                                // within its splash radius horizontally.
                                if ((!flytrapAvatar.IsDead) && hopThreshold < eStruct.hopOffset &&
                                    eStruct.getPosition.Y <= flytrapAvatar.GetCenter().Y - 5 && distanceFromSplash.Length() < ((float)eStruct.width * splashR))
                                {
                                    // Only ordinary and big enemies can kill the plant. Small ones
                                    // take the bounce branch below.
                                    if (!eStruct.IsSmall() && !flytrapAvatar.Invincible)
                                    {
                                        
                                        eStruct.animationSet.SetActiveAnimation(4);


                                        // Kill returns the remaining extra-life list, and null
                                        // means none are left. The null check further down ends
                                        // the game.
                                        extraLives = flytrapAvatar.Kill(playerLives, extraLives);
                                        
                                        // playerLives can go below zero on the last life, which
                                        // selects animation 11 below.
                                        playerLives--;
                                        flytrapAvatar.IsDead = true;
                                        // Going below zero lives shows the growing animation (11)
                                        // instead of the death animation (10).
                                        if (playerLives < 0)
                                        {
                                            flytrapAvatar.animationSet.SetActiveAnimation(11);
                                        }
                                        else
                                        {
                                            flytrapAvatar.animationSet.SetActiveAnimation(10);

                                        }

                                        eStruct.isAttacking = false;
                                        // The kill is recorded in the current level report
                                        // together with the enemy's type.
                                        Report.FlytrapLost++;
                                        Report.KillerEnemies.Add(eStruct.GetEnemyType);




                                        double red = randNum.NextDouble();
                                        double green = randNum.NextDouble();

                                        // The explosion is not restarted while one is already
                                        // running, so two deaths close together share one burst.
                                        if (!DeathExplosionEmitter.started)
                                        {
                                            DeathExplosionEmitter.particlecount = 700;
                                            DeathExplosionEmitter.Reinitialize(ParticleType.FlytrapDeath, 0f, 0);
                                            DeathExplosionEmitter.current = 0;
                                            DeathExplosionEmitter.position = flytrapAvatar.GetCenter();
                                            DeathExplosionEmitter.started = true;
                                            DeathExplosionEmitter.Update(gameTime, false, 0f);
                                            SFXi_PopFlytrap.Play();
                                        }
                                        // A kill knocks every other idle enemy back. Those above
                                        // the plant's center line are flung up; those below are
                                        // pushed down 50 px and marked as having attacked, so they
                                        // do not strike again at once.
                                        foreach (EnemyObject eStruct2 in enemies)
                                        {
                                            // The biting enemy and every other enemy that is
                                            // already attacking are left alone.
                                            if (eStruct2 != eStruct && eStruct2.isAttacking == false)
                                            {
                                                if (eStruct2.animationSet.getActiveAnimation == 3)
                                                {
                                                    eStruct2.animationSet.ResetCurrentAnimation();
                                                }
                                                eStruct2.DelaySplash(randNum.Next(400, 1000));
                                                eStruct2.animationSet.SetActiveAnimation(1);
                                                if (eStruct2.IsCatapillar())
                                                {
                                                    eStruct2.animationSet.SetFrame(3);
                                                }
                                                eStruct2.IgnoreCrazy = true;
                                                if(eStruct2.grunt != null)
                                                    if(!eStruct2.grunt.IsDisposed)
                                                        eStruct2.grunt.Stop();
                                                if (eStruct2.splash != null)
                                                    if (!eStruct2.splash.IsDisposed)
                                                        eStruct2.splash.Stop();



                                                // Enemies exactly 25 px above the plant's center
                                                // match neither branch and keep their position.
                                                if (eStruct2.GetCenter().Y < flytrapAvatar.GetCenter().Y - 25)
                                                {
                                                    eStruct2.collisionVector += new Vector2(0f, -2.5f);
                                                }
                                                else if (eStruct2.GetCenter().Y > flytrapAvatar.GetCenter().Y - 25)
                                                {

                                                    eStruct2.doOnce_Attack = true;
                                                    eStruct.isAttacking = false;
                                                    eStruct2.getPosition = new Vector2(eStruct2.getPosition.X, eStruct2.getPosition.Y + 50);
                                                }
                                            }
                                        }
                                        // When Kill returns null, the level is recorded and the
                                        // game is lost. On the next enemy, the null check before
                                        // the life search returns.
                                        if (extraLives == null)
                                        {
                                            // Only non-zero levels are reported, matching the
                                            // level-end path below.
                                            Report.LivesLost = (short)(m_OldPLayerLives - playerLives);
                                            Report.Lives = playerLives;
                                            if (waveController.currentLevel != 0)
                                            {
                                                m_GameReport.AddLevelReport(Report);
                                            }
                                            Report = new LevelReport();
                                            m_MyState = GameState.GameEndLose;
                                        }
                                    }
                                    else if (eStruct.IsSmall())
                                    {
                                        // A small enemy reaching this point bounces exactly as at
                                        // the earlier contact check.
                                        if (eStruct.animationSet.getActiveAnimation == 3)
                                        {
                                            eStruct.animationSet.ResetCurrentAnimation();
                                        }
                                        eStruct.DelaySplash(randNum.Next(400, 1000));
                                        eStruct.animationSet.SetActiveAnimation(1);
                                        eStruct.momentum = -10.0f;
                                        if (eStruct.IsCatapillar())
                                        {
                                            eStruct.animationSet.SetFrame(3);
                                        }
                                        eStruct.IgnoreCrazy = true;
                                        if (eStruct.grunt != null)
                                            if (!eStruct.grunt.IsDisposed)
                                                eStruct.grunt.Stop();
                                        if (eStruct.splash != null)
                                            if (!eStruct.splash.IsDisposed)
                                                eStruct.splash.Stop();


                                        eStruct.collisionVector += new Vector2(0f, -2.5f);
                                        SFXi_Bounce.Play();
                                    }


                                }
                                else if (distanceFromLife.Y <= 85f * eStruct.getScale && eStruct.hopOffset < hopThreshold && eStruct.ClosestAttackSpace == closestLife.ClosestAttackSpace && closestLife.alive)
                                {

                                        // A life bite needs the enemy within 85 scaled px
                                        // vertically, before its hop reaches the threshold, and in
                                        // the life's column.
                                        eStruct.animationSet.SetActiveAnimation(4);
                                                                        

                                        if (eStruct.hopOffset < hopThreshold)
                                        {
                                            // A life that is still growing costs only the gauge
                                            // progress, while a fully grown one costs a player
                                            // life.
                                            closestLife.alive = false;
                                            if (closestLife.isGrowing)
                                            {
                                                m_EnemyToLifeCount = 0;
                                            }
                                            else
                                            {
                                                playerLives--;
                                            }
                                            Report.KillerLifeEnemies.Add(eStruct.GetEnemyType);
                                            eStruct.isAttacking = false;
                                            // The life burst shares DeathExplosionEmitter with the
                                            // plant death, so it is skipped while a burst is
                                            // already running.
                                            if (!DeathExplosionEmitter.started)
                                            {
                                                DeathExplosionEmitter.Reinitialize(ParticleType.ExtraLifeDeath, 0f, 0);
                                                DeathExplosionEmitter.current = 0;
                                                DeathExplosionEmitter.position = closestLife.GetCenter();
                                                DeathExplosionEmitter.started = true;
                                                DeathExplosionEmitter.Update(gameTime, false, 0f);
                                                SFXi_PopLife.Play();
                                            }
                                        }
                                  
                                    if (extraLives == null)
                                    {
                                        m_MyState = GameState.GameEndLose;
                                    }
                                }
                            }
                        }
                    }
                        // Splashed enemies closer than 25 px to another enemy are pushed apart
                        // vertically. A splashed enemy landing on an idle one stuns it and passes
                        // momentum scaled by its size.
                        if (eStruct.isSplashed == true && eStruct.swallowed == false && eStruct.inhaled == false && eStruct.alive == true)
                        {
                            // Only a free stunned enemy pushes others. Swallowed, inhaled and
                            // TooHigh enemies are not pushed.
                            foreach (EnemyObject eStruct3 in enemies)
                            {
                                if (eStruct3.alive && eStruct3 != eStruct && eStruct.alive && eStruct3.swallowed == false && eStruct3.inhaled == false && eStruct3.TooHigh == false)
                                {
                                    Vector2 dist3 = eStruct.GetCenter() - eStruct3.GetCenter();
                                    if(dist3.Length() < 25)
                                    {
                                        
                                        // A stunned enemy moving up into an idle one stops its own
                                        // upward motion and stuns the other, lowering its momentum
                                        // by 2.2 times the mover's scale.
                                        if (eStruct3.animationSet.getActiveAnimation == 0 && eStruct.collisionVector.Y < 0)
                                        {
                                            eStruct.collisionVector.Y = 0;
                                            eStruct3.animationSet.SetActiveAnimation(1);
                                            eStruct3.momentum -= 2.2f * eStruct.getScale;
                                        }

                                        // When the other enemy is lower, dist3.Y is negative, so
                                        // the mover rises by 25 minus the gap; a gap of 10 px
                                        // lifts it 15 px.
                                        if (eStruct3.getPosition.Y > eStruct.getPosition.Y)
                                        {
                                            eStruct.getPosition = new Vector2(eStruct.getPosition.X, eStruct.getPosition.Y - (25f+(dist3.Y)));
                                        }
                                        else if (eStruct3.getPosition.Y <= eStruct.getPosition.Y)
                                        {
                                            // When the other enemy is higher and also stunned,
                                            // that one is lifted by 25 minus dist3.Y instead.
                                            // Otherwise the mover just stops rising.
                                            if (eStruct3.isSplashed == true)
                                            {
                                                eStruct3.getPosition = new Vector2(eStruct3.getPosition.X, eStruct3.getPosition.Y - (25f - (dist3.Y)));
                                            }
                                            else
                                            {
                                                eStruct.collisionVector.Y = 0;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Beam particles are tested against this enemy, and on the first enemy
                        // also against the power-up.
                        foreach (ParticleEmitters mPart in WaterEmitter)
                        {
                            if (mPart.started == true)
                            {

                                
                                    foreach (Particles particle in mPart.particle)
                                    {
                                        // Only live, tangible particles can hit. Each hit below
                                        // makes its particle intangible, so one droplet affects at
                                        // most one target.
                                        if (particle.alive == true && particle.tangible == true)
                                        {
                     
                                            // waterUpdate is true only on the first enemy of the
                                            // frame. This makes beam particles test against the
                                            // power-up once per frame rather than once per enemy.
                                            if (waterUpdate == true)
                                            {
                                                Vector2 powerUpChecker = m_FlyPowerup.GetCenter() - particle.GetCenter();

                                                if (powerUpChecker.Length() < mPart.CollisionRadius && particle.alive == true && particle.tangible == true && m_FlyPowerup.alive == true &&
                                                    m_FlyPowerup.Swallowed == false && m_FlyPowerup.Inhaled == false)
                                                {
                                                    // A droplet that hits the power-up shrinks to at
                                                    // most 0.08 scale, scatters with X between -3 and 3
                                                    // and Y between 0 and 2, and lives 40 more frames.
                                                    float randScale = 0.08f * (float)randNum.NextDouble();
                                                    particle.scale = new Vector2(randScale, randScale);
                                                    float randX = (float)randNum.NextDouble() * 6f - 3f;
                                                    float randY = (float)randNum.NextDouble() * 2f;
                                                    Vector2 tmpVel = particle.velocity;

                                                    particle.velocity = new Vector2(randX, randY);
                                                    particle.lifeTime = 40;

                                                    tmpVel.Y *= (1 + m_ApparentBonus);

                                                    tmpVel.Y /= apparentBonusDivisor;
                                                    // Only the upward part of the droplet's velocity is
                                                    // passed on, so the beam can only lift the power-up.
                                                    tmpVel.Y = MathHelper.Clamp(tmpVel.Y, -10000, 0);
                                                    // Setting Splashed switches the power-up to its
                                                    // splash flight further down.
                                                    m_FlyPowerup.velocity += tmpVel;
                                                    m_FlyPowerup.animationSet.SetActiveAnimation(2);
                                                    m_FlyPowerup.Splashed = true;
                                                    particle.tangible = false;
                                                }
                                            }

                                            // This is a cheap X-band test before the full distance
                                            // check. It keeps particles within CollisionRadius on
                                            // either side of the enemy's X.
                                            if (((eStruct.getPosition.X - mPart.CollisionRadius + 1) < (particle.getPosition.X)
                                                && (eStruct.getPosition.X >= (particle.getPosition.X)))
                                                || ((eStruct.getPosition.X + mPart.CollisionRadius + 1) > (particle.getPosition.X)
                                                && (eStruct.getPosition.X <= (particle.getPosition.X))))
                                            {

                                                // The beam does not hit TooHigh enemies or ones that
                                                // are swallowed or inhaled.
                                                if (eStruct.alive == true && eStruct.swallowed == false && eStruct.inhaled == false && eStruct.TooHigh == false)
                                                {
                                                    Vector2 distance = eStruct.GetCenter() - particle.GetCenter();
                                                    if (distance.Length() < mPart.CollisionRadius)
                                                    {
                                                        // A hit droplet turns into a splash sprite up to 0.8
                                                        // scale, drifts with X between -2 and 2 and Y of 1,
                                                        // and lives 40 more frames.
                                                        particle.UseSplashSprite = true;
                                                        float splashScale = 0.8f * (float)randNum.NextDouble();
                                                        particle.scale = new Vector2(splashScale, splashScale);
                                                        particle.rotation += (float)Math.PI / 2;
                                                        float randX = (float)randNum.NextDouble() * 4f - 2f;
                                                        float randY = 1f;
                                                        Vector2 tmpVel = particle.velocity;
                                                        particle.velocity = new Vector2(randX, randY);
                                                        particle.lifeTime = 40;

                                                        tmpVel.Y *= (1 + m_ApparentBonus);

                                                        // Particle velocity is divided by
                                                        // apparentBonusDivisor (37) so that many
                                                        // droplets add up to a modest knock-back.
                                                        // m_ApparentBonus scales it up by 75% when lives
                                                        // are below 2.
                                                        tmpVel.Y /= apparentBonusDivisor;

                                                        // For a droplet with Y velocity -8 and no bonus,
                                                        // -8/37, about -0.22, is added to momentum. With the
                                                        // 0.75 bonus it is about -0.38.
                                                        eStruct.momentum += tmpVel.Y;

                                                        particle.rotation = CalculateAngle(new Vector2(distance.X, -distance.Y)) + (float)Math.PI / 2;

                                                        // Water only stuns once its accumulated momentum
                                                        // turns the enemy upward. Negative momentum means
                                                        // pushed up, and stunning also cancels any attack in
                                                        // progress.
                                                        if (eStruct.momentum < 0)
                                                        {
                                                            tmpVel.Y = MathHelper.Clamp(tmpVel.Y, -10000, 0);
                                                            eStruct.collisionVector += tmpVel;
                                                            if (eStruct.animationSet.getActiveAnimation == 1)
                                                            {
                                                                eStruct.DelaySplash(5);
                                                            }
                                                            eStruct.animationSet.SetActiveAnimation(1);
                                                            // Stunning clears both attack flags, so the enemy
                                                            // can lunge again once it recovers.
                                                            eStruct.doOnce_Attack = false;
                                                            eStruct.isAttacking = false;
                                                        }
                                                        particle.tangible = false;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                

                            }
                        }

                        // The spray hits enemies only, with a wider scatter from -4 to 4, a splash
                        // sprite up to 0.6 scale and 45 frames of life.
                        if (WaterSprayEmitter.started == true)
                        {
                            foreach (Particles particle in WaterSprayEmitter.particle)
                            {
                                if (particle.alive == true && particle.tangible == true)
                                {
                                    
                                    { 
                                            if ((((eStruct.getPosition.X - WaterSprayEmitter.CollisionRadius + 1) < (particle.getPosition.X))
                                                && ((eStruct.getPosition.X) >= (particle.getPosition.X)))
                                                || (((eStruct.getPosition.X + WaterSprayEmitter.CollisionRadius + 1) > (particle.getPosition.X))
                                                && ((eStruct.getPosition.X) <= (particle.getPosition.X))))
                                            {
                                                if (eStruct.alive == true && eStruct.swallowed == false && eStruct.inhaled == false && eStruct.TooHigh == false)
                                                {
                                                    
                                                        Vector2 distance = eStruct.GetCenter() - particle.GetCenter();
                                                        if (distance.Length() < WaterSprayEmitter.CollisionRadius)
                                                        {
                                                            particle.UseSplashSprite = true;
                                                            float splashScale = 0.6f * (float)randNum.NextDouble();
                                                            particle.scale = new Vector2(splashScale, splashScale);
                                                            particle.rotation = (float)Math.PI / 2;
                                                            float randX = (float)randNum.NextDouble() * 8f - 4f;
                                                            float randY = 1f;
                                                            Vector2 tmpVel = particle.velocity;
                                                            particle.velocity = new Vector2(randX, randY);
                                                            particle.lifeTime = 45;

                                                            tmpVel.Y *= (1 + m_ApparentBonus);

                                                            tmpVel.Y /= apparentBonusDivisor;
                                                            eStruct.momentum += tmpVel.Y;


                                                            particle.rotation = CalculateAngle(new Vector2(distance.X, -distance.Y)) + (float)Math.PI / 2;

                                                            if (eStruct.momentum < 0)               
                                                            {
                                                                // The spray keeps only the downward part of a
                                                                // particle's velocity, while the beam above keeps
                                                                // only the upward part.
                                                                tmpVel.Y = MathHelper.Clamp(tmpVel.Y, 0, 10000f);
                                                                eStruct.collisionVector += tmpVel;
                                                                if (eStruct.animationSet.getActiveAnimation == 1)
                                                                {
                                                                    eStruct.DelaySplash(2);
                                                                }
                                                                eStruct.animationSet.SetActiveAnimation(1);
                                                                eStruct.doOnce_Attack = false;
                                                                eStruct.isAttacking = false;
                                                            }
                                                            particle.tangible = false;
                                                        }
                                                }

                                            }
                                        }                                  

                                }
                            }
                        
                        }
                        // The power-up checks sit inside the enemy loop, so on a frame with no
                        // enemies the beam cannot hit the power-up.
                        waterUpdate = false;

                    // A swallowed enemy is centered on the plant and sinks. It dies once it is 50
                    // px below the plant's top.
                    if (eStruct.alive == true && eStruct.swallowed == true)
                    {
                        m_IsEating = true;
                        // xScaleMod grows by 0.02 per frame up to 0.6, which takes 30 frames.
                        eStruct.xScaleMod += 0.02f;
                        eStruct.xScaleMod = MathHelper.Clamp(eStruct.xScaleMod, 0, 0.6f);
                        eStruct.getPosition = new Vector2(flytrapAvatar.GetCenter().X, eStruct.getPosition.Y);
                        // Once it sinks 50 px below the plant's top, the enemy is marked dead and
                        // is then disposed and queued at the start of the next frame's loop.
                        if (eStruct.getPosition.Y > flytrapAvatar.getPosition.Y + 50)
                        {
                            eStruct.alive = false;
                        }
                    }
                }
                // When regrowth starts, the life slot recorded at death is consumed, but only if
                // the index is within the list.
                if (flytrapAvatar.DoOnceGrow && flytrapAvatar.IsGrowing)
                {
                    // DoOnceGrow makes this block run once per regrowth.
                    flytrapAvatar.DoOnceGrow = false;
                    // The index must lie within the list and not be -1 before it is used.
                    if (extraLives.Count > flytrapAvatar.DeadLifeIndex && flytrapAvatar.DeadLifeIndex > -1)
                        extraLives[flytrapAvatar.DeadLifeIndex].alive = false;
                    SFXi_LifeGrow.Play();
                }

                foreach (EnemyObject eStruct in enemiesToBeRemoved)
                {
                    // Only enemies still in the list are counted, so no enemy adds to
                    // currentEnemyTotal twice.
                    if (enemies != null)
                    {
                        if (enemies.Contains(eStruct))
                        {
                            // currentEnemyTotal counts removed enemies and is compared against the
                            // wave's total to detect level end.
                            currentEnemyTotal++;



                            enemies.Remove(eStruct);
                        }
                    }
                }

                // When only one enemy is left, it is made angrier: twice if not already crazy,
                // otherwise once more.
                if (waveController.allEnemiesRemoved(currentEnemyTotal + 1))
                {
                    // When waveController returns true for one more than the number removed so far
                    // and exactly one enemy is left, that enemy gets angrier on every frame this
                    // holds.
                    if (enemies.Count == 1
                        )
                    {
                        if(!enemies[0].isCrazy)
                            enemies[0].KnockItUpANotch();

                        enemies[0].KnockItUpANotch(); 
                    }
                }

             
                if (m_FlyPowerup.alive == true)
                {
                    if (m_FlyPowerup.Inhaled == false && m_FlyPowerup.Swallowed == false && m_FlyPowerup.Splashed == false)
                    {
                        // An untouched power-up cruises at 5 px per frame, or 10 when crazy, in
                        // the direction its sprite faces.
                        float speedMod = 5f;
                        if (m_FlyPowerup.Crazy)
                        {
                            speedMod = 10f;
                        }
                        if (m_FlyPowerup.Orientation == SpriteEffects.FlipHorizontally)
                        {
                            m_FlyPowerup.velocity = new Vector2(speedMod, 0);
                        }
                        else
                        {
                            m_FlyPowerup.velocity = new Vector2(-speedMod, 0);
                        }
                    }

                    if (m_FlyPowerup.Splashed == true)
                    {
                        // X is clamped so the splashed power-up never reverses: 0 to 5 when moving
                        // right, -5 to 0 otherwise.
                        if (m_FlyPowerup.Orientation == SpriteEffects.FlipHorizontally)
                        {
                            //necessary to make flying sexy
                            m_FlyPowerup.velocity -= new Vector2(.075f, .055f);

                            m_FlyPowerup.velocity.X = MathHelper.Clamp(m_FlyPowerup.velocity.X, 0, 5);
                        }
                        else
                        {
                            m_FlyPowerup.velocity -= new Vector2(.075f, -.055f);
                            m_FlyPowerup.velocity.X = MathHelper.Clamp(m_FlyPowerup.velocity.X, -5, 0.0f);
                        }
                    }
                    // A swallowed power-up narrows and sinks like a swallowed enemy.
                    if (m_FlyPowerup.alive == true && m_FlyPowerup.Swallowed)
                    {
                        m_FlyPowerup.xScaleMod += 0.02f;
                        m_FlyPowerup.xScaleMod = MathHelper.Clamp(m_FlyPowerup.xScaleMod, 0, 0.6f);

                        m_FlyPowerup.getPosition = new Vector2(flytrapAvatar.GetCenter().X, m_FlyPowerup.getPosition.Y);
                        if (m_FlyPowerup.getPosition.Y > flytrapAvatar.getPosition.Y + 50)
                        {
                            // Eating the power-up sets off the plant burst and knocks every
                            // non-attacking enemy back, like a plant death but without losing a
                            // life.
                            m_FlyPowerup.alive = false;

                            if (!DeathExplosionEmitter.started)
                            {
                                DeathExplosionEmitter.particlecount = 700;
                                DeathExplosionEmitter.Reinitialize(ParticleType.FlytrapDeath, 0f, 0);
                                DeathExplosionEmitter.current = 0;
                                DeathExplosionEmitter.position = flytrapAvatar.GetCenter();
                                DeathExplosionEmitter.started = true;
                                DeathExplosionEmitter.Update(gameTime, false, 0f);
                                SFXi_PopFlytrap.Play();
                                foreach (EnemyObject eStruct2 in enemies)
                                {
                                    if (eStruct2.isAttacking == false)
                                    {
                                        if (eStruct2.animationSet.getActiveAnimation == 3)
                                        {
                                            eStruct2.animationSet.ResetCurrentAnimation();
                                        }
                                        eStruct2.DelaySplash(randNum.Next(400, 1000));
                                        eStruct2.animationSet.SetActiveAnimation(1);
                                        eStruct2.grunt.Stop();
                                        eStruct2.splash.Stop();
                                        if (eStruct2.GetCenter().Y < flytrapAvatar.GetCenter().Y - 25)
                                        {
                                            eStruct2.collisionVector += new Vector2(0f, -2.5f);
                                        }
                                        else if (eStruct2.GetCenter().Y > flytrapAvatar.GetCenter().Y - 25)
                                        {
                                            eStruct2.doOnce_Attack = true;
                                            eStruct2.getPosition = new Vector2(eStruct2.getPosition.X, eStruct2.getPosition.Y + 50);
                                        }
                                    }
                                }
                            }

                        }
                    }

                    // Velocity from inhaling, splashing or cruising is applied once, here.
                    m_FlyPowerup.getPosition += m_FlyPowerup.velocity;


                    // The power-up is kept between 8.5/36 of the screen height and the bottom.
                    m_FlyPowerup.getPosition = new Vector2(m_FlyPowerup.getPosition.X,
                                                           MathHelper.Clamp(m_FlyPowerup.getPosition.Y, GraphicsDevice.Viewport.Height * 8.5f / 36f, GraphicsDevice.Viewport.Height));

                }


                
                        

                // Velocity is capped at flytrapMaxVelocity either way.
                flytrapAvatar.velocity.X = MathHelper.Clamp(flytrapAvatar.velocity.X, -flytrapMaxVelocity, flytrapMaxVelocity);

                // tempXPos keeps the X from before the move, so flytrapXVelocity can be computed
                // after the clamp.
                float tempXPos = flytrapAvatar.getPosition.X;

                flytrapAvatar.getPosition += flytrapAvatar.velocity;

                // The clamp keeps the plant's center between 10% and 90% of the screen width.
                Vector2 flytrapVector = flytrapAvatar.getPosition;
                // With a 1280 px viewport and a 200 px plant, the position X is kept between 28
                // and 1052.
                flytrapVector.X = MathHelper.Clamp(flytrapAvatar.getPosition.X,
                    GraphicsDevice.Viewport.Width / 10 - flytrapAvatar.width / 2,
                    GraphicsDevice.Viewport.Width / 10 * 9 - flytrapAvatar.width / 2);

                flytrapAvatar.getPosition = flytrapVector;

                // m_AttackSpots must stay sorted ascending for BinarySearch. A negative result is
                // the bitwise complement of the insertion index, so negating it and subtracting
                // one recovers that index. For example, -4 gives 3, meaning the center lies
                // between spots 2 and 3.
                int tmpFlytrapAttackPos = m_AttackSpots.BinarySearch(flytrapAvatar.GetCenter().X);
                // An exact match is that spot's index.
                if (tmpFlytrapAttackPos >= 0)
                {
                    flytrapAvatar.ClosestAttackSpace = tmpFlytrapAttackPos;
                }
                else if (tmpFlytrapAttackPos < 0)
                {
                    tmpFlytrapAttackPos *= -1;
                    tmpFlytrapAttackPos -= 1;
                    float distanceAfter = m_AttackSpots[tmpFlytrapAttackPos] - flytrapAvatar.GetCenter().X;
                    float distanceBefore = flytrapAvatar.GetCenter().X - m_AttackSpots[tmpFlytrapAttackPos - 1];
                    // The plant snaps to whichever neighbouring spot is nearer. When both
                    // distances are exactly equal, neither branch runs and ClosestAttackSpace
                    // keeps last frame's value.
                    if (distanceAfter > distanceBefore)
                    {
                        flytrapAvatar.ClosestAttackSpace = (tmpFlytrapAttackPos - 1);
                    }
                    else if (distanceAfter < distanceBefore)
                    {
                        flytrapAvatar.ClosestAttackSpace = (tmpFlytrapAttackPos);
                    }
                }

                // This is measured as the previous X minus the new X, so leftward motion is
                // positive. It feeds the beam arc on the next frame.
                flytrapXVelocity = tempXPos - flytrapAvatar.getPosition.X;
                // Both cone halves share one position: 5 px right of the plant's X, with Y at the
                // plant's Y plus 50 minus half the top cone's height.
                inhaleConeBottom.getPosition = new Vector2((int)flytrapAvatar.getPosition.X + 5, (int)flytrapAvatar.getPosition.Y - inhaleConeTop.height / 2 + 50);
                inhaleConeTop.getPosition = new Vector2((int)flytrapAvatar.getPosition.X + 5, (int)flytrapAvatar.getPosition.Y - inhaleConeTop.height / 2 + 50);

                timeDebug = (int)chargedTime;


                UpdateWaterSquirts(gameTime);
                UpdateChargeUI();


                // The plant updates after its position and attack space are final for this frame.
                flytrapAvatar.Update(gameTime.ElapsedGameTime.Milliseconds);

                m_FlyPowerup.UpdateIdle(gameTime.ElapsedGameTime.Milliseconds, 2f);
                // Idle enemies are steered by the plant. Wasps aim at a space beside it, ordinary
                // enemies at its space or one behind it, and big ones at its center X.
                foreach (EnemyObject enemy in enemies)
                {
                    // Small enemies use this targeting regardless of the plant's motion.
                    if (enemy.IsSmall())
                    {
                        // A small enemy more than three spaces from the plant heads for the
                        // nearest extra life instead. If none is found, it falls back to the
                        // plant.
                        if (playerLives > 0 && Math.Abs(enemy.ClosestAttackSpace - flytrapAvatar.ClosestAttackSpace) > 3)
                        {
                            int tmpClosestLifeCord = CalculateClosestLife(enemy.ClosestAttackSpace);
                            if (tmpClosestLifeCord < 0)
                            {
                                tmpClosestLifeCord = flytrapAvatar.ClosestAttackSpace;
                            }
                            enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, tmpClosestLifeCord);
                        }
                        else
                        {
                            enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, flytrapAvatar.ClosestAttackSpace);
                        }
                    }
                    else if (flytrapAvatar.velocity.X > 0)
                    {
                        // While the plant moves right, wasps aim one space behind it and ordinary
                        // enemies two spaces behind.
                        if (enemy.IsWasp())
                        {
                            enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, flytrapAvatar.ClosestAttackSpace - 1);
                        }
                        else if (enemy.IsBig())
                        {
                            // Big enemies get a pixel X, 20 px behind the plant's center, in the
                            // same parameter that carries an attack-space index for the others.
                            enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, (int)flytrapAvatar.GetCenter().X - 20);
                        }
                        else
                        {
                            enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, flytrapAvatar.ClosestAttackSpace - 2);
                        }

                    }
                    else if (flytrapAvatar.velocity.X < 0)
                    {
                        if (enemy.IsWasp())
                        {
                            // Moving left mirrors the offsets, placing targets to the plant's
                            // right.
                            enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, flytrapAvatar.ClosestAttackSpace + 1);
                        }
                        else if (enemy.IsBig())
                        {
                            enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, (int)flytrapAvatar.GetCenter().X + 20);
                        }
                        else
                        {
                            enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, flytrapAvatar.ClosestAttackSpace + 2);
                        }
                    }
                    else
                    {
                        if (enemy.IsWasp())
                        {
                            // A standing plant keeps each wasp on the side it already occupies,
                            // and an equal space sends it to the left.
                            if (enemy.ClosestAttackSpace > flytrapAvatar.ClosestAttackSpace)
                            {
                                enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, flytrapAvatar.ClosestAttackSpace + 1);
                            }
                            else if (enemy.ClosestAttackSpace <= flytrapAvatar.ClosestAttackSpace)
                            {
                                enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, flytrapAvatar.ClosestAttackSpace - 1);
                            }
                        }
                        else if (enemy.IsBig())
                        {
                            enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, (int)flytrapAvatar.GetCenter().X);
                        }
                        else
                        {
                            enemy.UpdateIdleFrog(gameTime.ElapsedGameTime.Milliseconds, 2f, doAttackGrab, flytrapAvatar.ClosestAttackSpace);
                        }
                    }
                }



                // enemyLayer stays null on frames with no spawn, which is one of the level-end
                // conditions below.
                List<int> enemyLayer = null;
                // A wave spawns when enemyWaveTimer is an exact multiple of m_EnemyTimer. Rounding
                // to two places absorbs floating error in the remainder. The enemyWaveTimer != 0
                // test stops a spawn on the very first frame, and the timer is reset to 0 right
                // after each spawn.
                double waveTimerRemainder = Math.IEEERemainder(enemyWaveTimer, m_EnemyTimer);
                waveTimerRemainder = Math.Round(waveTimerRemainder, 2);

                // doOnce_enemyWave stops a second spawn while the remainder stays 0, and it is
                // cleared on the next frame where it is not 0.
                if (waveTimerRemainder == 0 && !doOnce_enemyWave && enemyWaveTimer != 0)
                {

                    doOnce_enemyWave = true;
                    enemyWaveTimer = 0;

                    // The first column sits at 10% of the width, so nine columns reach 90%.
                    float currentX = GraphicsDevice.Viewport.X + GraphicsDevice.Viewport.Width * .1f;
                    int counter = 0;
                    enemyLayer = waveController.NextLayer();
                    if (enemyLayer == null)
                    {
                        waveController.allEnemiesRemoved(currentEnemyTotal);
                    }

                    if (enemyLayer != null)
                    {
                        List<int> levelReport = new List<int>();


                        // Every layer has nine columns. currentX starts at 10% of the viewport
                        // width and steps 10% per column. Each column maps to attack space
                        // (counter+1)*2, so columns 0..8 sit on spaces 2,4,...,18, which are
                        // twentieths of the width.
                        for (int i = 0; i < 9; ++i)
                        {
                            // testDDAcolor stays white for normal enemies and turns green for
                            // bonus ones.
                            Color testDDAcolor = Color.White;
                            int enemyCode = enemyLayer[i];
                            if (m_Difficulty == 0)
                            {
                                // Entries above 9 are bonus enemies tied to difficulty. At
                                // difficulty 0 they are dropped, shown as 0, meaning an empty
                                // column. Otherwise 9 is subtracted to get the real type and one
                                // unit of m_Difficulty is spent, so 18 becomes 9 and 11 becomes 2.
                                if (enemyCode > 9)
                                {
                                    enemyCode = 0;
                                }
                            }
                            else if (m_Difficulty >= 1)
                            {
                                if (enemyCode > 9)
                                {
                                    enemyCode -= 9;
                                    // For example, with m_Difficulty 2 and a layer starting 18,
                                    // 10, 10, the first two columns become types 9 and 1.
                                    // Difficulty is then 0, so the third column is left empty.
                                    --m_Difficulty;
                                    testDDAcolor = Color.Green;
                                    levelReport.Add(enemyLayer[i]);
                                }
                                else if (enemyCode > 9)
                                {
                                    enemyCode = 0;
                                }
                            }
                            // While difficulty is left over on the last layer of a non-zero level,
                            // an extra bonus layer is queued. Its 18/10/11 entries go through the
                            // same minus-9 rule above.
                            if (i == 8 && waveController.IsLastLayer() && m_Difficulty > 0 && waveController.currentLevel != 0)
                            {
                                // The extra layer is added while the current one is still being
                                // read, so any difficulty left after column 8 is spent on that new
                                // layer.
                                waveController.AddLayer(new List<int> { 18, 10, 10, 10, 11, 10, 10, 10, 18}, waveController.currentLevel);
                            }
                            // Code 0 means an empty column, and no enemy is made for it.
                            if (enemyCode != 0)
                            {
                                levelReport.Add(enemyLayer[i]);
                          
                                // EnemyType starts at 1, so codes 1 to 9 map onto the nine types
                                // in declaration order.
                                EnemyType eT = (EnemyType)enemyCode;
                                EnemyObject enemy = null;
                                switch(eT)
                                {
                                    case EnemyType.orangeFrog :
                                        // Frogs use 210×265, wasps 274×239 and caterpillars
                                        // 149×249. Caterpillars have their own shadow, and each
                                        // family gets its angry sprite.
                                        enemy = new EnemyObject(enemyOrangeFrog, enemyShadow, 8f, i, eT, GraphicsDevice.Viewport);
                                        enemy.width = 210;
                                        enemy.height = 265;
                                        enemy.startingWidth = 210;
                                        enemy.startingHeight = 265;
                                        enemy.angrySprite = enemyAngryFrog;
                                        break;
                                    case EnemyType.blueFrog  :
                                        enemy = new EnemyObject(enemyBlueFrog, enemyShadow, 8f, i, eT, GraphicsDevice.Viewport);
                                        enemy.width = 210;
                                        enemy.height = 265;
                                        enemy.startingWidth = 210;
                                        enemy.startingHeight = 265;
                                        enemy.angrySprite = enemyAngryFrog;
                                        break;
                                    case EnemyType.greenFrog :
                                        enemy = new EnemyObject(enemyGreenFrog, enemyShadow, 8f, i, eT, GraphicsDevice.Viewport);
                                        enemy.width = 210;
                                        enemy.height = 265;
                                        enemy.startingWidth = 210;
                                        enemy.startingHeight = 265;
                                        enemy.angrySprite = enemyAngryFrog;
                                        break;
                    
                                    case EnemyType.yellowWasp :
                                        enemy = new EnemyObject(enemyYellowWasp, enemyShadow, 8f, i, eT, GraphicsDevice.Viewport);
                                        enemy.width = 274;
                                        enemy.height = 239;
                                        enemy.startingWidth = 274;
                                        enemy.startingHeight = 239;
                                        enemy.angrySprite = enemyAngryWasp;
                                        break;
                                    case EnemyType.blueWasp :
                                        enemy = new EnemyObject(enemyBlueWasp, enemyShadow, 8f, i, eT, GraphicsDevice.Viewport);
                                        enemy.width = 274;
                                        enemy.height = 239;
                                        enemy.startingWidth = 274;
                                        enemy.startingHeight = 239;
                                        enemy.angrySprite = enemyAngryWasp;
                                        break;
                                    case EnemyType.greenWasp :
                                        enemy = new EnemyObject(enemyGreenWasp, enemyShadow, 8f, i, eT, GraphicsDevice.Viewport);
                                        enemy.width = 274;
                                        enemy.height = 239;
                                        enemy.startingWidth = 274;
                                        enemy.startingHeight = 239;
                                        enemy.angrySprite = enemyAngryWasp;
                                        break;
                                    
                                    case EnemyType.orangeCatapillar :
                                        enemy = new EnemyObject(enemyOrangeCatapillar, enemyShadowCat, 8f, i, eT, GraphicsDevice.Viewport);
                                        enemy.width = 149;
                                        enemy.height = 249;
                                        enemy.startingWidth = 149;
                                        enemy.startingHeight = 249;
                                        enemy.angrySprite = enemyAngryCatapillar;
                                        break;
                                    case EnemyType.blueCatapillar :
                                        enemy = new EnemyObject(enemyBlueCatapillar, enemyShadowCat, 8f, i, eT, GraphicsDevice.Viewport);
                                        enemy.width = 149;
                                        enemy.height = 249;
                                        enemy.startingWidth = 149;
                                        enemy.startingHeight = 249;
                                        enemy.angrySprite = enemyAngryCatapillar;
                                        break;
                                    case EnemyType.greenCatapillar :
                                        enemy = new EnemyObject(enemyGreenCatapillar, enemyShadowCat, 8f, i, eT, GraphicsDevice.Viewport);
                                        enemy.width = 149;
                                        enemy.height = 249;
                                        enemy.startingWidth = 149;
                                        enemy.startingHeight = 249;
                                        enemy.angrySprite = enemyAngryCatapillar;
                                        break; 
                            
                                    default:
                                        System.Diagnostics.Debugger.Break();
                                        break;
                                }
                                // Each enemy starts in its column at its own minY.
                                enemy.getPosition = new Vector2(currentX, enemy.minY);
                                // m_EnemyTimer takes the current spawn speed from every enemy
                                // spawned, which sets the interval to the next wave.
                                enemy.EnemySpeed = waveController.currentSpeed;
                                m_EnemyTimer = waveController.currentSpawnSpeed;
                                enemy.alive = true;
                                // Enemies start on even attack spaces, two twentieths apart,
                                // matching the ten-percent column spacing of currentX.
                                enemy.ClosestAttackSpace = (counter + 1) * 2;
                                enemy.TestDDAColor = testDDAcolor;
                                enemy.SetupAnimations();
                                // Each sound instance is created and stopped, so it exists and
                                // is silent until needed. These
                                // instances are disposed when the enemy is removed near the top of
                                // the enemy loop.
                                enemy.splash = SFX_Splash.CreateInstance();
                                enemy.splash.Stop();
                                if (enemy.IsFrog())
                                {
                                    enemy.grunt = SFX_Frog_Grunt.CreateInstance();
                                }
                                else if (enemy.IsCatapillar())
                                {
                                    enemy.grunt = SFX_Cat_Grunt.CreateInstance();
                                }
                                else if (enemy.IsWasp())
                                {
                                    enemy.grunt = SFX_Wasp_Grunt.CreateInstance();
                                }
                                enemy.grunt.Stop();
                                enemy.stomp = SFX_Stomp.CreateInstance();
                                enemy.stomp.Stop();
                                // An angry level adds one notch, and an Angry2 level adds two.
                                if (waveController.IsAngrylevel
                                    || waveController.IsAngry2level)
                                { 
                                    
                                    enemy.KnockItUpANotch();
                                }
                                if (waveController.IsAngry2level)
                                {
                                    
                                    enemy.KnockItUpANotch();
                                }
                                if (enemy.alive == true)
                                {
                                    enemies.Add(enemy);
                                }
                            }
                            // currentX and counter advance for empty columns too, so column
                            // positions never shift.
                            currentX += GraphicsDevice.Viewport.Width * .1f;
                            counter++;
                        }
                        double pcrand = randNum.NextDouble();
                        float prob = 0;
                        if (playerLives == 0)
                        {
                            prob += .5f;
                        }
                        else
                        {
                            prob += (1f / (float)playerLives) * .5f;
                        }
                        prob += ((float)System.Math.Pow((float)m_LevelsSinceFly, 2))/ 100;
                         // m_DoOnce_FlySpawn is cleared once currentEnemyTotal reaches half of
                         // waveController.getEnemies(). If it is still set at level end,
                         // m_LevelsSinceFly goes up.
                         if (waveController.getEnemies() / 2 <= currentEnemyTotal && m_DoOnce_FlySpawn)
                         {
                             m_DoOnce_FlySpawn = false;
                         }

                    }
                }
                else
                {
                    // Any frame with a non-zero remainder rearms the spawn.
                    doOnce_enemyWave = false;
                }




                // The level ends once no new layer spawned this frame, every enemy is gone and the
                // last layer was used.
                if (enemyLayer == null && waveController.allEnemiesRemoved(currentEnemyTotal) == true && m_MyState == GameState.Play && waveController.IsLastLayer())
                {
                    // -1 and -2 are handled further down. Otherwise the result plus 1 becomes the
                    // new report's LevelNumber.
                    int levelChange = waveController.NextLevel();
                    Report.LivesLost = (short)(m_OldPLayerLives - playerLives);
                    Report.Lives = playerLives;

                    // m_TotalLivesLost keeps the running total across all levels.
                    m_TotalLivesLost += Report.LivesLost;

                    if (waveController.currentLevel != 0)
                    {
                        m_GameReport.AddLevelReport(Report);
                    }
                    // The new report gets empty killer lists so kills in the next level can be
                    // added to them.
                    Report = new LevelReport();
                    Report.KillerEnemies = new List<EnemyType>();
                    Report.KillerLifeEnemies = new List<EnemyType>();
                    Report.Lives = 0;
                    Report.LevelNumber = levelChange + 1;

                    // Base difficulty grows faster as more lives are held. Below 3 lives it equals
                    // the life count. From 3 to 6 it is (lives-3)*2+3, so 5 lives gives 7. From 7
                    // up it is (lives-6)*3+9, so 8 lives gives 15.
                    if (playerLives < 3)
                    {
                        m_Difficulty = playerLives;
                    }
                    else if (playerLives < 7)
                    {
                        m_Difficulty = (playerLives - 3) * 2 + 3;
                    }
                    else
                    {
                        m_Difficulty = (playerLives - 6) * 3 + 9;
                    }
                    // The clamp keeps the base difficulty between 0 and 1000.
                    m_Difficulty = (int)MathHelper.Clamp((float)m_Difficulty, 0, 1000);
                    Report.EnemyAdded = m_Difficulty;
                    // checkLives is the number of lives lost during the finished level. At most
                    // one lost adds 1 to m_AdditionalDifficulty. Losing 2–3 subtracts 1, 4–5
                    // subtracts 2, and 6 or more subtracts 3. The total is clamped to -3..100.
                    short checkLives = (short)(m_OldPLayerLives - playerLives);
                    // The baseline is moved to the current count here so the next level measures
                    // only its own losses.
                    m_OldPLayerLives = (short)playerLives;
                    // For example, with m_AdditionalDifficulty at 2, losing 4 lives subtracts 2
                    // and leaves 0.
                    if (checkLives <= 1)
                    {
                        m_AdditionalDifficulty += 1;
                    }
                    if (checkLives > 1)
                    {
                        m_AdditionalDifficulty -= 1;
                    }
                    if (checkLives > 3)
                    {
                        m_AdditionalDifficulty -= 1;
                    }
                    if (checkLives > 5)
                    {
                        m_AdditionalDifficulty -= 1;
                    }
                    m_AdditionalDifficulty = (short)MathHelper.Clamp((float)m_AdditionalDifficulty, -3f, 100f);
                    Report.AdditionalEnemies = m_AdditionalDifficulty;
                    // For example, 5 lives give a base of 7, and with m_AdditionalDifficulty at 1
                    // the level gets 8.
                    m_Difficulty += m_AdditionalDifficulty;
                    m_CalculatedDificulty = m_Difficulty;
                    if (m_MyState == GameState.Play)
                    {
                        // AddEnemies returns what it could not place. The leftover stays in
                        // m_Difficulty and is spent on bonus enemies at spawn time.
                        m_Difficulty = waveController.AddEnemies(m_Difficulty);
                    }
                    if (m_DoOnce_FlySpawn)
                    {
                        m_LevelsSinceFly += 1;
                    }
                    // The fly flag rearms for the next level.
                    m_DoOnce_FlySpawn = true;

                    currentEnemyTotal = 0;
                    // Setting the wave timer to 300 gives the next level's first wave a head
                    // start.
                    enemyWaveTimer = 300;


                    // NextLevel returns -1 after the final level, which means the game is won.
                    if (levelChange == -1)
                    {
                        m_MyState = GameState.GameEndWin;
                        return;
                    }
                    else if (levelChange == -2)
                    {
                        // A -2 result stops at the debugger, and the level change then carries on
                        // as usual.
                        System.Diagnostics.Debugger.Break();
                    }


                    // m_ColorFront.A drives the music fade further down, and at 0 the full
                    // m_MusicVolume is used.
                    m_ColorFront.A = 0;
                    m_ColorBack.A = 255;
                    // m_DoOnce_PlaySong lets the music code start the new time of day's track
                    // once.
                    m_DoOnce_PlaySong = true;
                    // Levels cycle Morning → Midday → Evening → Midnight. Each return to Morning
                    // starts a new day (m_DayLevel).
                    switch (m_MyTime)
                    {
                        case TimeOfDay.Morning:
                            m_MyTime = TimeOfDay.Midday;
                            break;
                        case TimeOfDay.Midday:
                            m_MyTime = TimeOfDay.Evening;
                            break;
                        case TimeOfDay.Evening:
                            m_MyTime = TimeOfDay.Midnight;
                            break;
                        case TimeOfDay.Midnight:
                            m_MyTime = TimeOfDay.Morning;
                            break;
                        default:
                            System.Diagnostics.Debugger.Break();
                            m_MyTime = TimeOfDay.Midday;
                            break;
                    }
                    // m_playFont starts the level intro timeline further down.
                    m_playFont = true;

                    if (m_playFont == true && m_MyTime == TimeOfDay.Morning)
                    {
                        m_DayLevel++;
                    }
                    // Any level not starting at morning jumps straight to Timer 633. That skips
                    // the text phases of the intro and plays only the day-colour pulse. The first
                    // morning skips them too, so only later mornings keep the full intro.
                    if (m_MyTime != TimeOfDay.Morning)
                        Timer = 633;
                    if (m_DayLevel == 1 && m_playFont)
                    {
                        Timer = 633;
                    }
                }
                // The timer counts up on each Play frame. While the intro runs, the intro code
                // sets it back to 0 later in the same frame, so no waves spawn until the intro
                // ends.
                enemyWaveTimer++;

                foreach (EnemyObject enemy in enemiesToBeRemoved)
                {
                    bool doOnceExtraLifeInLoop = false;
                    // An empty gauge before this kill means a new life should start growing.
                    if (m_EnemyToLifeCount == 0)
                    {
                        doOnceExtraLifeInLoop = true;
                    }
                    switch(enemy.GetEnemyType)
                    {
                        // These are the kill points per enemy type toward regrowing a life. A blue
                        // caterpillar is worth 10 and a blue frog 8.
                        case EnemyType.orangeFrog : m_EnemyToLifeCount += 1; break;
                        case EnemyType.blueFrog : m_EnemyToLifeCount += 8; break;
                        case EnemyType.greenFrog : m_EnemyToLifeCount += 1; break;

                        case EnemyType.yellowWasp : m_EnemyToLifeCount += 2; break;
                        case EnemyType.blueWasp : m_EnemyToLifeCount += 6; break;
                        case EnemyType.greenWasp : m_EnemyToLifeCount += 1; break;

                        case EnemyType.orangeCatapillar : m_EnemyToLifeCount += 4; break;
                        case EnemyType.blueCatapillar : m_EnemyToLifeCount += 10; break;
                        case EnemyType.greenCatapillar : m_EnemyToLifeCount += 1; break;

                        default:
                            break;
                    }
                    // The kill counter never exceeds the current requirement, so one big kill
                    // cannot overshoot by more than one life.
                    m_EnemyToLifeCount = (int)MathHelper.Clamp((float)m_EnemyToLifeCount, 0, m_EnemyToLifeNeeded);  
                    if (enemy.isCrazy)
                    {
                        ++Report.AngryEnemies;
                    }
                    if (doOnceExtraLifeInLoop == true)
                    {
                        // minLocation starts at 9, above any lifeLocation value. Lower values
                        // alternate from the edges inward (LeftMost 0, RightMost 1, Left 2, and so
                        // on), so dead slots regrow outermost first.
                        int minLocation = 9;

                        foreach (ExtraLifeObject xtraLife in extraLives)
                        {
                            if ((int)xtraLife.lifeLocation < minLocation && xtraLife.alive == false && doOnce_extraLife == false)
                            {
                                minLocation = (int)xtraLife.lifeLocation;
                            }
                        }
                        // A minLocation still at 9 means no dead life slot was found. Lives are
                        // then set to the cap of 9 and the gauge resets.
                        if (minLocation == 9 && doOnce_extraLife == false)
                        {
                            playerLives = 9;
                            m_EnemyToLifeCount = 0;
                        }
                        else if (doOnce_extraLife == false)
                        {
                            // extraLives is indexed by the location value here, so index i of the
                            // list must hold the life whose lifeLocation is i.
                            extraLives[minLocation].getScale = 1f;
                            extraLives[minLocation].alive = true;
                            extraLives[minLocation].isGrowing = true;
                            extraLives[minLocation].SetPosition();
                            extraLives[minLocation].animationSet.SetActiveAnimation(0);
                            int livesOver3 = (playerLives - 3);
                            int livesOver6 = (playerLives - 6);
                            livesOver6 = (int)MathHelper.Clamp(livesOver6, 0, 3);
                            // The kill points needed for a life are doubled: 12, plus the level's
                            // enemies divided by 6, plus (lives-3), plus (lives-6) clamped to
                            // 0..3. For example, 60 enemies and 5 lives give (12+10+2+0)*2 = 48.
                            m_EnemyToLifeNeeded = 12 + (int)(waveController.getEnemies()/6f) + (livesOver3) + livesOver6;
                            m_EnemyToLifeNeeded *= 2;
                            Report.EnemiesNeededForLife = m_EnemyToLifeNeeded;
                        }
                        // doOnce_extraLife stays set only while a dead slot was found. It is
                        // cleared again below on the same pass.
                        doOnce_extraLife = minLocation != 9;
                    }

                    // A gauge at 0 after this kill, as in the all-full case above, stops all
                    // growth and sets the requirement back to 4.
                    if (m_EnemyToLifeCount == 0)
                    {
                        doOnce_extraLife = false;
                        foreach (ExtraLifeObject xStruct in extraLives)
                        {
                            xStruct.isGrowing = false;
                            xStruct.getScale = 1f;
                            xStruct.animationSet.SetActiveAnimation(5);
                        }
                        m_EnemyToLifeCount = 0;
                        m_EnemyToLifeNeeded = 4;
                    }
                    else
                    {
                        doOnce_extraLife = false;
                        foreach (ExtraLifeObject xStruct in extraLives)
                        {
                            if (xStruct.isGrowing)
                            {
                                // NextGrow receives the fraction filled, so 12 of 48 passes 0.25.
                                xStruct.NextGrow((float)m_EnemyToLifeCount / (float)m_EnemyToLifeNeeded);
                                float percentDone = ((float)m_EnemyToLifeCount / (float)m_EnemyToLifeNeeded);
                                int prevEnemyNeededForLife =  m_EnemyToLifeNeeded;
                                int livesOver3 = (playerLives - 3);
                                int livesOver6 = (playerLives - 6);
                                livesOver6 = (int)MathHelper.Clamp(livesOver6, 0, 3);
                                m_EnemyToLifeNeeded = 12 + (int)(waveController.getEnemies() / 6f) + livesOver3 + livesOver6;
                                m_EnemyToLifeNeeded *= 2;
                                // When the requirement changes, progress is rescaled to keep the
                                // same fraction. For example, 24 of 48 becomes 25 of 50.
                                if (m_EnemyToLifeNeeded != prevEnemyNeededForLife)
                                {
                                    m_EnemyToLifeCount = (int)((m_EnemyToLifeNeeded) * percentDone);
                                }
                                Report.EnemiesNeededForLife = m_EnemyToLifeNeeded;
                            }
                        }
                        // A filled gauge grants a life and carries the excess over.
                        // m_OldPLayerLives is also raised so that gained lives are not counted
                        // against the losses used for difficulty.
                        if (m_EnemyToLifeCount >= m_EnemyToLifeNeeded)
                        {
                            m_EnemyToLifeCount -= m_EnemyToLifeNeeded;
                            playerLives += 1;
                            m_OldPLayerLives += 1;
                            Report.Lives += 1;
                            Report.LivesGained += 1;
                        }
                    }
                }

                    // At front alpha 0 the music plays at the full m_MusicVolume, and at 100 it is
                    // silent.
                    if (m_ColorFront.A <= 100)
                    {
                        switch (m_MyTime)
                        {
                            case TimeOfDay.Midday:
                                // While the front overlay alpha is at most 100, music fades out in
                                // step with it. For example, alpha 50 gives half of m_MusicVolume.
                                MediaPlayer.Volume = m_MusicVolume * (1f - (float)m_ColorFront.A / 100f);
                                break;
                            case TimeOfDay.Morning:
                            case TimeOfDay.Evening:
                            case TimeOfDay.Midnight:
                                MediaPlayer.Volume = m_MusicVolume * (1f - (float)m_ColorFront.A / 100f);
                                break;
                        }
                    }
                    else if (m_ColorFront.A > 100)
                    {
                        // Above alpha 100, music fades back in, and volume only ever rises here.
                        // For example, alpha 150 gives 0.5 of the volume. The time-of-day track
                        // starts once per level through m_DoOnce_PlaySong.
                        float tmpAlpha = ((float)m_ColorFront.A - 100) / 100;
                        // From alpha 200 up, the fade-in is capped at full volume.
                        if (tmpAlpha > 1.0f)
                        {
                            tmpAlpha = 1.0f;
                        }
                        switch (m_MyTime)
                        {
                            case TimeOfDay.Midday:
                                if (MediaPlayer.Volume < (m_MusicVolume * tmpAlpha))
                                {
                                    MediaPlayer.Volume = m_MusicVolume * tmpAlpha;
                                }
                                // Each track starts once per level. The volume for that track is
                                // set after Play, so it takes effect from the next frame.
                                if (m_DoOnce_PlaySong == true)
                                {
                                    MediaPlayer.Play(Music_2);
                                    // Midday plays at 0.7, and the other times of day at 1.
                                    m_MusicVolume = .7f;
                                }
                                m_DoOnce_PlaySong = false;
                                break;
                            case TimeOfDay.Evening:
                                if (MediaPlayer.Volume < (m_MusicVolume * tmpAlpha))
                                {
                                    MediaPlayer.Volume = m_MusicVolume * tmpAlpha;
                                }
                                if (m_DoOnce_PlaySong == true)
                                {
                                    MediaPlayer.Play(Music_3);
                                    m_MusicVolume = 1f;
                                }
                                m_DoOnce_PlaySong = false;
                                break;
                            case TimeOfDay.Midnight:
                                if (MediaPlayer.Volume < (m_MusicVolume * tmpAlpha))
                                {
                                    MediaPlayer.Volume = m_MusicVolume * tmpAlpha;
                                }
                                // Midnight on level 0 does not start its track.
                                if (m_DoOnce_PlaySong == true && waveController.currentLevel != 0)
                                {
                                    MediaPlayer.Play(Music_4);
                                    m_MusicVolume = 1f;
                                }
                                m_DoOnce_PlaySong = false;
                                break;
                            case TimeOfDay.Morning:
                                if (MediaPlayer.Volume < (m_MusicVolume * tmpAlpha))
                                {
                                    MediaPlayer.Volume = m_MusicVolume * tmpAlpha;
                                }
                                if (m_DoOnce_PlaySong == true)
                                {
                                    MediaPlayer.Play(Music_1);
                                    m_MusicVolume = 1f;
                                }
                                m_DoOnce_PlaySong = false;
                                break;
                            default:
                                if (MediaPlayer.Volume < (m_MusicVolume * tmpAlpha))
                                {
                                    MediaPlayer.Volume = m_MusicVolume * tmpAlpha;
                                }
                                if (m_DoOnce_PlaySong == true)
                                {
                                    MediaPlayer.Play(Music_4);
                                }
                                m_DoOnce_PlaySong = false;
                                break;
                        }
                    }

                    // The lose state stops here, after the music update, so the life gauge and
                    // intro no longer advance.
                    if (m_MyState == GameState.GameEndLose)
                    {
                        return;
                    }

                    // There is one entry per screen slot, left to right, holding the index of a
                    // fully grown live extra life, or -1.
                    List<int> activeLifeIndex = new List<int>(9);
                    for (int i = 0; i < 9; ++i)
                    {
                        activeLifeIndex.Add(-1);
                    }

                    // Growing lives are left out, so only fully grown lives can show water.
                    for (int i = 0; i < extraLives.Count; ++i)
                    {
                        if (extraLives[i].alive == true && extraLives[i].isGrowing == false)
                        {
                            switch (extraLives[i].lifeLocation)
                            {
                                case ExtraLifeLocation.LeftMost: activeLifeIndex[0] = i;
                                    break;
                                case ExtraLifeLocation.Left: activeLifeIndex[1] = i;
                                    break;
                                case ExtraLifeLocation.LeftLeast: activeLifeIndex[2] = i;
                                    break;
                                case ExtraLifeLocation.CenterLeft: activeLifeIndex[3] = i;
                                    break;
                                case ExtraLifeLocation.Center: activeLifeIndex[4] = i;
                                    break;
                                case ExtraLifeLocation.CenterRight: activeLifeIndex[5] = i;
                                    break;
                                case ExtraLifeLocation.RightLeast: activeLifeIndex[6] = i;
                                    break;
                                case ExtraLifeLocation.Right: activeLifeIndex[7] = i;
                                    break;
                                case ExtraLifeLocation.RightMost: activeLifeIndex[8] = i;
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Fill is reset every frame and recomputed below from the water gauge.
                        extraLives[i].PercentFilled = 0f;
                        // Each life animates on every frame, whether alive or not.
                        extraLives[i].UpdateIdle(gameTime.ElapsedGameTime.Milliseconds, 2f);
                    }
                    m_XtraLifeAnimationSet.Update(gameTime.ElapsedGameTime.Milliseconds, 10f);

                    
                    // While the intro runs, spawning stays blocked because the wave timer is reset
                    // each frame.
                    if (m_playFont == true)
                    {
                        enemyWaveTimer = 0;
                        // The level intro timeline has these phases: light-up to 360, back text
                        // fading in to 430, front text to 568, text fading out for 64 frames, then
                        // the day-colour pulse. Its sounds play only after the first day.
                        if (Timer < 360)
                        {
                            m_reverseFont = false;
                            // The light-up takes 45 frames at 8 per step, with the day colour
                            // hidden.
                            Timer += 8;
                            m_LightMask += 8;
                            m_DayColor.A = 0;
                        }
                        else if (Timer < 430 && Timer >= 360)
                        {
                            if (m_FontColorBack.A == 0)
                                if (SFXi_Light.State != SoundState.Playing)
                                {
                                    // The intro sounds are silent on the first day and only play
                                    // from day 2 on.
                                    if(m_DayLevel > 1)
                                        SFXi_Light.Play();
                                }
                            Timer++;
                            m_LightMask += 8;
                            if (m_FontColorBack.A <= 251)
                            {
                                m_FontColorBack.A += 4;
                            }
                            else
                            {
                                m_FontColorBack.A = 255;
                            }
                            m_FontColor.A = 0;
                            m_DayColor.A = 0;
                        }
                        else if (Timer < 568 && Timer >= 430)
                        {
                            Timer++;
                            m_LightMask += 8;
                            if (m_FontColor.A == 0)
                                if (SFXi_LevelAppear.State != SoundState.Playing)
                                {
                                    if (m_DayLevel > 1)
                                        SFXi_LevelAppear.Play();
                                }
                            if (m_FontColor.A <= 251)
                            {
                                m_FontColor.A += 4;
                            }
                            else
                            {
                                m_FontColor.A = 255;
                            }
                            if (m_FontColorBack.A < 2)
                            {
                                m_FontColorBack.A = 0;
                            }
                            else
                            {
                                m_FontColorBack.A -= 2;
                            }
                            m_DayColor.A = 0;
                        }
                        else if (Timer < 568 + 64 && Timer >= 568)
                        {
                            if (m_FontColor.A == 255)
                                if (SFXi_LevelVanish.State != SoundState.Playing)
                                {
                                    if (m_DayLevel > 1)
                                        SFXi_LevelVanish.Play();
                                }
                            Timer++;
                            m_LightMask += 8;
                            // From this phase on, the light mask is clamped to the light texture's
                            // height.
                            m_LightMask = (int)MathHelper.Clamp((float)m_LightMask, 0f, (float)m_LevelLight.Height);
                            if (m_FontColor.A < 4)
                            {
                                m_FontColor.A = 0;
                            }
                            else
                            {
                                m_FontColor.A -= 4;
                            }
                            if (m_FontColorBack.A < 4)
                            {
                                m_FontColorBack.A = 0;
                            }
                            else
                            {
                                m_FontColorBack.A -= 4;
                            }
                            m_DayColor.A = 0;
                        }
                        else
                        {
                            Timer++;
                            // Once the text is gone, the light mask shrinks by 16 per frame while
                            // the day colour pulses.
                            m_LightMask -= 16;
                            m_LightMask = (int)MathHelper.Clamp((float)m_LightMask, 0f, (float)m_LevelLight.Height);
                            m_FontColor.A = 0;
                            m_FontColorBack.A = 0;
                            // The day colour fades in and out around Timer 683. At 633 or 733 the
                            // alpha is 0, and at 683 it is 255.
                            m_DayColor.A = (byte)(((50 - Math.Abs(Timer - 683f)) / 50f) * 255f);

                        }
                        m_FontColor.A = (byte)MathHelper.Clamp((float)m_FontColor.A, 0f, 255f);
                        m_FontColorBack.A = (byte)MathHelper.Clamp((float)m_FontColorBack.A, 0f, 255f);

                        // The intro ends at Timer 732, one frame before the day-colour formula
                        // would go negative.
                        if (Timer >= 632 + 100)
                        {
                            // Ending the intro clears every fade value, so the next intro starts
                            // from a dark screen.
                            m_playFont = false;
                            Timer = 0;
                            m_LightMask = 0;
                            m_FontColor.A = 0;
                            m_FontColorBack.A = 0;
                            m_DayColor.A = 0;
                            // m_reverseFont is set once the intro ends and cleared again when a
                            // new light-up starts.
                            m_reverseFont = true;
                        }
                    }

                    float tempAdditional = 0f;
                    float maxTempRequired = 1f;
                    // The boosted water push is used when lives are below 2 or at 800 or more, the
                    // same rule that picks the super beam.
                    if (playerLives < 2 || playerLives >= 800)
                    {
                        // A bonus of 0.75 makes each droplet push 75% harder through tmpVel.Y *=
                        // 1.75.
                        m_ApparentBonus = .75f;
                    }
                    else
                    {
                        m_ApparentBonus = 0;
                    }
                    if (playerLives < 4)
                    {
                        tempAdditional += 0 * (playerLives) / 3;
                        maxTempRequired += 0 * (playerLives);
                        m_ApparentBonus += 0 * (playerLives);
                    }
                    else if (playerLives < 7)
                    {
                        tempAdditional += 0 + ((0 * ((playerLives) - 3) / 3));
                        maxTempRequired += 0 * ((playerLives) - 3) + (0);
                        m_ApparentBonus += 0 * ((playerLives) - 3) + (0);
                    }
                    else
                    {
                        tempAdditional += 0 + ((0) + (0 * ((playerLives) - 6) / 3));
                        maxTempRequired += 0 * ((playerLives) - 6) + (0) + (0);
                        m_ApparentBonus += 0 * ((playerLives) - 6) + (0) + (0);
                    }
                    // tempAdditional is 0 here, so the water capacity is MAXWATER (80) particles per
                    // emitter. addWater grows or shrinks each emitter to match.
                    short maxWater = (short)(MAXWATER * (tempAdditional + 1));
                    // Only emitter 0's particle count is checked, and the same change goes to
                    // every beam emitter and the spray; an emitter holding 70 gets 10 more.
                    short addWater = (short)(maxWater - WaterEmitter[0].CurrentParticleCount);

                    if (addWater < 0)
                    {
                        foreach (ParticleEmitters pE in WaterEmitter)
                        {
                            pE.RemoveParticles(-addWater);
                        }
                        WaterSprayEmitter.RemoveParticles(-addWater);
                    }
                    else if (addWater > 0)
                    {
                        foreach (ParticleEmitters pE in WaterEmitter)
                        {
                            pE.AddParticles(addWater, ParticleType.WaterBeam, .18f, 0);
                        }
                        WaterSprayEmitter.AddParticles(addWater, ParticleType.WaterSplash, 0f, 0);
                    }
                    WaterEmitter[0].ParticleSpeed = 8 * maxTempRequired;
                    WaterSprayEmitter.ParticleSpeed = 8 * maxTempRequired;


                    
                    float waterDrops = CalculateWaterAmounts(WaterEmitter[0].current, MAXWATER, maxWater);
                    // A current of 0 means no water is used, so the gauge shows 100%.
                    if (WaterEmitter[0].current == 0)
                    {
                        flytrapAvatar.PercentWater = 100;
                        waterDrops = playerLives;
                    }
                    else if (WaterEmitter[0].current <= MAXWATER)
                    {
                        // The plant's water gauge is the share of 80 not yet used. For example,
                        // current 20 gives 75%.
                        flytrapAvatar.PercentWater = 100f * ((MAXWATER - WaterEmitter[0].current) / (float)MAXWATER);
                        // waterDrops equals the life count in both of these cases, so every fully
                        // grown life is filled while at most MAXWATER is used.
                        waterDrops = playerLives;

                    }
                    else
                    {
                        waterDrops = ((float)(playerLives * (maxWater - MAXWATER - (WaterEmitter[0].current - MAXWATER))) / (maxWater - MAXWATER));
                    }
                    // Fill is given out one whole life per step, left to right. A fraction below 1
                    // goes to the next life, and values within 0.1 of 0 or 1 snap to that end.
                    for (float x = waterDrops; x > 0; --x)
                    {

                        for (int i = 0; i < activeLifeIndex.Count; ++i)
                        {
                            if (activeLifeIndex[i] != -1)
                            {
                                    // For example, 2.5 drops with grown lives in slots 0, 3 and 5
                                    // give slots 0 and 3 a fill of 1 and slot 5 a fill of 0.5.
                                    if (x < 1 && x > 0)
                                    {
                                        if (x > .9)
                                        {
                                            x = 1;
                                        }
                                        else if (x < .1)
                                        {
                                            x = 0;
                                        }

                                        extraLives[activeLifeIndex[i]].PercentFilled = x;
                                        // x is set to 0 so that the outer loop ends after its
                                        // decrement.
                                        x = 0;
                                        activeLifeIndex[i] = -1;
                                        break;
                                    }
                                    else if (x >= 1)
                                    {
                                        extraLives[activeLifeIndex[i]].PercentFilled = 1;
                                        activeLifeIndex[i] = -1;
                                        break;
                                    }
                                    else
                                    {
                                        break;
                                    }
                            }
                        }
                    }

                // base.Update runs only on Play frames that reach this point, not on any of the
                // early returns.
                base.Update(gameTime);

            }
            catch(Exception e)
            {
                // Any exception ends the frame here. The Error state has no case in the switch, so
                // later frames return right after it.
                System.Diagnostics.Debugger.Break();
                m_MyState = GameState.Error;
                // Only the message is kept for display, not the stack trace.
                this.ErrorText = e.Message;
                return;
            }

 

               
        }

    }
}
