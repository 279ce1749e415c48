/*
 * Unit tests pin down the game's rules one class at a time. They cover how the wave controller
 * hands out layers and levels and keeps its enemy count in range, and how a wave counts and resets
 * its layers. They also cover how the extra-life plant picks its growth animation, how particle
 * emitters fire, and how animations step, wrap and loop. Each test builds its object directly,
 * sets public fields where needed and drives it by repeated calls. The order of calls inside a
 * test is part of what it checks.
 */
using System.Collections.Generic;
using Flytrap;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Flytrap.Tests
{
    public class EnemyWaveControllerTests
    {
        /// <summary>
        /// Builds a wave from its layers in the given order, each copied into a new list, then sets
        /// its speed, spawn speed and angry flag.
        /// </summary>
        static EnemyWave Wave(float speed, float spawnSpeed, bool angry, params int[][] layers)
        {
            EnemyWave wave = new EnemyWave();
            foreach (int[] layer in layers)
                wave.AddLayer(new List<int>(layer));
            wave.enemySpeed = speed;
            wave.enemySpawnSpeed = spawnSpeed;
            wave.IsAngryLevel = angry;
            return wave;
        }

        /// <summary>
        /// Level 0 has three layers with one enemy each, and level 1 has a single layer of three.
        /// Level 1 differs from level 0 in speed, spawn speed and angry flag, so NextLevel's copy
        /// of those values can be told apart. The tests count their NextLayer calls against these
        /// layer counts.
        /// </summary>
        EnemyWaveController TwoLevels()
        {
            EnemyWaveController controller = new EnemyWaveController();
            controller.AddWave(Wave(1.0f, 275f, false, new[] { 1, 0, 0 }, new[] { 0, 4, 0 }, new[] { 0, 0, 10 }));
            controller.AddWave(Wave(1.7f, 80f, true, new[] { 2, 12, 13 }));
            return controller;
        }

        [Fact]
        public void NextLayer_WalksTheLevelsLayersAndEndsWithNull()
        {
            EnemyWaveController controller = TwoLevels();
            Assert.Equal(new List<int> { 1, 0, 0 }, controller.NextLayer());
            Assert.False(controller.IsLastLayer());
            Assert.Equal(new List<int> { 0, 4, 0 }, controller.NextLayer());
            Assert.Equal(new List<int> { 0, 0, 10 }, controller.NextLayer());
            // IsLastLayer turns true once the final layer has been handed out, one call before
            // NextLayer runs off the end and returns null.
            Assert.True(controller.IsLastLayer());
            Assert.Null(controller.NextLayer());

            // A level index past the two waves also yields null rather than a layer.
            controller.currentLevel = 2;
            Assert.Null(controller.NextLayer());
        }

        [Fact]
        public void NextLevel_WaitsForTheLastLayerThenCopiesTheNextWave()
        {
            EnemyWaveController controller = TwoLevels();
            controller.NextLayer();
            // -2 means the level is unfinished: with one of three layers taken, currentLevel stays
            // 0.
            Assert.Equal(-2, controller.NextLevel());
            Assert.Equal(0, controller.currentLevel);

            // The last layer is still to come.
            controller.NextLayer();
            Assert.Equal(-2, controller.NextLevel());
            controller.NextLayer();
            // Only after the third layer does NextLevel return 0. It moves to level 1 at layer 0
            // and copies that wave's speed, spawn speed and angry flag into the controller's
            // current fields.
            Assert.Equal(0, controller.NextLevel());
            Assert.Equal(1, controller.currentLevel);
            Assert.Equal(0, controller.currentLayer);
            Assert.Equal(1.7f, controller.currentSpeed);
            Assert.Equal(80f, controller.currentSpawnSpeed);
            Assert.True(controller.IsAngrylevel);

            controller.NextLayer();
            // -1 once the last wave's layers are spent, and likewise when currentLevel already
            // points past the waves.
            Assert.Equal(-1, controller.NextLevel());
            controller.currentLevel = 2;
            Assert.Equal(-1, controller.NextLevel());
        }

        [Fact]
        public void Reset_RewindsAndDropsTheLayersAndEnemiesAddedInPlay()
        {
            EnemyWaveController controller = TwoLevels();
            // A layer added in play makes four in level 0, so three NextLayer calls leave it
            // unfinished and the NextLevel call below does not advance.
            controller.AddLayer(new List<int> { 0, 1, 0 }, 0);
            controller.AddEnemies(1);
            controller.NextLayer();
            controller.NextLayer();
            controller.NextLayer();
            Assert.False(controller.IsLastLayer());
            controller.NextLevel();

            // Reset must return to level 0, layer 0, with the starting count of 2 enemies and only
            // the three starting layers. The third NextLayer then lands on the last layer again.
            controller.Reset();
            Assert.Equal(0, controller.currentLevel);
            Assert.Equal(0, controller.currentLayer);
            Assert.Equal(2, controller.getEnemies());
            controller.NextLayer();
            controller.NextLayer();
            controller.NextLayer();
            Assert.True(controller.IsLastLayer());
        }

        [Fact]
        public void AddEnemies_StaysBetweenZeroAndTheDdaSlots()
        {
            EnemyWaveController controller = TwoLevels();
            // From the starting 2, adding 5 stops the count at 3 and returns 1; taking away 4 then
            // returns 0.
            Assert.Equal(1, controller.AddEnemies(5));
            Assert.Equal(3, controller.getEnemies());
            Assert.Equal(0, controller.AddEnemies(-4));
            Assert.False(controller.allEnemiesRemoved(1));
            Assert.True(controller.allEnemiesRemoved(2));
        }
    }

    public class EnemyWaveTests
    {
        [Fact]
        public void AddLayer_CountsRegularAndDdaIdsAndResetKeepsTheStartingLayers()
        {
            // The two layers hold six nonzero ids between them, counted as three regular enemies
            // and three DDA slots.
            EnemyWave wave = new EnemyWave();
            wave.AddLayer(new List<int> { 0, 1, 9, 10, 18, 0, 4, 0, 0 });
            wave.AddLayer(new List<int> { 0, 0, 0, 0, 0, 0, 0, 0, 13 });
            Assert.Equal(3, wave.numEnemies);
            Assert.Equal(3, wave.numDDASlots);

            // A layer added with false is stored, raising enemyLayers to 3, but none of its nine
            // ids are counted. Reset then drops it, leaving index 2 empty.
            wave.AddLayer(new List<int> { 1, 1, 1, 1, 1, 1, 1, 1, 1 }, false);
            Assert.Equal(3, wave.enemyLayers);
            Assert.Equal(3, wave.numEnemies);
            wave.Reset();
            Assert.Equal(2, wave.enemyLayers);
            Assert.Null(wave.GetCurrentEnemyLayer(2));
        }
    }

    public class ExtraLifeObjectTests
    {
        /// <summary>
        /// Builds a plant with a 20-slot animation set, sized 59 by 70, and sets up its animations
        /// before any growth call.
        /// </summary>
        static ExtraLifeObject Life()
        {
            ExtraLifeObject life = new ExtraLifeObject();
            life.animationSet = new AnimationSet(20, null);
            life.width = 59;
            life.height = 70;
            life.SetupAnimations();
            return life;
        }

        [Fact]
        public void NextGrow_ShowsTheStageOfTheFillAndNeverGoesBack()
        {
            ExtraLifeObject life = Life();
            // A fill of 0.2 is below the first quarter, so NextGrow returns false and keeps
            // animation 0. Each quarter reached picks that quarter's stage, and 0.8 still lands on
            // stage 3. A lower fill afterwards keeps stage 3.
            Assert.False(life.NextGrow(0.2f));
            Assert.Equal(0, life.animationSet.getActiveAnimation);
            Assert.True(life.NextGrow(0.25f));
            Assert.Equal(1, life.animationSet.getActiveAnimation);
            Assert.True(life.NextGrow(0.5f));
            Assert.Equal(2, life.animationSet.getActiveAnimation);
            Assert.True(life.NextGrow(0.8f));
            Assert.Equal(3, life.animationSet.getActiveAnimation);
            Assert.True(life.NextGrow(0.5f));
            Assert.Equal(3, life.animationSet.getActiveAnimation);
            Assert.True(life.NextGrow(1f));
            Assert.Equal(4, life.animationSet.getActiveAnimation);
        }

        [Fact]
        public void NextGrow_ReplacesTheTransitionJustBeforeTheStage()
        {
            ExtraLifeObject life = Life();
            // Animation 8 at a full fill becomes stage 4, and 7 at 0.75 becomes stage 3. But 9 at
            // 0.75 is left as it is, so only the animation just before the stage is replaced.
            life.animationSet.SetActiveAnimation(8);
            life.NextGrow(1f);
            Assert.Equal(4, life.animationSet.getActiveAnimation);
            life.animationSet.SetActiveAnimation(7);
            life.NextGrow(0.75f);
            Assert.Equal(3, life.animationSet.getActiveAnimation);
            life.animationSet.SetActiveAnimation(9);
            life.NextGrow(0.75f);
            Assert.Equal(9, life.animationSet.getActiveAnimation);
        }

        [Fact]
        public void UpdateIdle_ASlotGrownAgainLoopsEveryStageAndGlowsAgain()
        {
            ExtraLifeObject life = Life();
            // The sound instance is made from a two-byte buffer so that the full-grow step has a
            // sound to play.
            life.FullGrowSound = new SoundEffect(new byte[2], 22050, AudioChannels.Mono).CreateInstance();
            // Two passes show that a slot can grow a second time; each pass restarts from
            // animation 0 with isGrowing set.
            for (int growth = 0; growth < 2; growth++)
            {
                // Update refills a dead slot from the shriveled animation and moves it on with the gauge.
                life.isGrowing = true;
                life.animationSet.SetActiveAnimation(0);
                int glowFrames = 0;
                for (int stage = 1; stage <= 4; stage++)
                {
                    // Each quarter of fill is followed by 120 idle updates. The stage's own
                    // animation must be active for more than 40 of them, which leaves the rest for
                    // transitions.
                    life.NextGrow(stage / 4f);
                    int stageFrames = 0;
                    for (int frame = 0; frame < 120; frame++)
                    {
                        life.UpdateIdle(16, 2);
                        stageFrames += life.animationSet.getActiveAnimation == stage ? 1 : 0;
                        glowFrames += life.DoFullGrowEffect ? 1 : 0;
                    }
                    Assert.True(stageFrames > 40, "growth " + growth + " stage " + stage + ": " + stageFrames);
                }
                Assert.True(glowFrames > 40, "growth " + growth + " glow: " + glowFrames);
                // After the fourth stage the plant ends on animation 5 with isGrowing cleared, and
                // its glow must have lasted over 40 updates in that pass.
                Assert.Equal(5, life.animationSet.getActiveAnimation);
                Assert.False(life.isGrowing);
            }
        }
    }

    public class ParticleEmittersTests
    {
        [Fact]
        public void DeathBurst_FiresEveryDropFromThePlantAndNoneFromTheCorner()
        {
            // Built as Update builds it when the plant dies.
            ParticleEmitters burst = new ParticleEmitters();
            // A capacity of 700 with all 700 particles live and the cursor at 0 means five updates
            // must fire the whole burst.
            burst.Init(1, 700);
            burst.particlecount = 700;
            burst.Reinitialize(ParticleType.FlytrapDeath, 0f, 0);
            burst.current = 0;
            burst.position = new Vector2(640, 600);
            burst.started = true;
            for (int frame = 0; frame < 5; frame++)
                burst.Update(new GameTime(), false, 0f);
            Assert.Equal(700, burst.current);
            // Every particle must lie within 300 of (640, 600). One left at the origin would be
            // about 877 away and fail.
            Assert.All(burst.particle, p => Assert.True(Vector2.Distance(p.getPosition, burst.position) < 300, p.getPosition.ToString()));
        }

        /// <summary>
        /// Places an emitter at (640, 600), starts it and runs the given number of updates with a
        /// default GameTime.
        /// </summary>
        static void Fire(ParticleEmitters emitter, int frames)
        {
            emitter.position = new Vector2(640, 600);
            emitter.started = true;
            for (int frame = 0; frame < frames; frame++)
                emitter.Update(new GameTime(), false, 0f);
        }

        [Fact]
        public void AddParticles_TheAddedBeamAndSplashSlotsFire()
        {
            foreach (ParticleType type in new[] { ParticleType.BigBeam, ParticleType.WaterSplash })
            {
                ParticleEmitters emitter = new ParticleEmitters();
                emitter.Init(1, 70);
                emitter.Reinitialize(type, 0.18f, 0);
                // Init's 70 particles plus 10 added make 80. After 90 updates current must reach
                // 80, so the added particles fire too.
                emitter.AddParticles(10, type, 0.18f, 0);
                Fire(emitter, 90);
                Assert.Equal(80, emitter.current);
            }
        }

        [Fact]
        public void Reinitialize_ABeamBuiltAfterADeathBurstNeitherFallsNorShrinks()
        {
            ParticleEmitters emitter = new ParticleEmitters();
            emitter.Init(1, 70);
            emitter.Reinitialize(ParticleType.FlytrapDeath, 0f, 0);
            // Rebuilding the same emitter as a beam must clear the death burst's settings. After
            // five updates the first particle still moves at (0, -8) and keeps a scale of 0.18.
            emitter.Reinitialize(ParticleType.WaterBeam, 0.18f, 0);
            Fire(emitter, 5);
            Assert.Equal(new Vector2(0f, -8f), emitter.particle[0].velocity);
            Assert.Equal(new Vector2(0.18f, 0.18f), emitter.particle[0].scale);
        }
    }

    public class AnimationTests
    {
        [Fact]
        public void Update_AdvancesAFrameOnlyPastItsSpeedAndDelay()
        {
            // One animation whose first frame sits at (10, 20), with 32 by 40 frames; frame 1 of
            // it is given a delay of 50.
            AnimationSet set = new AnimationSet(2, null);
            set.AddAnimation(new Animation(10, 20, 32, 40, 3, 100f, 1f));
            set.DelayFrame(0, 1, 50f);

            // An elapsed 100 is not past the speed, and 500 with a factor of 0 does not advance
            // the frame either. 101 then moves to frame 1, whose rectangle starts at 10 + 32 = 42.
            set.Update(100f, 1f);
            Assert.Equal(0, set.GetCurrentFrame());
            set.Update(500f, 0f);
            Assert.Equal(0, set.GetCurrentFrame());
            set.Update(101f, 1f);
            Assert.Equal(1, set.GetCurrentFrame());
            Assert.Equal(new Microsoft.Xna.Framework.Rectangle(42, 20, 32, 40), set.GetLocation());

            // Frame 1 waits 100 plus its delay of 50. An update of 120 is not enough, but 60 more
            // makes 180, so elapsed time adds up across updates.
            set.Update(120f, 1f);
            Assert.Equal(1, set.GetCurrentFrame());
            set.Update(60f, 1f);
            Assert.Equal(2, set.GetCurrentFrame());
            Assert.Equal(50f, set.GetFrameDelay(0, 1));
        }

        [Fact]
        public void Update_WrapsAfterTheLastFrameAndCountsTheLoop()
        {
            // The set has room for one animation, so the second AddAnimation is not kept.
            AnimationSet set = new AnimationSet(1, null);
            set.AddAnimation(new Animation(0, 0, 10, 10, 2, 10f, 2f));
            set.AddAnimation(new Animation(0, 0, 10, 10, 2, 10f, 2f));
            // Two updates of 6 step past the last of the two frames and wrap to frame 0, counting
            // one loop.
            set.Update(6f, 1f);
            set.Update(6f, 1f);
            Assert.Equal(0, set.GetCurrentFrame());
            Assert.Equal(1, set.animationArray[0].numLoops);
            Assert.Single(set.animationArray);

            // Frames stepped past either end by hand wrap at the next update.
            set.NextFrame();
            set.NextFrame();
            // Two NextFrame calls from frame 0 go past frame 1, so this update wraps to 0 and
            // counts the second loop.
            set.Update(1f, 1f);
            Assert.Equal(0, set.GetCurrentFrame());
            Assert.Equal(2, set.animationArray[0].numLoops);
            // LowerCurrentFrame from frame 0 goes below the first frame, and the update brings it
            // to the last frame, 1.
            set.LowerCurrentFrame();
            set.Update(1f, 1f);
            Assert.Equal(1, set.GetCurrentFrame());
        }
    }
}
