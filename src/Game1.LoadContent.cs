/*
 * Loads the game's font, screen art, play-field and plant sprites, sounds and music, then builds
 * the objects made from them: the emitters' sprites, the plant and its animations, the inhale
 * cone, the fly and the spare lives. The order matters: the spare-life and plant textures, the
 * plant itself and the full-grow sound instance must all exist before the closing SetupReset,
 * which builds the nine spare lives from them. Music_1 is loaded here for ResetGame to play later.
 * Each asset goes into a Game1 field that the Update, Draw and reset code read.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Flytrap
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// XNA calls this from base.Initialize, after the lists and emitters that it fills exist.
        /// It loads the art, sound and music, and builds the plant and the objects around it.
        /// </summary>
        protected override void LoadContent()
        {
            // The graphics device exists by the time LoadContent runs, so the SpriteBatch can be
            // created from it here.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Content.Load<SpriteFont>("Font");
            // A full-screen rectangle taken from the viewport. The Background built further down
            // uses it.
            viewportRect = new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            // The day and victory texts are drawn white, faded in and out through their alpha.
            m_FontColor = new Color(Color.White, 0);
            m_FontColorBack = new Color(Color.White, 0);

            // Twenty attack spots across the screen, sorted for the BinarySearch in Update.
            m_AttackSpots = new List<float>();
            // Integer math runs before the float is stored. On a 1280-wide screen the spots are 0,
            // 64, 128 and so on up to 1216, so the last spot is 19/20 of the width, not the right
            // edge. Because i rises, the list is already in ascending order.
            for (int i = 0; i < 20; i++)
            {
                m_AttackSpots.Add((GraphicsDevice.Viewport.Width * i) / 20);
            }

            #region Screens
            backgroundTexture = Content.Load<Texture2D>("Textures/Morning");
            backgroundTexture2 = Content.Load<Texture2D>("Textures/Midday");
            backgroundTexture3 = Content.Load<Texture2D>("Textures/Evening");
            backgroundTexture4 = Content.Load<Texture2D>("Textures/Midnight");
            m_TitleTexture = Content.Load<Texture2D>("Textures/Title");
            m_TrialTitleTexture = Content.Load<Texture2D>("Textures/TrialTitle");
            m_NagTexture = Content.Load<Texture2D>("Textures/Nag");
            m_Help1Texture = Content.Load<Texture2D>("Textures/Help1");
            m_Help2Texture = Content.Load<Texture2D>("Textures/Help2");
            m_Help3Texture = Content.Load<Texture2D>("Textures/Help3");
            m_Help4Texture = Content.Load<Texture2D>("Textures/Help4");
            m_PauseTexture = Content.Load<Texture2D>("Textures/Pause");
            m_Menu1Lit = Content.Load<Texture2D>("Textures/Menu1Lit");
            m_Menu2Lit = Content.Load<Texture2D>("Textures/Menu2Lit");
            m_Menu3Lit = Content.Load<Texture2D>("Textures/Menu3Lit");
            m_Menu4Lit = Content.Load<Texture2D>("Textures/Menu4Lit");
            m_FailureTexture = Content.Load<Texture2D>("Textures/Failure");
            m_GotToLevelTexture = Content.Load<Texture2D>("Textures/GotToLevel");
            m_LevelLight = Content.Load<Texture2D>("Textures/LevelLight");
            for (int i = 1; i <= 3; i++)
            {
                // Credits1 lands at index 0, so each list index is the texture number minus one.
                // The victory, day, day-complete and spiral lists follow the same rule.
                m_CreditsTextures.Add(Content.Load<Texture2D>("Textures/Credits" + i));
            }
            for (int i = 1; i <= 2; i++)
            {
                m_VictoryTextures.Add(Content.Load<Texture2D>("Textures/Victory" + i));
            }
            // One day text for each level after level 0, one day-complete text for each day but
            // the last, and one spiral for each day from day 0 (the first level) to the last.
            for (int i = 1; i < waveController.maxLevels; i++)
            {
                // With a maxLevels of 8, for example, this loads Day1 to Day7, and m_DayTexts[k]
                // holds Day(k+1).
                m_DayTexts.Add(Content.Load<Texture2D>("Textures/Day" + i));
            }
            // The counts of 7 and 8 in this loop and the next are fixed. They are not derived from
            // maxLevels.
            for (int i = 1; i <= 7; i++)
            {
                m_DayCompleteTexts.Add(Content.Load<Texture2D>("Textures/DayComplete" + i));
            }
            for (int i = 1; i <= 8; i++)
            {
                m_SpiralTextures.Add(Content.Load<Texture2D>("Textures/Spiral" + i));
            }
            #endregion

            #region Play Field
            enemyOrangeFrog = Content.Load<Texture2D>("Textures/OrangeFrog");
            enemyBlueFrog = Content.Load<Texture2D>("Textures/BlueFrog");
            enemyGreenFrog = Content.Load<Texture2D>("Textures/GreenFrog");
            enemyYellowWasp = Content.Load<Texture2D>("Textures/YellowWasp");
            enemyBlueWasp = Content.Load<Texture2D>("Textures/BlueWasp");
            enemyGreenWasp = Content.Load<Texture2D>("Textures/GreenWasp");
            enemyOrangeCatapillar = Content.Load<Texture2D>("Textures/OrangeCatapillar");
            enemyBlueCatapillar = Content.Load<Texture2D>("Textures/BlueCatapillar");
            enemyGreenCatapillar = Content.Load<Texture2D>("Textures/GreenCatapillar");
            enemyAngryFrog = Content.Load<Texture2D>("Textures/AngryFrog");
            enemyAngryWasp = Content.Load<Texture2D>("Textures/AngryWasp");
            enemyAngryCatapillar = Content.Load<Texture2D>("Textures/AngryCatapillar");
            enemyShadow = Content.Load<Texture2D>("Textures/EnemyShadow");
            enemyShadowCat = Content.Load<Texture2D>("Textures/EnemyShadowCat");

            m_SplashSprite = Content.Load<Texture2D>("Textures/Splash");
            m_CatSplashSprite = Content.Load<Texture2D>("Textures/CatSplash");
            m_RippleSprite = Content.Load<Texture2D>("Textures/Ripple");
            m_WaterBarSprite = Content.Load<Texture2D>("Textures/WaterBar");
            m_BeamSprite = Content.Load<Texture2D>("Textures/Beam");
            m_SuperBeamSprite = Content.Load<Texture2D>("Textures/SuperBeam");
            // One drop-splash texture is shared by every water-beam emitter and by the spray
            // emitter.
            Texture2D dropSplash = Content.Load<Texture2D>("Textures/DropSplash");
            foreach (ParticleEmitters emitter in WaterEmitter)
            {
                emitter.SetSplashSprite = dropSplash;
            }
            WaterSprayEmitter.getSprite = Content.Load<Texture2D>("Textures/Drop");
            WaterSprayEmitter.SetSplashSprite = dropSplash;
            DeathExplosionEmitter.getSprite = Content.Load<Texture2D>("Textures/Burst");
            // Both death emitters draw the same burst texture, so only one copy is loaded.
            DeathExplosionEmitter2.getSprite = DeathExplosionEmitter.getSprite;

            smallFlytrap = Content.Load<Texture2D>("Textures/ExtraLife");
            m_XtraLifeShriveled = Content.Load<Texture2D>("Textures/ExtraLifeShriveled");
            m_XtraLifeFullGrowLight = Content.Load<Texture2D>("Textures/FullGrowLight");
            // The 59 by 70 frame matches the width and height that SetupReset gives each spare
            // life.
            m_XtraLifeAnimationSet = new AnimationSet(1, m_XtraLifeFullGrowLight);
            m_XtraLifeAnimationSet.AddAnimation(new Animation(0, 0, 59, 70, 4, 200.0f, 1.0f));
            m_FlytrapShadow = Content.Load<Texture2D>("Textures/FlytrapShadow");
            eyeTexture = Content.Load<Texture2D>("Textures/EyeBar");
            eyeTexture2 = Content.Load<Texture2D>("Textures/EyeBar2");
            // The first bar is full at 34 enemies still to come; the second takes the rest.
            eyeWidth = eyeTexture.Width / 34f;
            stencilTestTexture = Content.Load<Texture2D>("Textures/StencilTest");
            // The background is built from the stencil-test texture and the full-screen rectangle
            // made above.
            background = new Background(stencilTestTexture, viewportRect);
            #endregion

            #region Flytrap
            // The sheet holds twelve rows of four 212 by 165 frames, one row per animation.
            flytrapAvatar = new PlayerObject(Content.Load<Texture2D>("Textures/Flytrap"), flytrapMaxVelocity);
            // The width and height set below match one frame of the sheet. The start position
            // below and the centring in ResetGame both rely on them.
            flytrapAvatar.sprite4 = Content.Load<Texture2D>("Textures/FlytrapWatered");
            flytrapAvatar.width = 212;
            flytrapAvatar.height = 165;
            // Each animation reads one row, starting at Y = 165 times the row number, so row 11
            // starts at 1815.
            Animation moveLeft = new Animation(0, 0, 212, 165, 4, 200.0f, 1.0f);
            Animation slideLeft = new Animation(0, 165, 212, 165, 4, 200.0f, 1.0f);
            Animation moveRight = new Animation(0, 165 * 2, 212, 165, 4, 200.0f, 1.0f);
            Animation slideRight = new Animation(0, 165 * 3, 212, 165, 4, 200.0f, 1.0f);
            Animation idle = new Animation(0, 165 * 4, 212, 165, 4, 200.0f, 1.0f);
            Animation idleInhale = new Animation(0, 165 * 5, 212, 165, 4, 200.0f, 1.0f);
            Animation moveRightInhale = new Animation(0, 165 * 6, 212, 165, 4, 200.0f, 1.0f);
            Animation moveLeftInhale = new Animation(0, 165 * 7, 212, 165, 4, 200.0f, 1.0f);
            Animation slideLeftInhale = new Animation(0, 165 * 8, 212, 165, 4, 200.0f, 1.0f);
            Animation slideRightInhale = new Animation(0, 165 * 9, 212, 165, 4, 200.0f, 1.0f);
            Animation dying = new Animation(0, 165 * 10, 212, 165, 4, 200.0f, 1.0f);
            Animation regrowing = new Animation(0, 165 * 11, 212, 165, 4, 200.0f, 1.0f);
            // The twelve AddAnimation calls follow the sheet's row order. SetupReset and ResetGame
            // select index 0, the first one added here.
            flytrapAvatar.animationSet.AddAnimation(moveLeft);
            flytrapAvatar.animationSet.AddAnimation(slideLeft);
            flytrapAvatar.animationSet.AddAnimation(moveRight);
            flytrapAvatar.animationSet.AddAnimation(slideRight);
            flytrapAvatar.animationSet.AddAnimation(idle);
            flytrapAvatar.animationSet.AddAnimation(idleInhale);
            flytrapAvatar.animationSet.AddAnimation(moveRightInhale);
            flytrapAvatar.animationSet.AddAnimation(moveLeftInhale);
            flytrapAvatar.animationSet.AddAnimation(slideLeftInhale);
            flytrapAvatar.animationSet.AddAnimation(slideRightInhale);
            flytrapAvatar.animationSet.AddAnimation(dying);
            flytrapAvatar.animationSet.AddAnimation(regrowing);
            // The position below works out to X = 640 − 106 = 534 and Y = 720 − 20 − 70 − 165 =
            // 465 on a 1280 by 720 screen. The 70 matches the spare-life height set in SetupReset.
            flytrapAvatar.alive = true;
            // Centred at the foot of the screen, standing on the row of spare lives.
            flytrapAvatar.getPosition = new Vector2(GraphicsDevice.Viewport.Width / 2 - flytrapAvatar.width / 2, GraphicsDevice.Viewport.Height - 20 - 70 - flytrapAvatar.height);

            // Each cone has one animation of a single frame that spans the whole texture, so it
            // draws as a still image.
            inhaleConeTop = new GameObject(Content.Load<Texture2D>("Textures/InhaleConeTop"), 0f);
            inhaleConeTop.animationSet.AddAnimation(new Animation(0, 0, inhaleConeTop.width, inhaleConeTop.height, 1, 200.0f, 1.0f));
            inhaleConeBottom = new GameObject(Content.Load<Texture2D>("Textures/InhaleConeBottom"), 0f);
            inhaleConeBottom.animationSet.AddAnimation(new Animation(0, 0, inhaleConeBottom.width, inhaleConeBottom.height, 1, 200.0f, 1.0f));

            // The fly's sheet has three rows of two 100 by 80 frames: flying, inhaled and splashed.
            m_FlyPowerup = new PowerupObject(Content.Load<Texture2D>("Textures/Fly"), 0f);
            // The width and height match one frame, and the three rows start at Y = 0, 80 and 160.
            m_FlyPowerup.width = 100;
            m_FlyPowerup.height = 80;
            m_FlyPowerup.animationSet.AddAnimation(new Animation(0, 0, 100, 80, 2, 200.0f, 1.0f));
            m_FlyPowerup.animationSet.AddAnimation(new Animation(0, 80, 100, 80, 2, 200.0f, 1.0f));
            m_FlyPowerup.animationSet.AddAnimation(new Animation(0, 160, 100, 80, 2, 200.0f, 1.0f));
            #endregion

            #region Sound
            // Five of these effects get no instance below: Splash, FrogGrunt, Stomp, WaspGrunt and
            // CatGrunt.
            SFX_Splash = Content.Load<SoundEffect>("Sounds/Splash");
            SFX_Frog_Grunt = Content.Load<SoundEffect>("Sounds/FrogGrunt");
            SFX_Inhale = Content.Load<SoundEffect>("Sounds/Inhale");
            SFX_Fire = Content.Load<SoundEffect>("Sounds/Fire");
            SFX_Swallow = Content.Load<SoundEffect>("Sounds/Swallow");
            SFX_Stomp = Content.Load<SoundEffect>("Sounds/Stomp");
            SFX_PopLife = Content.Load<SoundEffect>("Sounds/PopLife");
            SFX_PopFlytrap = Content.Load<SoundEffect>("Sounds/PopFlytrap");
            SFX_Wasp_Grunt = Content.Load<SoundEffect>("Sounds/WaspGrunt");
            SFX_Cat_Grunt = Content.Load<SoundEffect>("Sounds/CatGrunt");
            SFX_SuperFire = Content.Load<SoundEffect>("Sounds/SuperFire");
            SFX_LifeGrow = Content.Load<SoundEffect>("Sounds/LifeGrow");
            SFX_Light = Content.Load<SoundEffect>("Sounds/Light");
            SFX_LevelAppear = Content.Load<SoundEffect>("Sounds/LevelAppear");
            SFX_LevelVanish = Content.Load<SoundEffect>("Sounds/LevelVanish");
            SFX_XtraLifeFullGrow = Content.Load<SoundEffect>("Sounds/XtraLifeFullGrow");
            SFX_Bounce = Content.Load<SoundEffect>("Sounds/Bounce");

            // Update starts each of these with Play; none loops, and the fire sound is set to
            // 0.7 each time a beam starts.
            SFXi_Inhale = SFX_Inhale.CreateInstance();
            // Each instance is a single playback slot. Calling Play on one that is already playing
            // does not layer a second copy of the sound.
            SFXi_Fire = SFX_Fire.CreateInstance();
            SFXi_Fire.Volume = 0.7f;
            SFXi_Swallow = SFX_Swallow.CreateInstance();
            SFXi_PopLife = SFX_PopLife.CreateInstance();
            SFXi_PopFlytrap = SFX_PopFlytrap.CreateInstance();
            SFXi_SuperFire = SFX_SuperFire.CreateInstance();
            SFXi_LifeGrow = SFX_LifeGrow.CreateInstance();
            SFXi_Light = SFX_Light.CreateInstance();
            SFXi_LevelAppear = SFX_LevelAppear.CreateInstance();
            SFXi_LevelVanish = SFX_LevelVanish.CreateInstance();
            // SetupReset hands this one instance to every spare life as its FullGrowSound, so all
            // nine share it.
            SFXi_XtraLifeFullGrow = SFX_XtraLifeFullGrow.CreateInstance();
            SFXi_Bounce = SFX_Bounce.CreateInstance();

            // ResetGame passes Music_1 to MediaPlayer.Play unless the state is Play or
            // GameEndLose. The other three songs are only loaded here.
            Music_1 = Content.Load<Song>("Music/Music1");
            Music_2 = Content.Load<Song>("Music/Music2");
            Music_3 = Content.Load<Song>("Music/Music3");
            Music_4 = Content.Load<Song>("Music/Music4");
            #endregion

            // The spare lives must exist before the first Play.
            SetupReset();
        }
    }
}
