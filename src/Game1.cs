/*
 * Sets up the main game object: tuning constants and state fields, the graphics device at 1280 by
 * 720 with multisampling and a stencil buffer, a pixel-space camera and BasicEffect for coloured
 * primitives, and the particle emitters and texture lists. Initialize runs in a set order.
 * ApplyChanges comes first so the viewport has its final size. InitializeTransform then builds the
 * matrices from that viewport. InitializeEffect copies those matrices into the effect.
 * ReInitialize and the list allocations follow, and base.Initialize comes last so the registered
 * components start after all of this exists.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Flytrap
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Game
    {
        #region Game Balance Globals
        const float flytrapDeltaVelocity = .35f;
        const float flytrapMaxVelocity = 10f;
        const float flytrapDropOffVelocity = .575f;


        const int maxWaterSquirts = 15;

        const short MAXWATER = 80;


        const float FLYTRAPWATERPERCENT = 1.0f;

        /// <summary>
        /// All nine extra-life tuning values here, the plain, speed and apparent-speed ones, are
        /// zero.
        /// </summary>
        const float EXTRALIFE1TO3PERCENT = 0f;
        const float EXTRALIFE4TO6PERCENT = 0f;

        const float EXTRALIFE7TO9PERCENT = 0f;




        const float EXTRALIFE1TO3PERCENT_SPEED = 0f;
        const float EXTRALIFE4TO6PERCENT_SPEED = 0f;
        const float EXTRALIFE7TO9PERCENT_SPEED = 0f;

        const float EXTRALIFE1TO3PERCENT_APPARENTSPEED = 0f;
        const float EXTRALIFE4TO6PERCENT_APPARENTSPEED = 0f;
        const float EXTRALIFE7TO9PERCENT_APPARENTSPEED = 0f;

        /// <summary>
        /// While set, an enemy that starts a lunge turns angry. Nothing sets it.
        /// </summary>
        bool IsInsectPossessed;

        #endregion

        #region Global Variables

        Random randNum;

        bool m_DoOnce_FlySpawn = true;

        PlayerIndex CurrentPlayer;
        /// <summary>
        /// White with alpha 0, so this colour starts fully transparent; m_ColorBack starts the same
        /// way, while m_ColorFront starts fully opaque.
        /// </summary>
        Color m_DayColor = new Color(Color.White, 0);



        int m_Difficulty;  //holds number from 0-10, difficulty
        int m_CalculatedDificulty;
        short m_AdditionalDifficulty;

        int m_TotalLivesLost;

        GameState m_MyState;
        MenuState m_MyMenuState;

        ReportingTool m_GameReport = new ReportingTool();
        LevelReport Report = new LevelReport();

        GraphicsDeviceManager graphics;

        int m_PauseTimer;

        Texture2D m_TitleTexture;
        Texture2D m_Help1Texture;
        Texture2D m_Help2Texture;
        Texture2D m_Help3Texture;
        Texture2D m_Help4Texture;
        Texture2D m_FailureTexture;
        List<Texture2D> m_VictoryTextures;
        Texture2D m_MenuTexture;
        Texture2D m_LevelTexture;
        Texture2D m_NumberTexture;
        Texture2D m_PauseTexture;
        List<Texture2D> m_CreditsTextures;


        Texture2D m_NagTexture;
        Texture2D m_TrialTitleTexture;
        Texture2D m_GotToLevelTexture;

        public GamerServicesComponent GamerServices;

        List<Texture2D> m_DayTexts;
        List<Texture2D> m_DayCompleteTexts;
        int m_ControlLagTimer = 0;
        int m_ControlLagTimerPC = 0;
        bool m_IsSliding;

        bool m_FromMenu;


        int m_CreditsIndex;
        int m_VictoryIndex;
        int m_VictoryTimer;
        int m_FailureTimer;

        GameObject m_CloudNumbers;


        TimeSpan m_StartingTime;

        // Memory Globals
        Matrix worldMatrix;
        Matrix viewMatrix;
        Matrix projectionMatrix;
        BasicEffect basicEffect;
        VertexDeclaration vertexPosColDeclaration;
        VertexDeclaration vertexPosTexDeclaration;
        VertexPositionColor[] pointList;
        VertexBuffer vertexBuffer;
        short[] lineListIndices;
        int Timer;
        Color m_FontColor;
        Color m_FontColorBack;
        float m_SpiralRadians;

        bool m_reverseFont;

        SpriteBatch spriteBatch;
        SpriteFont font;

        short m_DayLevel;
        int m_LightMask;

        Texture2D collisionSprite;



        int enemyWaveTimer;
        float m_EnemyTimer = 300f;
        bool doOnce_enemyWave;

        Texture2D backgroundTexture;
        Texture2D backgroundTexture2;
        Texture2D backgroundTexture3;
        Texture2D backgroundTexture4;

        bool m_DoOnce_PlaySong = true;




        List<Texture2D> m_SpiralTextures;

        Texture2D m_LevelLight;
        Texture2D m_Menu1Lit;
        Texture2D m_Menu2Lit;
        Texture2D m_Menu3Lit;
        Texture2D m_Menu4Lit;

        Rectangle viewportRect;

        Texture2D eyeTexture;
        Texture2D eyeTexture2;
        float eyeWidth;

        Texture2D stencilTestTexture;
        Background background;

        PlayerObject flytrapAvatar;
        /// <summary>
        /// The avatar as Draw reads it, with the game's life count handed to it.
        /// </summary>
        PlayerObject FlytrapAvatar
        {
            get
            {
                // Copying playerLives on every read means Draw always sees the current count, and
                // any value written straight to flytrapAvatar.Lives is overwritten on the next
                // read.
                flytrapAvatar.Lives = playerLives;
                return flytrapAvatar;
            }
        }

        List<ExtraLifeObject> extraLives = new List<ExtraLifeObject>();

        List<EnemyObject> enemies = new List<EnemyObject>();
        EnemyWaveController waveController = new EnemyWaveController();

        //enemies
        public int m_EnemyToLifeCount = 0;
        public int m_EnemyToLifeNeeded = 12;



        public int playerLives = 3;
        Texture2D smallFlytrap;

        Texture2D m_FlytrapShadow;
        Texture2D m_XtraLifeShriveled;
        bool doOnce_extraLife;
        bool m_IsEating;

        Texture2D m_Puddle_1;
        Texture2D m_Puddle_2;
        Texture2D m_Puddle_3;
        Texture2D m_Puddle_4;

        double timeSinceLastAttack = 500f;
        double testWaterBeamTimer = 500f;

        Texture2D m_XtraLifeFullGrowLight;
        AnimationSet m_XtraLifeAnimationSet;
        EnemyWave enemyWave;
        int currentEnemyTotal;

        //2D sprites
        Texture2D enemyOrangeFrog;
        Texture2D enemyBlueFrog;
        Texture2D enemyGreenFrog;
        Texture2D enemyYellowWasp;
        Texture2D enemyBlueWasp;
        Texture2D enemyGreenWasp;
        Texture2D enemyOrangeCatapillar;
        Texture2D enemyBlueCatapillar;
        Texture2D enemyGreenCatapillar;
        Texture2D enemyShadow;
        Texture2D enemyShadowCat;
        Texture2D enemyAngryWasp;
        Texture2D enemyAngryCatapillar;
        Texture2D enemyAngryFrog;

        List<float> m_AttackSpots;
        float flytrapXVelocity;
        GameObject[] waterSquirts;

        Vector2 timeDebugDrawPos = new Vector2(0, 20);
        Vector2 timeDebugDrawPos2 = new Vector2(0, 40);

        int timeDebug;
        float timeDebug2;

        float m_ApparentBonus = 0f;

        Texture2D m_SplashSprite;
        Texture2D m_CatSplashSprite;
        Texture2D m_RippleSprite;

        Texture2D m_WaterBarSprite;
        GameObject[] testCurvePts;
        const int maxTestCurvePts = 40;
        bool bIsCharging;
        bool bIsFiring;
        float chargedTime;
        float chargedTimeCap = 1500f;
        const int maxWaterBeams = 3;
        bool m_ChangeHead = true;
        Texture2D uiChargeBarStencil;
        Texture2D uiChargeBar;
        Texture2D uiChargeFill;

        Vector2 uiChargeBarPos;
        Vector2 uiChargeFillPos;

        float chargeYValue = 1024f;

        Texture2D m_BeamSprite;
        Texture2D m_SuperBeamSprite;

        int currWaterBeamIndex;
        bool bChangeWaterBeam = true;
        GameObject inhaleConeTop;
        GameObject inhaleConeBottom;

        /// <summary>
        /// Starts empty; Initialize adds the single emitter it holds and initialises it.
        /// </summary>
        List<ParticleEmitters> WaterEmitter = new List<ParticleEmitters>();
        ParticleEmitters WaterSprayEmitter = new ParticleEmitters();
        ParticleEmitters DeathExplosionEmitter = new ParticleEmitters();
        ParticleEmitters DeathExplosionEmitter2 = new ParticleEmitters();

        PowerupObject m_FlyPowerup;

        int m_LevelsSinceFly = 0;

        int score= 0;
        int points = 40;

        Texture2D StripText;

        SoundEffect SFX_Splash;
        SoundEffect SFX_Frog_Grunt;
        SoundEffect SFX_Inhale;
        SoundEffect SFX_Fire;
        SoundEffect SFX_Swallow;
        SoundEffect SFX_Stomp;
        SoundEffect SFX_PopLife;
        SoundEffect SFX_PopFlytrap;
        SoundEffect SFX_Wasp_Grunt;
        SoundEffect SFX_Cat_Grunt;
        SoundEffect SFX_SuperFire;
        SoundEffect SFX_LifeGrow;
        SoundEffect SFX_Light;
        SoundEffect SFX_LevelAppear;
        SoundEffect SFX_LevelVanish;
        SoundEffect SFX_XtraLifeFullGrow;
        SoundEffect SFX_Bounce;

        SoundEffectInstance SFXi_Inhale;
        SoundEffectInstance SFXi_Fire;
        SoundEffectInstance SFXi_Swallow;
        SoundEffectInstance SFXi_Stomp;
        SoundEffectInstance SFXi_PopLife;
        SoundEffectInstance SFXi_PopFlytrap;
        SoundEffectInstance SFXi_SuperFire;
        SoundEffectInstance SFXi_LifeGrow;
        SoundEffectInstance SFXi_Light;
        SoundEffectInstance SFXi_LevelAppear;
        SoundEffectInstance SFXi_LevelVanish;
        SoundEffectInstance SFXi_XtraLifeFullGrow;
        SoundEffectInstance SFXi_Bounce;

        Song Music_1;
        Song Music_2;
        Song Music_3;
        Song Music_4;

        string ErrorText = "";
        string FPStext = "";

        TimeOfDay m_MyTime = TimeOfDay.Midnight;

        Color m_ColorBack = new Color(Color.White, 0);
        Color m_ColorFront = new Color(Color.White, 255);

        // Keyboard states used to determine key presses
        KeyboardState prevKeyboardState = Keyboard.GetState();
        Vector2 scoreDrawPoint = new Vector2(0.1f, 0.1f);

        /// <summary>
        /// Starts at 3, the same as playerLives, so the two agree before any life is gained or
        /// lost.
        /// </summary>
        short m_OldPLayerLives = 3;


        bool m_playFont = true;
        float m_FontScale = 0.1f;

        float m_MusicVolume = 1f;
        
        bool m_ResumeFromActive;
        float deltaFPSTime;
        #endregion

        public Game1()
        {
            // The manager has to exist before Initialize, because the game creates its graphics
            // device from it before Initialize runs.
            graphics = new GraphicsDeviceManager(this);
            // MonoGame's desktop device takes its stencil bits from the window it is created
            // with, before Initialize, so the stencil test needs them asked for here.
            graphics.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;

            // Adding it to Components is what lets base.Initialize and the per-frame game loop
            // drive it; creating it alone would not.
            GamerServices = new GamerServicesComponent(this);
            Components.Add(GamerServices);

            // Every Content.Load path is resolved relative to this folder.
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            #region Game Context
            // Fixed 1280 by 720 back buffer; the projection below takes its width and height from
            // the viewport this produces.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferMultiSampling = true;
            // Set again next to the size and multisampling so that the single ApplyChanges call
            // below rebuilds the device with all of them together.
            graphics.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;
            // This has to run before InitializeTransform, which reads GraphicsDevice.Viewport;
            // otherwise the projection would be built for the old back-buffer size.
            graphics.ApplyChanges();
            #endregion

            #region Effect and Transform Memory
            // InitializeTransform must come before InitializeEffect, which copies the matrices
            // into the effect at that moment.
            InitializeTransform();
            InitializeEffect();
            vertexPosTexDeclaration = VertexPositionTexture.VertexDeclaration;
            #endregion

            #region Water Particle Init
            // The loop below initialises only the emitters already in the list, so any emitter
            // added later needs its own Init call.
            WaterEmitter.Add(new ParticleEmitters());

            foreach (ParticleEmitters emitter in WaterEmitter)
            {
                emitter.Init(1, 70);
            }

            WaterSprayEmitter.Init(1, 70);
            // The two death-explosion emitters get the same first argument as the water emitters
            // but a second argument ten times larger.
            DeathExplosionEmitter.Init(1, 700);
            DeathExplosionEmitter2.Init(1, 700);


            #endregion

            #region Memory Allocation

            ReInitialize();

            // These lists are created before base.Initialize, which initialises components and
            // then calls LoadContent, so they are not null when content loading begins.
            m_DayTexts = new List<Texture2D>();
            m_DayCompleteTexts = new List<Texture2D>();
            m_CreditsTextures = new List<Texture2D>();
            m_VictoryTextures = new List<Texture2D>();
            m_SpiralTextures = new List<Texture2D>();

            #endregion
            // Kept last so the GamerServices component and content loading start only after the
            // device settings, effect and emitters are in place.
            base.Initialize();
        }

        /// <summary>
        /// Builds the three matrices that map pixel coordinates straight onto the screen for
        /// primitives drawn through basicEffect.
        /// </summary>
        void InitializeTransform()
        {
            // A zero translation is the identity, so vertices stay in the pixel coordinates they
            // were given.
            worldMatrix = Matrix.CreateTranslation(0, 0, 0);

            // The camera sits one unit in front of the origin and looks back at it with +Y up, so
            // a vertex at z 0 is one unit away, exactly on the near plane of 1 below; a vertex
            // with z greater than 0 would be clipped.
            viewMatrix = Matrix.CreateLookAt(
                new Vector3(0.0f, 0.0f, 1f),
                Vector3.Zero,
                Vector3.Up
                );

            // The bottom edge is set to the viewport height and the top edge to 0, so y grows
            // downward just as in SpriteBatch. With a 1280 by 720 viewport, a vertex at (640, 360)
            // lands at the screen centre and one at (0, 0) at the top-left corner.
            projectionMatrix = Matrix.CreateOrthographicOffCenter(
                0,
                GraphicsDevice.Viewport.Width,
                GraphicsDevice.Viewport.Height,
                0,
                1,
                1000.0f);
        }

        /// <summary>
        /// Creates the effect used for coloured primitives. It depends on the matrices from
        /// InitializeTransform, so it must be called after that method.
        /// </summary>
        void InitializeEffect()
        {
            vertexPosColDeclaration = VertexPositionColor.VertexDeclaration;

            // BasicEffect is tied to GraphicsDevice, so this can only run once the device exists,
            // which is true by the time Initialize runs.
            basicEffect = new BasicEffect(GraphicsDevice);
            // Vertex colour is enabled so the effect takes each VertexPositionColor's colour
            // instead of a single diffuse colour.
            basicEffect.VertexColorEnabled = true;
            // Matrix is a struct, so the effect keeps its own copies: reassigning worldMatrix,
            // viewMatrix or projectionMatrix later changes nothing on screen until the new values
            // are assigned to the effect again.
            basicEffect.World = worldMatrix;
            basicEffect.View = viewMatrix;
            basicEffect.Projection = projectionMatrix;
        }

       
    }
}
