/*
 * Drives a fresh game through each part of play as xUnit facts. Each one reaches Play by pressing
 * Y from the state the game's first frame leaves, then steers the plant and holds buttons through
 * the harness, which sets player one's pad for every frame. The tests read and set the game's
 * private fields by name, either to check results or to skip ahead to states a long play would
 * reach, and some compare pixels of the last drawn frame with fixed colours. Guide.IsTrialMode is
 * static and shared between games, so a test that changes it puts it back in a finally block.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Flytrap.Tests
{
    /// <summary>
    /// Each job of play, driven through the controller stand-in frame by frame.
    /// </summary>
    public class PlayTests
    {
        /// <summary>
        /// Press holds Y until the state changes, for at most 240 frames. The assert fails if Y led
        /// anywhere but Play or the time ran out.
        /// </summary>
        static GameHarness Play()
        {
            GameHarness h = new GameHarness();
            h.Press(Buttons.Y);
            Assert.Equal(GameState.Play, h.State);
            return h;
        }

        /// <summary>
        /// Waits up to 1500 frames for an enemy that is neither swallowed nor splashed. Find gives
        /// null if none came in that time.
        /// </summary>
        static EnemyObject FirstEnemy(GameHarness h)
        {
            h.Until(() => h.Enemies.Exists(e => !e.swallowed && !e.isSplashed), 1500);
            return h.Enemies.Find(e => !e.swallowed && !e.isSplashed);
        }

        /// <summary>
        /// Waits for the water to refill, moves under the enemy and sprays it until it is stunned.
        /// </summary>
        static void Stun(GameHarness h, EnemyObject enemy)
        {
            // The gauge must read 100 before moving, so the spray starts from a full tank.
            h.Until(() => h.Avatar.PercentWater == 100, 300);
            // The target is a function, so the enemy's position is read again each frame while it
            // moves.
            h.MoveTo(() => enemy.getPosition.X);
            h.Until(() => enemy.isSplashed, 300, Buttons.X);
            // The message gathers the enemy's and the plant's state, so a failed stun can be
            // traced without rerunning.
            Assert.True(enemy.isSplashed, "enemy " + enemy.getPosition + " " + enemy.GetEnemyType + " anim " + enemy.animationSet.getActiveAnimation + " alive " + enemy.alive + " high " + enemy.TooHigh + " attacking " + enemy.isAttacking + " plant " + h.Avatar.GetCenter() + " water " + h.Avatar.PercentWater +  " dead " + h.Avatar.IsDead + h.Avatar.IsGrowing + " " + h.State + " " + h.Get<string>("ErrorText"));
        }

        [Fact]
        public void Move_AcceleratesDropsOffSnapsToAttackSpacesAndStaysOnScreen()
        {
            using (GameHarness h = Play())
            {
                PlayerObject plant = h.Avatar;
                float x = plant.getPosition.X;
                h.Frames(4, Buttons.DPadRight);
                // From rest, four frames of right give 4 × 0.35 = 1.4, so each held frame adds
                // 0.35.
                Assert.Equal(4 * 0.35f, plant.velocity.X, 3);
                Assert.True(plant.getPosition.X > x);
                h.Frames(40, Buttons.DPadRight);
                // 44 held frames would reach 15.4, but the speed stops at 10 (reached after about
                // 29 frames).
                Assert.Equal(10f, plant.velocity.X);
                h.Frames(1);
                // One frame released takes off 0.575, the same slowdown MoveTo uses to work out
                // the slide.
                Assert.Equal(10f - 0.575f, plant.velocity.X, 3);

                h.Frames(120, Buttons.DPadRight);
                // The centre is held at 0.9 × 1280 = 1152 on the right and 0.1 × 1280 = 128 on the
                // left. With spots 64 pixels apart these are spaces 18 and 2.
                Assert.Equal(1280 * 0.9f, plant.GetCenter().X);
                Assert.Equal(18, plant.ClosestAttackSpace);
                h.Frames(200, Buttons.DPadLeft);
                Assert.Equal(1280 * 0.1f, plant.GetCenter().X);
                Assert.Equal(2, plant.ClosestAttackSpace);
                // The inhale cone's top follows the plant, 5 pixels right of its whole-pixel x.
                Assert.Equal((int)plant.getPosition.X + 5, h.Get<GameObject>("inhaleConeTop").getPosition.X);

                // Stops, taps right for six frames and stops again, leaving the plant between two
                // spots.
                h.Until(() => plant.velocity.X == 0);
                h.Frames(6, Buttons.DPadRight);
                h.Until(() => plant.velocity.X == 0);
                // Between spots 2 (128) and 3 (192) the nearer one is taken.
                Assert.Equal(plant.GetCenter().X < 160 ? 2 : 3, plant.ClosestAttackSpace);
            }
        }

        [Fact]
        public void Spray_StunsTheEnemyItHitsUsingAndRefillingTheWater()
        {
            using (GameHarness h = Play())
            {
                EnemyObject frog = FirstEnemy(h);
                // Read while the bar is full, to compare with the bar after the spray has used
                // water.
                Color fullBar = h.Pixel(1270, 712);
                Stun(h, frog);
                Assert.Equal(1, frog.animationSet.getActiveAnimation);
                // The water bar falls with the gauge, away from the right end of the screen.
                Assert.True(h.Avatar.PercentWater < 100);
                Assert.NotEqual(fullBar, h.Pixel(1270, 712));
                // A normal spray gives the first water emitter the ordinary beam sprite.
                Assert.Same(h.Get<Texture2D>("m_BeamSprite"), h.Get<List<ParticleEmitters>>("WaterEmitter")[0].getSprite);

                h.Until(() => h.Avatar.PercentWater == 100, 300);
                Assert.Equal(100, h.Avatar.PercentWater);

                // With one life left, the next beam (after inhaling ends the last) is the super beam.
                h.Set("playerLives", 1);
                // Two frames of A inhale, which ends the beam; three frames of X then start a new
                // one.
                h.Frames(2, Buttons.A);
                h.Frames(3, Buttons.X);
                Assert.Same(h.Get<Texture2D>("m_SuperBeamSprite"), h.Get<List<ParticleEmitters>>("WaterEmitter")[0].getSprite);
            }
        }

        [Fact]
        public void InhaleAndSwallow_PullsStunnedEnemiesInAndGrowsASpareLife()
        {
            using (GameHarness h = Play())
            {
                // A splashed fly is pulled in from inside the cone, not from anywhere to its left.
                PowerupObject fly = h.Get<PowerupObject>("m_FlyPowerup");
                // Made alive, given animation 2 and placed at x 100, which is left of the cone.
                fly.alive = true;
                fly.animationSet.SetActiveAnimation(2);
                fly.getPosition = new Vector2(100, 250);
                h.Frames(1, Buttons.A);
                Assert.False(fly.Inhaled);
                // Centred under the plant, so the same one frame of A now pulls it in.
                fly.getPosition = new Vector2(h.Avatar.GetCenter().X - fly.width / 2, 250);
                h.Frames(1, Buttons.A);
                Assert.True(fly.Inhaled);
                // Killed again so it plays no part in the rest of the test.
                fly.alive = false;

                EnemyObject frog = FirstEnemy(h);
                Stun(h, frog);
                // A is held until the frog leaves the enemy list, for at most 300 frames.
                h.Until(() => !h.Enemies.Contains(frog), 300, Buttons.A);
                Assert.True(frog.swallowed);
                // One swallowed enemy brings the total to 1.
                Assert.Equal(1, h.Get<int>("currentEnemyTotal"));
                // The first dead slot from the outside in is the second from the left.
                List<ExtraLifeObject> lives = h.Get<List<ExtraLifeObject>>("extraLives");
                Assert.True(lives[2].alive && lives[2].isGrowing);
                Assert.Equal(ExtraLifeLocation.Left, lives[2].lifeLocation);
                // The swallow counts once towards the next life.
                Assert.Equal(1, h.Get<int>("m_EnemyToLifeCount"));

                // A long play's kills, one short of the life.
                h.Set("m_EnemyToLifeCount", h.Get<int>("m_EnemyToLifeNeeded") - 1);
                EnemyObject next = FirstEnemy(h);
                Stun(h, next);
                h.Until(() => !h.Enemies.Contains(next), 300, Buttons.A);
                // Starting from 3 lives, the kill that reaches m_EnemyToLifeNeeded gives a fourth,
                // and the growing slot moves to animation 4.
                Assert.Equal(4, h.Get<int>("playerLives"));
                Assert.Equal(4, lives[2].animationSet.getActiveAnimation);
            }
        }

        [Fact]
        public void Swallow_SqueezesTheEnemyFromNothingAsItSinks()
        {
            using (GameHarness h = Play())
            {
                EnemyObject frog = FirstEnemy(h);
                // Pulled into the plant, as in the inhale test.
                frog.swallowed = true;
                h.Frames(1);
                // The squeeze grows by 0.02 each frame from zero: 0.02 after one frame, 0.04 after
                // two.
                Assert.Equal(0.02f, frog.xScaleMod, 4);
                h.Frames(1);
                Assert.Equal(0.04f, frog.xScaleMod, 4);
            }
        }

        [Fact]
        public void Attack_AnEnemyReachingThePlantKillsItAndItRegrowsOverASpareLife()
        {
            using (GameHarness h = Play())
            {
                EnemyObject frog = FirstEnemy(h);
                EnemyWaveController waves = h.Get<EnemyWaveController>("waveController");
                // A new enemy takes its speed from the wave controller, and the spawn timer starts
                // at the controller's spawn speed.
                Assert.Equal(waves.currentSpeed, frog.EnemySpeed);
                Assert.Equal(waves.currentSpawnSpeed, h.Get<float>("m_EnemyTimer"));

                // With no button held, an enemy reaches the plant within 4000 frames and takes one
                // of the 3 lives.
                h.Until(() => h.Avatar.IsDead, 4000);
                Assert.Equal(2, h.Get<int>("playerLives"));
                Assert.True(h.Get<ParticleEmitters>("DeathExplosionEmitter").started);
                Assert.Equal(10, h.Avatar.animationSet.getActiveAnimation);

                // Regrowth uses a spare life. Its slot dies, and the plant's centre moves to that
                // slot's centre, compared to whole pixels.
                h.Until(() => h.Avatar.IsGrowing, 600);
                h.Frames(1);
                List<ExtraLifeObject> lives = h.Get<List<ExtraLifeObject>>("extraLives");
                Assert.False(lives[h.Avatar.DeadLifeIndex].alive);
                Assert.Equal(lives[h.Avatar.DeadLifeIndex].GetCenter().X, h.Avatar.GetCenter().X, 0);
                h.Until(() => !h.Avatar.IsGrowing, 600);
                // After regrowing the plant is invincible for about a second. 62 frames is long
                // enough for that to end.
                Assert.True(h.Avatar.Invincible);
                h.Frames(62);
                Assert.False(h.Avatar.Invincible);

                // The level's last enemy, the rest gone and every layer spawned, turns angry.
                EnemyObject last = FirstEnemy(h);
                // Only this enemy is left, and layer 100 is past every spawned layer, as in
                // EndOfLevel.
                h.Enemies.RemoveAll(e => e != last);
                waves.currentLayer = 100;
                // Setting the total one below the level's count makes this the last enemy.
                h.Set("currentEnemyTotal", waves.getEnemies() - 1);
                h.Frames(1);
                Assert.True(last.isCrazy);
            }
        }

        [Fact]
        public void Levels_TheNextLevelBringsTheNextTimeOfDayAndEnemiesFollowTheLives()
        {
            using (GameHarness h = Play())
            {
                // Play starts at midnight, day level 1 and difficulty 1.
                Assert.Equal(TimeOfDay.Midnight, h.Get<TimeOfDay>("m_MyTime"));
                EnemyWaveController waves = h.Get<EnemyWaveController>("waveController");
                // Waits up to 600 frames for the first level to end. The next level then has 13
                // enemies, and one level report has been filed.
                h.Until(() => waves.currentLevel == 1, 600);
                Assert.Equal(TimeOfDay.Morning, h.Get<TimeOfDay>("m_MyTime"));
                Assert.Equal(1, h.Get<short>("m_DayLevel"));
                Assert.Equal(1, h.Get<short>("m_AdditionalDifficulty"));
                Assert.Equal(13, waves.getEnemies());
                Assert.Single(h.Get<List<LevelReport>>("m_GameReport", "GameReport"));

                // The morning fades in over midnight, and its music starts.
                h.Frames(130);
                h.AssertShows(0xf2c48a, 1000, 60);
                Assert.Same(h.Get<Song>("Music_1"), MediaPlayer.Queue.ActiveSong);

                // No life lost at the end of the next level either: the fourth fills its five bonus
                // slots.
                h.EndOfLevel(3);
                h.Until(() => waves.currentLevel == 4, 60);
                Assert.Equal(TimeOfDay.Midday, h.Get<TimeOfDay>("m_MyTime"));
                Assert.Equal(2, h.Get<short>("m_AdditionalDifficulty"));
                // AddEnemies(0) gives 5.
                Assert.Equal(5, waves.AddEnemies(0));
            }
        }

        [Fact]
        public void PauseMenu_OpensWithStartAndEachEntryDoesItsJob()
        {
            using (GameHarness h = Play())
            {
                // Start opens the menu. Holding Start 30 more frames leaves it open, so a held
                // button does not close it again.
                h.Press(Buttons.Start);
                Assert.Equal(GameState.Menu, h.State);
                h.Frames(30, Buttons.Start);
                Assert.Equal(GameState.Menu, h.State);
                // Up is held until Quit is selected, then down until Resume is selected, for at
                // most 240 frames each.
                h.Until(() => h.Get<MenuState>("m_MyMenuState") == MenuState.Quit, Buttons.DPadUp);
                h.Until(() => h.Get<MenuState>("m_MyMenuState") == MenuState.Resume, Buttons.DPadDown);
                h.Press(Buttons.A);
                Assert.Equal(GameState.Play, h.State);

                h.Press(Buttons.Start);
                h.Until(() => h.Get<MenuState>("m_MyMenuState") == MenuState.Tutorial, Buttons.DPadDown);
                h.Press(Buttons.A);
                Assert.Equal(GameState.Tutorial1, h.State);
                // Four presses of Y step through the tutorial screens and back to the menu.
                h.Press(Buttons.Y);
                h.Press(Buttons.Y);
                h.Press(Buttons.Y);
                h.Press(Buttons.Y);
                Assert.Equal(GameState.Menu, h.State);

                h.Until(() => h.Get<MenuState>("m_MyMenuState") == MenuState.Credits, Buttons.DPadUp);
                h.Press(Buttons.A);
                Assert.Equal(GameState.Credits, h.State);
                // The credits are left with Y within 400 frames.
                h.Until(() => h.State != GameState.Credits, 400, Buttons.Y);
                Assert.Equal(GameState.Menu, h.State);

                h.Until(() => h.Get<MenuState>("m_MyMenuState") == MenuState.Quit, Buttons.DPadUp);
                // Quitting from the menu goes back to the title and resets the game to level 0
                // with 3 lives.
                h.Press(Buttons.A);
                Assert.Equal(GameState.Title, h.State);
                Assert.Equal(0, h.Get<EnemyWaveController>("waveController").currentLevel);
                Assert.Equal(3, h.Get<int>("playerLives"));
            }
        }

        [Fact]
        public void GameOver_LosingTheLastLifeShowsTheFailureScreenAndStartPlaysAgain()
        {
            using (GameHarness h = Play())
            {
                // Waits until an enemy is on its way, so that a loss can come.
                FirstEnemy(h);
                // A long play's losses: no life is left.
                h.Set("playerLives", 0);
                // With no lives left, the next loss ends the game within 4000 frames.
                h.Until(() => h.State == GameState.GameEndLose, 4000);
                Assert.Equal(GameState.GameEndLose, h.State);
                // After 260 frames the failure text has faded in fully, with alpha 255.
                h.Frames(260);
                Assert.Equal(255, h.Get<Color>("m_FontColor").A);
                h.AssertShows(0xb71c1c, 623, 360);

                // Start begins a new game at level 0 with 3 lives.
                h.Press(Buttons.Start);
                Assert.Equal(GameState.Play, h.State);
                Assert.Equal(0, h.Get<EnemyWaveController>("waveController").currentLevel);
                Assert.Equal(3, h.Get<int>("playerLives"));
            }
        }

        [Fact]
        public void Victory_AfterTheLastLevelPlaysTheSequenceThenStartReturnsToTheTitle()
        {
            // Trial mode stops play after level five, so it is turned off to reach the last level.
            Guide.IsTrialMode = false;
            try
            {
                using (GameHarness h = Play())
                {
                    h.Frames(5);
                    // Ending level 28 brings the victory sequence within two frames.
                    h.EndOfLevel(28);
                    h.Frames(2);
                    Assert.Equal(GameState.GameEndWin, h.State);
                    // At 1400 on the victory timer, ten frames of Start still leave the sequence
                    // running.
                    h.Until(() => h.Get<int>("m_VictoryTimer") >= 1400, 1000);
                    h.Frames(10, Buttons.Start);
                    Assert.Equal(GameState.GameEndWin, h.State);
                    // Once the timer reaches 1580, Start returns to the title.
                    h.Until(() => h.Get<int>("m_VictoryTimer") >= 1580, 1000);
                    h.Frames(1);
                    h.AssertShows(0xfbc02d, 100, 100);
                    h.Press(Buttons.Start);
                    Assert.Equal(GameState.Title, h.State);
                    h.AssertShows(0x2e7d32, 640, 360);
                }
            }
            finally
            {
                // Restored so that later games start in trial mode again.
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void Trial_PlayStopsAfterLevelFiveAndTheMarketplaceRefuses()
        {
            using (GameHarness h = Play())
            {
                h.Frames(5);
                // In trial mode, ending level 5 stops play with the trial-over screen.
                h.EndOfLevel(5);
                h.Frames(2);
                Assert.Equal(GameState.TrialOver, h.State);
                h.AssertShows(0x8d6e63, 640, 360);

                // X asks the marketplace, which throws GamerPrivilegeException. The screen stays,
                // the game is still a trial, and m_ResumeFromActive is set.
                h.Frames(40, Buttons.X);
                Assert.Equal(GameState.TrialOver, h.State);
                Assert.True(Guide.IsTrialMode);
                Assert.True(h.Get<bool>("m_ResumeFromActive"));
                // B exits the game.
                h.Press(Buttons.B);
                Assert.True(h.Exited);
            }
        }

        [Fact]
        public void Error_AnExceptionInUpdateShowsTheErrorScreenWithItsMessage()
        {
            using (GameHarness h = Play())
            {
                // A null enemy list makes Update throw a NullReferenceException.
                h.Set("enemies", null);
                h.Frames(1);
                Assert.Equal(GameState.Error, h.State);
                // Comparing with a new exception's message keeps the check independent of the
                // runtime's wording.
                Assert.Equal(new System.NullReferenceException().Message, h.Get<string>("ErrorText"));
                h.AssertShows(0x37474f, 640, 300);
                bool yellow = false;
                // Scans a 300 by 30 band below the centre for any pure yellow pixel.
                for (int x = 0; x < 300; x++)
                    for (int y = 360; y < 390; y++)
                        yellow |= h.Pixel(x, y) == Color.Yellow;
                Assert.True(yellow);
            }
        }

        [Fact]
        public void Error_AnExceptionInDrawShowsTheErrorScreenNotInUpdate()
        {
            using (GameHarness h = Play())
            {
                // With no water bar sprite, Draw throws on the first frame.
                h.Set("m_WaterBarSprite", null);
                h.Frames(1);
                Assert.Equal(GameState.Error, h.State);
                // After one more frame the error text is "Not In Update", not the exception's
                // message.
                h.Frames(1);
                Assert.Equal("Not In Update", h.Get<string>("ErrorText"));
                h.AssertShows(0x37474f, 640, 300);
            }
        }

        [Fact]
        public void ResetGame_MovesTheDifficultyByTheLivesTheLastGameEndedWith()
        {
            using (GameHarness h = Play())
            {
                // 166667 ticks is about a sixtieth of a second.
                GameTime time = new GameTime(System.TimeSpan.FromSeconds(5), System.TimeSpan.FromTicks(166667));
                // Starting from difficulty 10 each time, old lives of 1, 2, 4 and 6 give 11, 9, 8
                // and 7. Each reset then stores the 7 current lives as the old lives.
                short[] oldLives = { 1, 2, 4, 6 };
                short[] change = { 1, -1, -2, -3 };
                for (int i = 0; i < oldLives.Length; i++)
                {
                    h.Set("m_AdditionalDifficulty", (short)10);
                    h.Set("m_OldPLayerLives", oldLives[i]);
                    h.Set("playerLives", 7);
                    h.Game.ResetGame(time);
                    Assert.Equal(10 + change[i], h.Get<short>("m_AdditionalDifficulty"));
                    Assert.Equal(7, h.Get<short>("m_OldPLayerLives"));
                }
                // With old lives now 7, a difficulty of -3 is left at -3.
                h.Set("m_AdditionalDifficulty", (short)-3);
                h.Game.ResetGame(time);
                Assert.Equal(-3, h.Get<short>("m_AdditionalDifficulty"));
            }
        }

        [Fact]
        public void CalculateClosestLife_TakesTheExactColumnElseTheNearestLivingLife()
        {
            using (GameHarness h = Play())
            {
                // The spare lives start alive on attack spaces 2, 18 and 10, in that order; a tie
                // keeps the first.
                Assert.Equal(18, h.Game.CalculateClosestLife(18));
                // For 13, space 10 is 3 away and space 18 is 5 away, so 10 wins.
                Assert.Equal(10, h.Game.CalculateClosestLife(13));
                // For 6, spaces 2 and 10 are both 4 away. The tie keeps 2, which comes first.
                Assert.Equal(2, h.Game.CalculateClosestLife(6));
                h.Get<List<ExtraLifeObject>>("extraLives").ForEach(life => life.alive = false);
                // With every spare life dead, -1 comes back.
                Assert.Equal(-1, h.Game.CalculateClosestLife(4));
            }
        }
    }
}
