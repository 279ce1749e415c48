/*
 * Models one enemy, a frog, wasp or caterpillar in three colours each, and moves it one update at
 * a time. UpdateIdleFrog switches first on the type and then on the active animation slot (0
 * advancing, 1 splashed, 2 inhaled, 3 attacking, 4 after the attack). In each slot it sets a
 * velocity and a lift, then moves through the getPosition setter, which clamps X and recomputes
 * the nearest of 20 lanes and the facing. KnockItUpANotch escalates the enemy into faster movement
 * and different lane behaviour. The animation-changed handler resets flags and stun timings
 * whenever the slot changes. SetupAnimations has to run before any update, because the updates
 * read the slots it adds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;

namespace Flytrap
{
    /// <summary>
    /// Each instance keeps its own seeded Random, lane table and escalation state. Two enemies
    /// built with the same seed and type therefore make the same random choices when their methods
    /// are called in the same order.
    /// </summary>
    class EnemyObject : GameObject
    {
        /// <summary>
        /// Effective draw scale after getScale has applied the per-type multiplier and clamp;
        /// Reinitialize writes it directly. Many update steps multiply pixel distances by it, so
        /// the same frame table moves a larger enemy farther per update.
        /// </summary>
        float scale = 0f;

        /// <summary>
        /// Only Y is read. The splash state (slot 1) adds a small amount to it each update and
        /// moves the enemy by it after clamping to [-10, 0]. So only a negative value set from
        /// outside moves the enemy, and that movement is upward; the per-update increase brings it
        /// back to zero.
        /// </summary>
        public Vector2 collisionVector = new Vector2(0f, 0f);
        /// <summary>
        /// Per-update step used while inhaled (slot 2) and on most attack frames (slot 3). With the
        /// default (0, 1) the enemy drifts one pixel down the screen per update.
        /// </summary>
        public Vector2 inhaleVector = new Vector2(0f, 1f);
        /// <summary>
        /// Frame size captured from the base object in the constructor and again in Reinitialize.
        /// The caterpillar updates set height to 210 on every live update, which does not change
        /// these copies.
        /// </summary>
        public int startingHeight;
        public int startingWidth;
        /// <summary>
        /// Each type adds a fixed amount per update in some slots and clamps the result to its own
        /// range. The caterpillar splash state compares it with the thresholds 3, -3 and -7 to
        /// leave or step frames. A value lowered from outside therefore keeps a caterpillar
        /// splashed for longer.
        /// </summary>
        public float momentum = 5f;
        /// <summary>
        /// Set when slot 1 begins, and by caterpillars once their splash reaches frame 3. Cleared
        /// by the handler when slot 0 or 4 begins and at the start of every caterpillar slot-1
        /// update.
        /// </summary>
        public bool isSplashed = false;
        public bool inhaled;
        public SoundEffectInstance splash;
        public SoundEffectInstance grunt;
        public SoundEffectInstance stomp;
        /// <summary>
        /// Guards the grunt so that it plays once per splash. Frogs and wasps set it in the slot-1
        /// handler, and caterpillars set it from their own splash frames. The handler clears it
        /// when slot 2, 0 or 4 begins.
        /// </summary>
        bool playedOnce = false;
        /// <summary>
        /// Base added to the random first frame of slot 0 that SetupAnimations picks for frogs and
        /// caterpillars.
        /// </summary>
        int m_StartingFrame;
        public float xScaleMod = 0f;
        float m_enemySpeed = 1f;
        /// <summary>
        /// Layer depth recomputed by each state. Splashed enemies sit just under 0.9, inhaled ones
        /// at 0.35 and swallowed ones at 1.
        /// </summary>
        public float drawLayer = 0.9f;
        /// <summary>
        /// When true, every type skips its state machine and runs the swallowed branch instead.
        /// That branch sinks the enemy 2.8 px per update and shrinks maskedWindow.
        /// </summary>
        public bool swallowed = false;
        /// <summary>
        /// Copy of the current animation rectangle, refreshed at the top of each live, unswallowed
        /// update. The swallowed branch no longer refreshes it, so from then on its height only
        /// falls, 4 px per update from the last captured value.
        /// </summary>
        public Rectangle maskedWindow;
        /// <summary>
        /// Vertical lift in pixels above position. GetStingerPoint and GetSplashPoint subtract it,
        /// and GetSplashPoint treats a frog as grounded only when the lift is 0 or less.
        /// </summary>
        public float hopOffset = 0f;
        /// <summary>
        /// Random value in [-20, 99], drawn once in SetupAnimations. The handler adds it to the
        /// stun timing it restores whenever slot 0 or 4 begins.
        /// </summary>
        int m_StunVariance;
        public Texture2D shadowSprite;
        public Texture2D angrySprite;
        /// <summary>
        /// While true, the getPosition setter leaves Direction unchanged. Many paths clear it: the
        /// splash state, the end of slots 3 and 4, a respawn at the bottom, and the slot-4 end
        /// counter passing 5.
        /// </summary>
        public bool isAttacking = false;
        /// <summary>
        /// Cleared together with isAttacking whenever a slot-0 update respawns the enemy at the top
        /// of its lane.
        /// </summary>
        public bool doOnce_Attack = false;
        public GameObject attackTarget;
        /// <summary>
        /// Viewport copied in the constructor. Its Width feeds the X clamp, the lane table and the
        /// respawn X; its Height feeds the layer maths, the bottom tests, UpdateWasp and minY.
        /// </summary>
        Viewport m_Screen = new Viewport();
        /// <summary>
        /// Top bound for Y in most states. The constructor sets it to 8.5/36 of the screen height,
        /// and respawns place the enemy here.
        /// </summary>
        public float minY = 200f;
        /// <summary>
        /// Seeded in the constructor. It drives the start frames, the stun variance, the signs of
        /// the lane steps and the orange frog's random flips.
        /// </summary>
        Random m_randNum;
        float m_MaxOffset = 0f;
        int m_TargetAttackSpot = -1;

        /// <summary>
        /// Cleared at the start of approach and attack updates for the blue and green frogs.
        /// Nothing in this class sets it to true.
        /// </summary>
        public bool TooHigh
        {
            get { return m_TooHigh; }
            set { m_TooHigh = value; }
        }

        /// <summary>
        /// Highest hopOffset seen in slot 3 by the orange frog and the wasps. The value persists
        /// across attacks until Reinitialize sets it back to 0.
        /// </summary>
        public float MaxOffset
        {
            get { return m_MaxOffset; }
            set { m_MaxOffset = value; }
        }
        public int TargetAttackSpot
        {
            get { return m_TargetAttackSpot; }
            set { m_TargetAttackSpot = value; }
        }


        /// <summary>
        /// Multiplier on the forward (Y) speed of slot 0 for every type. A value of 2 doubles how
        /// fast the enemy advances down the screen; sideways steps do not use it.
        /// </summary>
        public float EnemySpeed
        {
            get { return m_enemySpeed; }
            set { m_enemySpeed = value; }
        }
        
        /// <summary>
        /// True for the three green types. UpdateWasp uses this together with IsBig to give green
        /// and blue wasps the slower 30-update rhythm.
        /// </summary>
        public bool IsSmall()
        {
            return(m_myType == EnemyType.greenCatapillar || m_myType == EnemyType.greenFrog || m_myType == EnemyType.greenWasp);
        }

        /// <summary>
        /// True for the three blue types. The handler uses it to give only the blue frog its stun
        /// timing, and SetupAnimations uses it to leave the blue caterpillar's slot-1 frame 3 at
        /// its default timing.
        /// </summary>
        public bool IsBig()
        {
            return (m_myType == EnemyType.blueCatapillar || m_myType == EnemyType.blueFrog || m_myType == EnemyType.blueWasp);
        }

        /// <summary>
        /// These three tests group the named types by body shape. DelaySplash, ResetDelaySplash,
        /// GetSplashPoint and the handler pick their frame or point by these groups.
        /// </summary>
        public bool IsFrog()
        {
            return (m_myType == EnemyType.greenFrog || m_myType == EnemyType.blueFrog || m_myType == EnemyType.orangeFrog);
        }

        public bool IsWasp()
        {
            return(m_myType == EnemyType.greenWasp || m_myType == EnemyType.yellowWasp || m_myType == EnemyType.blueWasp);
        }

        public bool IsCatapillar()
        {
            return (m_myType == EnemyType.blueCatapillar || m_myType == EnemyType.orangeCatapillar || m_myType == EnemyType.greenCatapillar);
        }

        /// <summary>
        /// Returns true on the update ticks where a wasp may act. It always returns false once the
        /// enemy is in the bottom tenth of the screen: with a height of 480, Y above 432 is blocked.
        /// </summary>
        public bool UpdateWasp()
        {
            // Integer division sets the bound. A height of 601 gives 5409 / 10 = 540, not 540.9,
            // so a wasp at Y 540.5 is already blocked.
            if (getPosition.Y > ((m_Screen.Height * 9) / 10))
            {
                return false;
            }
            if (IsSmall() || IsBig())
            {
                // Integer division makes this true only for multiples of 30: a counter of 61 gives
                // 2 × 30 = 60, which is not 61. The counter advances only in the wasp updates, so
                // a type that never runs them keeps 0, which passes.
                return (m_BobCounter / 30) * 30 == m_BobCounter;
            }
            
            // Reached by the yellow wasp and the orange frog and caterpillar. The multiple-of-10
            // test passes three times as often as the 30-update rhythm above.
            return (m_BobCounter / 10) * 10 == m_BobCounter;
        }
        
        

        /// <summary>
        /// Point near the front of a wasp. It lies half the scaled width ahead in the facing
        /// direction, pulled back 40 px, and half the scaled height below position, minus the lift
        /// and another 10 px. Non-wasps get (0, 0), unlike the (-1, -1) that GetSplashPoint uses.
        /// </summary>
        public Vector2 GetStingerPoint()
        {
            if (IsWasp())
            {
                // width / 2 is integer division, because width is integral. With X 400, width 101,
                // scale 0.5 and Direction 1 the result is 400 + 25 - 40 = 385; with Direction -1
                // it is 400 - 25 + 40 = 415.
                return new Vector2((getPosition.X + (((width / 2) * getScale) * Direction)) - 40 * Direction, getPosition.Y + (height / 2 * getScale) - hopOffset - 10);
            }
            return new Vector2(0, 0);
        }

        /// <summary>
        /// (-1, -1) stands for no splash point: wasps always get it, frogs get it while lifted, and
        /// any type outside the three groups gets it. For frogs and caterpillars the point is at
        /// position.X, half the scaled height below position and raised by hopOffset.
        /// </summary>
        public Vector2 GetSplashPoint()
        {
            if (IsWasp())
            {
                return new Vector2(-1, -1);
            }

            if (IsCatapillar())
            {
                // Both branches return the same point; the call only cycles m_SplashAlternate. A
                // call that finds it true clears it, and the fourth call after that sets it again.
                // Across calls it is therefore true one time in five.
                if(m_SplashAlternate)
                {
                    m_SplashAlternate = false;
                    m_SplashAlternateTimer = 0;
                    return new Vector2(position.X, (position.Y - hopOffset + (height / 2 * getScale)));
                }
                else
                {
                    m_SplashAlternateTimer++;
                    if(m_SplashAlternateTimer >=4)
                    {
                        m_SplashAlternate = true;
                    }
                    return new Vector2(position.X, (position.Y - hopOffset + (height / 2 * getScale)));
                }
                
            }

            if (IsFrog())
            {
                // A lift of 0 or less counts as on the ground. The point is then 20 px above the
                // caterpillar-style point: with Y 300, height 200, scale 0.5 and no lift, 300 + 50
                // - 20 = 330.
                if (hopOffset <= 0)
                {
                    return new Vector2(position.X, (position.Y - hopOffset + (height / 2 * getScale)) - 20f);
                }
                return new Vector2(-1, -1);
                
            }

            return new Vector2(-1, -1);
        }

        public EnemyType GetEnemyType
        {
            get { return m_myType; }
            set { m_myType = value; }
        }

        /// <summary>
        /// The setter multiplies the given value by a per-type factor and clamps it, so reading
        /// back rarely returns what was written. A blue frog given 0.3 reads 0.54. An orange
        /// caterpillar given 0.1 reads 0.3, because 0.17 is below its minimum.
        /// </summary>
        public float getScale
        {
            get
            {
                return scale;
            }
            set
            {

                // The raw value is stored before the switch, so a type not listed below keeps it
                // unscaled and unclamped. The result depends on m_myType at the moment of the
                // write, not on later type changes.
                scale = value;
                switch (m_myType)
                {
                    case EnemyType.orangeFrog:
                        scale = value * 1.1f;
                        scale = MathHelper.Clamp(scale, 0.05f, 0.925f);
                        break;
                    case EnemyType.yellowWasp:
                        scale = value * 0.9f;
                        scale = MathHelper.Clamp(scale, 0.05f, 0.925f);
                        break;
                    case EnemyType.greenWasp:
                        scale = value * 0.5f;
                        scale = MathHelper.Clamp(scale, 0.05f, 0.925f);
                        break;
                    case EnemyType.greenFrog:
                        scale = value * 0.7f;
                        scale = MathHelper.Clamp(scale, 0.05f, 0.925f);
                        break;
                    case EnemyType.blueFrog:
                        scale = value * 1.8f;
                        scale = MathHelper.Clamp(scale, 0.1f, 1.85f);
                        break;
                    case EnemyType.blueWasp:
                        scale = value * 1.4f;
                        scale = MathHelper.Clamp(scale, 0.1f, 1.55f);
                        break;
                    case EnemyType.greenCatapillar:
                        scale = value * 1.0f;
                        scale = MathHelper.Clamp(scale, 0.05f, 0.925f);
                        break;
                    case EnemyType.orangeCatapillar:
                        scale = value * 1.7f;
                        scale = MathHelper.Clamp(scale, 0.3f, 1.6f);
                        break;
                    case EnemyType.blueCatapillar:
                        // Blue caterpillar has the largest factor: 0.5 becomes 1.25, while 1.0
                        // gives 2.5 and is held at the 2.0 cap.
                        scale = value * 2.5f;
                        scale = MathHelper.Clamp(scale, 0.5f, 2.0f);
                        break;

                    default:
                        break;

                }
            }
        }
        /// <summary>
        /// Read by getScale and by every type test. Changing it through GetEnemyType does not rerun
        /// SetupAnimations or rescale, so both must be redone by the caller if the slots or size
        /// should follow.
        /// </summary>
        EnemyType m_myType;

        /// <summary>
        /// The setter is the only path here that keeps X on screen and keeps the nearest lane and
        /// the facing in step with movement. Direct writes to position, as done for the Y clamps,
        /// bypass all three.
        /// </summary>
        public override Vector2 getPosition
        {
            get
            {
                // Returns a copy, so getPosition += v reads this value, adds to it and then
                // assigns the sum through the setter below.
                return new Vector2(position.X, position.Y);
            }
            set
            {
                float OldX = this.position.X;
                this.position = value;
                // X is kept between 10% and 90% of the screen width, e.g. 80 to 720 for width 800.
                // For ordinary widths this keeps X between the first and last lane, so both
                // neighbours read below exist.
                position.X = MathHelper.Clamp(position.X, 0.1f * m_Screen.Width, 0.9f * m_Screen.Width);
                // The lane table is built in ascending order, which BinarySearch requires. A
                // non-negative result means X sits exactly on a lane.
                int xindex = m_AttackSpots.BinarySearch(this.position.X);
                if (xindex >= 0)
                {
                    this.ClosestAttackSpace = xindex;
                }
                else if (xindex < 0)
                {
                    // A miss returns the bitwise complement of the insertion index; negating it
                    // and subtracting one recovers that index. With width 800 and X 95 the result
                    // is -4, which becomes 3; lanes at 80 and 120 are 15 and 25 away, so lane 2 is
                    // chosen.
                    xindex *= -1;
                    xindex--;
                    float distNext = m_AttackSpots[xindex] - this.position.X;
                    float distPrev = this.position.X - m_AttackSpots[xindex - 1];
                    // If X lies exactly midway between two lanes, neither branch runs and
                    // ClosestAttackSpace keeps its previous value.
                    if (distNext > distPrev)
                    {
                        this.ClosestAttackSpace = xindex - 1;
                    }
                    else if (distNext < distPrev)
                    {
                        this.ClosestAttackSpace = xindex;
                    }
                }
                // Direction follows the change in the clamped X and is frozen while attacking. An
                // unchanged X, including one held at the clamp edge, leaves Direction as it was.
                if (OldX < this.position.X && !isAttacking)
                {
                    this.Direction = 1;
                }
                if (OldX > this.position.X && !isAttacking)
                {
                    this.Direction = -1;
                }

            }
        }

        /// <summary>
        /// Set by the first KnockItUpANotch call; this class never sets it back to false, and
        /// Reinitialize leaves it alone. Several states read it to move faster or to switch from
        /// patrolling to chasing.
        /// </summary>
        public bool isCrazy = false;
        /// <summary>
        /// Anchor lane for patrols, clamped to 3..17 whenever it is set. The yellow wasp treats 0
        /// as not yet set.
        /// </summary>
        byte m_OldAttackSpace = 0;
        /// <summary>
        /// Signed lane step. It is ±1 for most types, ±(m_NumCRAZY + 1) for a crazy yellow wasp on
        /// its decision ticks, and 0 once a green caterpillar is in the player's lane.
        /// </summary>
        short m_CrazyLaneHop = 0;
        /// <summary>
        /// Step direction chosen when the patrol was anchored. Before escalation, the patrol code
        /// turns a reversed step back to this direction once the enemy is back at its anchor.
        /// </summary>
        short m_OldCrazylaneHop = 0;
        /// <summary>
        /// +1 after moving right and -1 after moving left. The wasps add it to ClosestAttackSpace
        /// to look one lane ahead, and GetStingerPoint uses it to pick the front.
        /// </summary>
        public short Direction = 1;
        /// <summary>
        /// Cycled by GetSplashPoint for caterpillars; it starts true.
        /// </summary>
        public bool m_SplashAlternate = true;
        short m_SplashAlternateTimer = 0;
        /// <summary>
        /// Wasp update counter. It runs up to 360 and then wraps to 0, giving a cycle of 361
        /// values. It drives the hover wave, the decision ticks every 60 counts and the rhythm in
        /// UpdateWasp.
        /// </summary>
        short m_BobCounter = 0;
        /// <summary>
        /// Cleared on every yellow-wasp slot-0 update.
        /// </summary>
        public bool IsTargettingFlytrap = false;

        /// <summary>
        /// Twenty lane X positions, i × width / 20 in integer pixels; width 800 gives 0, 40, … 760.
        /// Respawns use the same formula, so a respawned enemy lands exactly on its lane.
        /// </summary>
        List<float> m_AttackSpots;


        /// <summary>
        /// Builds the enemy but not its animations. SetupAnimations has to be called before the
        /// first update, because the update reads slots 1 to 4 of animationSet by index.
        /// </summary>
        public EnemyObject(Texture2D loadedTexture,Texture2D loadedShadowTexture, float maxVel, int randomSeed, EnemyType myType, Viewport screen)
            : base(loadedTexture, maxVel)
        {
            // Captures the frame size as the base constructor left it.
            startingHeight = height;
            startingWidth = width;
            // getScale reads m_myType, which is assigned a few lines below. This call therefore
            // scales by the field's default enum value, not by myType.
            getScale = 0.3f;
            shadowSprite = loadedShadowTexture;
            // Every slot change of animationSet now reaches the handler at the end of the class,
            // which restores stun timings and clears flags.
            animationSet.AnimationChanged += new AnimationChangedHandler( animationSet_AnimationChanged );
            alive = true;
            // A fixed seed makes this enemy's sequence of random choices repeatable for that seed.
            m_randNum = new Random(randomSeed);
            m_myType = myType;
            m_Screen = screen;
            // The integer height times 8.5f is float arithmetic, so a height of 480 gives about
            // 113.33 with no rounding.
            minY = (screen.Height * 8.5f) / 36f;

            m_AttackSpots = new List<float>();
            // Integer maths per lane: width 810 gives 0, 40, 81, 121 …, so lane spacing can differ
            // by a pixel.
            for (int i = 0; i < 20; i++)
            {
                m_AttackSpots.Add((m_Screen.Width * i) / 20);
            }


        }

        /// <summary>
        /// Brings a reused enemy back: alive again, frame size re-read and MaxOffset cleared.
        /// isCrazy, m_NumCRAZY, the lane anchor and the sound flags keep the values they had.
        /// </summary>
        public override void Reinitialize()
        {
            base.Reinitialize();
            // Writes the field directly, skipping the per-type multiplier and clamp in getScale,
            // so every type restarts at 0.5.
            scale = 0.5f;
            startingHeight = height;
            startingWidth = width;
            alive = true;
            MaxOffset = 0f;
        }

        /// <summary>
        /// Adds five animations per type in a fixed order, so their indices become the slots that
        /// UpdateIdleFrog and the handler switch on. It then sets per-frame timings with
        /// DelayFrame(slot, frame, value). width and height must hold one frame's size when it
        /// runs.
        /// </summary>
        public void SetupAnimations()
        {

            switch (m_myType)
            {
                case EnemyType.orangeFrog:

                case EnemyType.blueFrog:

                case EnemyType.greenFrog:

                    // Frogs build slots 0 and 3 from the same row and frame count, and slot 4
                    // starts seven frame widths into that row.
                    Animation idle = new Animation(0, 0, width, height, 9, 200, 1.0f);
                    Animation lunge = new Animation(0, height, width, height, 3, 200, 1.0f);
                    Animation blink = new Animation(0, height * 2, width, height, 2, 200, 1.0f);
                    Animation tongueSplash = new Animation(0, 0, width, height, 9, 200, 1.0f);
                    Animation splashEnd = new Animation(width * 7, 0, width, height, 2, 200, 1.0f);


                    animationSet.AddAnimation(idle);
                    animationSet.AddAnimation(lunge);
                    animationSet.AddAnimation(blink);
                    animationSet.AddAnimation(tongueSplash);
                    animationSet.AddAnimation(splashEnd);


                    // The orange frog gets its own slot-0 timings and a 2800 value on stun frame
                    // (1, 1); blue and green frogs get 1800 there. All frogs give frames 0 and 1
                    // of slot 3 a value of -200.
                    if (m_myType == EnemyType.orangeFrog)
                    {
                        animationSet.DelayFrame(1, 1, 2800);
                        animationSet.DelayFrame(0, 3, 25);
                        animationSet.DelayFrame(0, 4, 50);
                        animationSet.DelayFrame(0, 5, 600);
                        animationSet.DelayFrame(0, 6, 200);
                        animationSet.DelayFrame(0, 7, 50);
                        animationSet.DelayFrame(3, 0, -200);
                        animationSet.DelayFrame(3, 1, -200);
                        animationSet.DelayFrame(3, 3, 650);
                        animationSet.DelayFrame(3, 4, 900);
                        animationSet.DelayFrame(3, 5, 800);
                        animationSet.DelayFrame(3, 6, 200);
                        animationSet.DelayFrame(3, 7, 200);
                        animationSet.DelayFrame(3, 8, 200);
                        animationSet.DelayFrame(4, 0, 300);
                        animationSet.DelayFrame(4, 1, 300);
                    }
                    else
                    {
                        animationSet.DelayFrame(1, 1, 1800);
                        animationSet.DelayFrame(0, 2, 350);
                        animationSet.DelayFrame(0, 3, 225);
                        animationSet.DelayFrame(0, 4, 400);
                        animationSet.DelayFrame(0, 5, 400);
                        animationSet.DelayFrame(0, 6, 400);
                        animationSet.DelayFrame(0, 7, 75);
                        animationSet.DelayFrame(0, 8, 150);
                        animationSet.DelayFrame(3, 0, -200);
                        animationSet.DelayFrame(3, 1, -200);
                        animationSet.DelayFrame(3, 3, 650);
                        animationSet.DelayFrame(3, 4, 900);
                        animationSet.DelayFrame(3, 5, 800);
                        animationSet.DelayFrame(3, 6, 200);
                        animationSet.DelayFrame(3, 7, 200);
                        animationSet.DelayFrame(3, 8, 200);
                        animationSet.DelayFrame(4, 0, 300);
                        animationSet.DelayFrame(4, 1, 300);
                    }
                    
                    // Random first frame 0..8 (plus m_StartingFrame), so frogs built at the same
                    // moment start at different points of the hop cycle.
                    animationSet.animationArray[0].currentFrame = m_StartingFrame + m_randNum.Next(0, 9);
                    break;

                case EnemyType.yellowWasp:

                case EnemyType.blueWasp:

                case EnemyType.greenWasp:

                    // Wasp slots 2 to 4 use a 276-pixel frame height in place of height.
                    Animation wasp_f_idle = new Animation(0, 0, width, height, 4, 50, 1.0f);
                    Animation wasp_f_attack = new Animation(0, height, width, height, 3, 200, 1.0f);
                    Animation wasp_f_disregard = new Animation(0, (height * 2) + 276, width, 276, 2, 200, 1.0f);
                    Animation wasp_f_inhale = new Animation(0, (height * 2), width, 276, 4, 200, 1.0f);
                    Animation wasp_f_suck = new Animation(width * 2, (height * 2), width, 276, 1, 1000, 1.0f);


                    animationSet.AddAnimation(wasp_f_idle);
                    animationSet.AddAnimation(wasp_f_attack);
                    animationSet.AddAnimation(wasp_f_disregard);
                    animationSet.AddAnimation(wasp_f_inhale);
                    animationSet.AddAnimation(wasp_f_suck);
                    animationSet.DelayFrame(1, 1, 1200);
                    animationSet.DelayFrame(3, 0, 240);
                    animationSet.DelayFrame(3, 1, 220);
                    animationSet.DelayFrame(3, 2, 220);
                    animationSet.DelayFrame(3, 3, 220);
                    // Only the blue wasp changes the first frame of slot 4.
                    if (m_myType == EnemyType.blueWasp)
                    {
                        animationSet.DelayFrame(4, 0, -200);
                    }
                    // Next(2) gives 0 or 1, so the starting step is +1 or -1.
                    m_CrazyLaneHop = (short)(1 - m_randNum.Next(2) * 2);
                    break;

                case EnemyType.orangeCatapillar:


                case EnemyType.blueCatapillar:

                case EnemyType.greenCatapillar:

                    // Caterpillars have six frames in both slot 0 and slot 1.
                    Animation catapillar_idle = new Animation(0, 0, width, height, 6, 25, 1.0f);
                    Animation catapillar_attack = new Animation(0, height, width, height, 6, 200, 1.0f);
                    Animation catapillar_disregard = new Animation(0, height * 3, width, height, 2, 200, 1.0f);
                    Animation catapillar_inhale = new Animation(0, height * 2, width, height, 5, 200, 1.0f);
                    Animation catapillar_suck = new Animation(width * 4, height * 2, width, height, 1, 1000, 1.0f);


                    animationSet.AddAnimation(catapillar_idle);
                    animationSet.AddAnimation(catapillar_attack);
                    animationSet.AddAnimation(catapillar_disregard);
                    animationSet.AddAnimation(catapillar_inhale);
                    animationSet.AddAnimation(catapillar_suck);
                    animationSet.DelayFrame(0, 1, 275);
                    animationSet.DelayFrame(0, 2, 275);
                    animationSet.DelayFrame(0, 3, 275);
                    // Slot-1 frames 1 and 2 get a value of 27500. The caterpillar splash update
                    // moves between these frames itself with NextFrame and LowerCurrentFrame,
                    // depending on momentum.
                    animationSet.DelayFrame(1, 1, 27500);
                    animationSet.DelayFrame(1, 2, 27500);
                    // The blue caterpillar keeps the default timing on slot-1 frame 3, while the
                    // others get 3000. The handler later passes 3000 plus the variance for every
                    // caterpillar.
                    if (!IsBig())
                    {
                        animationSet.DelayFrame(1, 3, 3000);
                    }
                    animationSet.DelayFrame(3, 0, 105);
                    animationSet.DelayFrame(3, 1, 155);
                    animationSet.DelayFrame(3, 2, 155);
                    animationSet.DelayFrame(3, 3, 755);
                    animationSet.DelayFrame(3, 4, -50);
                    // Caterpillars start on frame 0, 1 or 2 (plus m_StartingFrame).
                    animationSet.animationArray[0].currentFrame = m_StartingFrame + m_randNum.Next(0, 3);
                    break;
            }

            // Drawn after the type-specific random calls, so it is the last value this method
            // takes from m_randNum.
            m_StunVariance = m_randNum.Next(-20, 100);
        }

        /// <summary>
        /// Lengthens the stun frame of slot 1: frame 3 for caterpillars, frame 1 for frogs, frame 2
        /// otherwise. It passes delay plus GetFrameDelay for the same frame, so each call builds on
        /// the current value.
        /// </summary>
        public void DelaySplash(float delay)
        {
            if (IsCatapillar())
            {
                animationSet.DelayFrame(1, 3, delay + animationSet.GetFrameDelay(1, 3));
            }
            else if (IsFrog())
            {
                animationSet.DelayFrame(1, 1, delay + animationSet.GetFrameDelay(1, 1));
            }
            else
            {
                animationSet.DelayFrame(1, 2, delay + animationSet.GetFrameDelay(1, 2));
            }
        }
        /// <summary>
        /// Uses the same frame choice as DelaySplash but passes the value as given. The handler
        /// calls it with 1200, 3000, 1800 or 2800 plus m_StunVariance whenever slot 0 or 4 begins.
        /// </summary>
        public void ResetDelaySplash(float delay)
        {
            if (IsCatapillar())
            {
                animationSet.DelayFrame(1, 3, delay);
            }
            else if (IsFrog())
            {
                animationSet.DelayFrame(1, 1, delay);
            }
            else
            {
                animationSet.DelayFrame(1, 2, delay);
            }
        }
        /// <summary>
        /// Returns position itself, not position plus half the frame size. The respawn tests
        /// compare this Y with the screen height.
        /// </summary>
        public override Vector2 GetCenter()
        {
            return new Vector2(getPosition.X, getPosition.Y);
        }

        bool m_TooHigh = false;
        /// <summary>
        /// Counts slot-4 updates in which the lift went below zero before its clamp. Passing 5
        /// clears isAttacking and resets the count. It is shared across all types and is not reset
        /// when slot 4 ends, so counts can carry over to a later attack.
        /// </summary>
        int m_attackEndCounter = 0;
        /// <summary>
        /// Escalation level. Only KnockItUpANotch writes it, raising it only while it is below 1,
        /// so it is 0 or 1. Many speed multipliers and lane widths test it.
        /// </summary>
        byte m_NumCRAZY = 0;
        /// <summary>
        /// One-shot skip: the next KnockItUpANotch call clears it and returns without escalating.
        /// Caterpillars also hold back their grunt while it is set.
        /// </summary>
        public bool IgnoreCrazy = false;

        /// <summary>
        /// Escalates the enemy. The first call anchors the enemy to its lane, picks a random step
        /// and sets isCrazy. The next call raises m_NumCRAZY to 1 and re-anchors. Each call also
        /// gives slot-0 frames new timings, covering more frames once m_NumCRAZY is 1.
        /// </summary>
        public void KnockItUpANotch()
        {
            // The skip consumes the flag before any state changes, so setting it cancels exactly
            // one escalation.
            if (IgnoreCrazy)
            {
                IgnoreCrazy = false;
                return;
            }
            // Only an enemy that is already crazy moves up a level, so the first call never
            // changes m_NumCRAZY and the second call sets it to 1.
            if (isCrazy && m_NumCRAZY < 1)
            {
                m_NumCRAZY++;
            }
            // The anchor is kept three lanes from either end: lane 1 becomes 3 and lane 19 becomes
            // 17.
            if (m_NumCRAZY < 2)
            {
                m_OldAttackSpace = (byte)MathHelper.Clamp((float)this.ClosestAttackSpace, 3, 17);
            }
            else
            {
                m_OldAttackSpace = (byte)MathHelper.Clamp((float)this.ClosestAttackSpace, 4, 16);
            }

            // Only on the first call: Next(2) maps 0 to -1 and 1 stays +1, and that choice is
            // stored as the patrol's original direction. Later calls keep the current step.
            if (!isCrazy)
            {
                m_CrazyLaneHop = (short)m_randNum.Next(2);
                if (m_CrazyLaneHop == 0)
                {
                    m_CrazyLaneHop = -1;
                }
                m_OldCrazylaneHop = m_CrazyLaneHop;
            }
            isCrazy = true;



            // Frogs and wasps: frame 0 of slot 0 gets -200, and frame 1 also gets -200 once
            // m_NumCRAZY is 1. The blue frog also gets -350 on frames 2 and 8, and the orange frog
            // gets -100 on frames 0 to 9, written after the values above.
            if (!(m_myType == EnemyType.orangeCatapillar || m_myType == EnemyType.greenCatapillar || m_myType == EnemyType.blueCatapillar))
            {
                animationSet.DelayFrame(0, 0, -200);
                if (m_NumCRAZY > 0)
                {
                    animationSet.DelayFrame(0, 1, -200);
                }
                if (m_NumCRAZY > 1)
                {
                    animationSet.DelayFrame(0, 2, -200);
                }
                if(m_myType == EnemyType.blueFrog)
                {
                    animationSet.DelayFrame(0, 2, -350);
                    animationSet.DelayFrame(0, 8, -350);
                }

                if (m_myType == EnemyType.orangeFrog)
                {
                    animationSet.DelayFrame(0, 0, -100);
                    animationSet.DelayFrame(0, 1, -100);
                    animationSet.DelayFrame(0, 2, -100);
                    animationSet.DelayFrame(0, 3, -100);
                    animationSet.DelayFrame(0, 4, -100);
                    animationSet.DelayFrame(0, 5, -100);
                    animationSet.DelayFrame(0, 6, -100);
                    animationSet.DelayFrame(0, 7, -100);
                    animationSet.DelayFrame(0, 8, -100);
                    animationSet.DelayFrame(0, 9, -100);
                }
            }
            else
            {
                // Caterpillars get smaller values: -50 on slot-0 frame 1, plus frames 2 and 3 once
                // m_NumCRAZY is 1.
                animationSet.DelayFrame(0, 1, -50);
                if (m_NumCRAZY > 0)
                {
                    animationSet.DelayFrame(0, 2, -50);
                }
                if (m_NumCRAZY > 0)
                {
                    animationSet.DelayFrame(0, 3, -50);
                }
            }



        }

        public Color TestDDAColor = Color.White;

        /// <summary>
        /// Per-frame update for every enemy type, not only frogs. Each case steps the state machine
        /// for the active animation slot, moves the enemy through getPosition, and then lets the
        /// base class advance the animation. playerAttackSpace is the player's lane index, except
        /// for the big enemies, which Update hands the plant's centre X. Branches below compare it
        /// either with ClosestAttackSpace or with getPosition.X.
        /// </summary>
        public void UpdateIdleFrog(float t, float animationSpeed, bool isInhaling, int playerAttackSpace)
        {
            // Each case has the same shape: refresh maskedWindow, run the active slot, move
            // through getPosition, then let base.UpdateIdle advance the animation. Most slots end
            // by testing numLoops and returning to slot 0. An enemy with alive false is not
            // updated at all, not even its animation.
            switch (m_myType)
            {
                // Orange frog: hops forward on frames 3 to 7 of slot 0 and, once crazy, also
                // patrols the lanes around its anchor.
                case EnemyType.orangeFrog:
                    if (alive && !swallowed)
                    {
                        // Refreshed on every live, unswallowed update, so the swallowed branch
                        // starts from the rectangle of the last normal update.
                        maskedWindow = animationSet.GetLocation();

                        if (animationSet.getActiveAnimation == 0)
                        {
                            // A frog lower on screen gets a smaller layer: Y 120 of 480 gives
                            // 0.455, and Y 360 gives 0.305.
                            drawLayer = 0.53f - (0.3f * (getPosition.Y / m_Screen.Height));
                            // Rises 0.05 per update and reaches the cap of 1 in 20 updates from 0.
                            momentum += 0.05f;
                            momentum = MathHelper.Clamp(momentum, -1f, 1f);
                            collisionVector = new Vector2(0, 0);

                            // Hop table: frames 3 and 4 creep forward, and frame 5 is the peak
                            // with a lift of 50 × scale and a faster forward speed. Frames 6 and 7
                            // come down, and every other frame stands still with no lift. The
                            // crazy logic below treats a zero Y velocity as standing.
                            if (animationSet.GetCurrentFrame() == 3)
                            {
                                velocity = new Vector2(0, 0.5f * m_enemySpeed);
                                hopOffset = 0;
                            }
                            else if (animationSet.GetCurrentFrame() == 4)
                            {
                                velocity = new Vector2(0, 0.5f * m_enemySpeed);
                                hopOffset = 15 * scale;
                            }
                            else if (animationSet.GetCurrentFrame() == 5)
                            {
                                hopOffset = 50 * scale;
                                velocity = new Vector2(0, 1.5f * scale * m_enemySpeed);
                            }
                            else if (animationSet.GetCurrentFrame() == 6)
                            {
                                hopOffset = 17 * scale;
                                velocity = new Vector2(0, 0.8f * m_enemySpeed);
                            }
                            else if (animationSet.GetCurrentFrame() == 7)
                            {
                                hopOffset = 8 * scale;
                                velocity = new Vector2(0, 0.5f * m_enemySpeed);
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset = 0;
                            }
                            collisionVector.Y = 0;
                            // The lane logic runs only for a crazy orange frog; otherwise the frog
                            // moves straight down the screen.
                            if (isCrazy)
                            {

                                if (velocity.Y == 0)
                                {
                                    short tempModifier = 2;
                                    if (isCrazy)
                                    {
                                        // A leftward step reverses once the frog is two or more
                                        // lanes left of its anchor, or when one more step from the
                                        // anchor would leave lanes 2..18. With anchor 10, reaching
                                        // lane 8 turns the frog to the right.
                                        if ((((m_OldAttackSpace - tempModifier) >= this.ClosestAttackSpace) || ((m_OldAttackSpace + m_CrazyLaneHop) > 18 || (m_OldAttackSpace + m_CrazyLaneHop) < 2)) && m_CrazyLaneHop < 0)
                                        {
                                            velocity.X = 0;
                                            m_CrazyLaneHop *= -1;
                                        }
                                        else if ((((m_OldAttackSpace + tempModifier) <= this.ClosestAttackSpace) || m_OldAttackSpace + m_CrazyLaneHop > 18 || m_OldAttackSpace + m_CrazyLaneHop < 2) && m_CrazyLaneHop > 0)
                                        {
                                            // Mirror case for a rightward step: with anchor 10,
                                            // reaching lane 12 turns the frog back to the left.
                                            velocity.X = 0;
                                            m_CrazyLaneHop *= -1;
                                        }
                                        else if (m_OldAttackSpace == this.ClosestAttackSpace || (m_OldAttackSpace + m_CrazyLaneHop > 18 || m_OldAttackSpace + m_CrazyLaneHop < 2))
                                        {
                                            // Back at the anchor lane, sideways motion stops.
                                            // Before escalation, a step that differs from the
                                            // original direction is turned back to it.
                                            velocity.X = 0;
                                            if (!(m_CrazyLaneHop == m_OldCrazylaneHop) && m_NumCRAZY < 1)
                                            {
                                                m_CrazyLaneHop *= -1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (this.ClosestAttackSpace > playerAttackSpace)
                                        {
                                            velocity.X = 0;
                                            m_CrazyLaneHop = -1;
                                        }
                                        else if (this.ClosestAttackSpace < playerAttackSpace)
                                        {
                                            velocity.X = 0;
                                            m_CrazyLaneHop = 1;
                                        }
                                    }
                                    // Next(3) returns 2 one time in three, so on a standing frame
                                    // the step flips at random a third of the time, after the lane
                                    // rules above.
                                    int mod = m_randNum.Next(3);
                                    if (mod == 2)
                                    {
                                        m_CrazyLaneHop *= -1;
                                    }
                                }
                                else
                                {
                                    // While moving, the sideways step is 2 px in the step
                                    // direction, before the scale factor below.
                                    if (animationSet.GetCurrentFrame() >= 3 && animationSet.GetCurrentFrame() <= 7)
                                    {
                                        velocity.X = 2 * m_CrazyLaneHop;
                                    }
                                }
                                // A crazy frog moves forward at twice the table speed, and at four
                                // times once m_NumCRAZY is 1.
                                velocity.Y *= 2;
                                if (m_NumCRAZY > 0)
                                {
                                    velocity.Y *= 2;
                                }
                                if (m_NumCRAZY > 1)
                                {
                                    velocity.Y *= 1.2f;
                                }
                            }

                            // Both components are multiplied by 4 × scale. With scale 0.33, speed
                            // 1 and level 0, a crazy frog on frame 5 moves Y = 1.5 × 0.33 × 2 ×
                            // 1.32 ≈ 1.31 px and X = 2 × 1.32 = 2.64 px.
                            velocity *= new Vector2(scale * 4, scale * 4);
                            // Goes through the setter, so X is clamped, the lane is recomputed and
                            // Direction follows the sideways step.
                            getPosition += velocity;
                            // Y is clamped by a direct write that bypasses the setter; minY keeps
                            // the frog below the top band.
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            // Reaching the bottom edge respawns the frog at the top of its current
                            // lane and restarts slot 0. Lane 7 on width 800 puts it at X 280, Y
                            // minY.
                            if (GetCenter().Y >= m_Screen.Height)
                            {
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, minY);
                                isAttacking = false;
                                doOnce_Attack = false;
                                animationSet.ResetCurrentAnimation();
                            }
                            // The animation advances after movement, so the frame tested on the
                            // next update can differ from the one that chose this update's
                            // velocity.
                            base.UpdateIdle(t, animationSpeed);
                        }
                        else if (animationSet.getActiveAnimation == 1)
                        {
                            // Splashed state: no forward motion; the lift decays by 10 × scale per
                            // update and the layer sits just under 0.9.
                            isAttacking = false;
                            hopOffset -= 10 * scale;
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 180);
                            drawLayer = 0.9f - 0.00001f * getPosition.Y;
                            // collisionVector.Y climbs 0.05 per update and is then clamped to
                            // [-10, 0]. A push of -1 set from outside moves the frog up 0.95 px at
                            // once and fades to zero over 20 updates.
                            collisionVector.Y += 0.05f;
                            velocity.X = 0;
                            velocity.Y = collisionVector.Y;
                            velocity.Y = MathHelper.Clamp(velocity.Y, -10, 0);
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            base.UpdateIdle(t, animationSpeed);
                            // After one full pass of slot 1 the frog returns to slot 0 and
                            // escalates. numLoops is zeroed so that the next splash counts from
                            // zero again.
                            if (animationSet.animationArray[1].numLoops == 1)
                            {
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[1].numLoops = 0;
                                KnockItUpANotch();
                            }
                        }
                        else if (animationSet.getActiveAnimation == 2)
                        {
                            // Inhaled: drawn at 0.35 and pulled by inhaleVector on each update,
                            // with Y limited to minY..800.
                            drawLayer = 0.35f;
                            getPosition += inhaleVector;
                            position.Y = MathHelper.Clamp(position.Y, minY, 800f);
                            base.UpdateIdle(t, animationSpeed);
                            // When the inhale stops, the frog drops into the splashed state with
                            // no push and its X snaps to the centre of its lane.
                            if (!isInhaling)
                            {
                                collisionVector = new Vector2(0, 0);
                                animationSet.SetActiveAnimation(1);
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, getPosition.Y);
                            }
                        }
                        else if (animationSet.getActiveAnimation == 3)
                        {
                            // Attack: the layer uses Y plus lift. Frames 3 to 5 raise the lift,
                            // frames 6 to 8 lower it, and the remaining frames let it settle by 13
                            // × scale. Each frame clamps the lift to its own upper bound.
                            drawLayer = 0.39f - 0.1f * ((getPosition.Y + hopOffset) / m_Screen.Height);
                            if (animationSet.GetCurrentFrame() == 3)
                            {
                                velocity = inhaleVector;
                                hopOffset += 10 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 150);
                            }
                            else if (animationSet.GetCurrentFrame() == 4)
                            {
                                velocity = inhaleVector;
                                hopOffset += 3 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 200);
                            }
                            else if (animationSet.GetCurrentFrame() == 5)
                            {
                                hopOffset += 2 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 200);
                                // Frame 5 changes only the Y velocity, so X keeps whatever the
                                // previous frame left.
                                velocity.Y = inhaleVector.Y;
                            }
                            else if (animationSet.GetCurrentFrame() == 6)
                            {
                                hopOffset -= 5 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 200);
                                velocity = inhaleVector;
                                velocity.X = 0;
                            }
                            else if (animationSet.GetCurrentFrame() == 7)
                            {
                                hopOffset -= 5 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 180);
                                velocity = inhaleVector;
                                velocity.X = 0;
                            }
                            else if (animationSet.GetCurrentFrame() == 8)
                            {
                                hopOffset -= 16 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 650);
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = 0;
                                // The stomp volume is set only while that sound is not stopped.
                                // stomp must be assigned before an attack reaches this frame,
                                // because its State is read here.
                                if (stomp.State != SoundState.Stopped)
                                {
                                    stomp.Volume = 0.7f;
                                }
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset -= 13 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 650);
                            }
                            getPosition += velocity;

                            base.UpdateIdle(t, animationSpeed);
                            // Records the peak lift of the current attack.
                            if (MaxOffset < hopOffset)
                            {
                                MaxOffset = hopOffset;
                            }
                            // After one pass of slot 3 the frog returns to slot 0 and stops
                            // attacking.
                            if (animationSet.animationArray[3].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[3].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                        else if (animationSet.getActiveAnimation == 4)
                        {
                            // After the attack: the lift falls by 14 × scale per update with no
                            // movement. isAttacking ends when the shared counter passes 5 or when
                            // the slot completes one pass.
                            if (stomp.State != SoundState.Stopped)
                            {
                                stomp.Volume = 0.7f;
                            }
                            drawLayer = 0.35f - 0.1f * (getPosition.Y / m_Screen.Height);
                            hopOffset -= 14 * scale;
                            // Counted before the clamp, so this sees the below-zero value that the
                            // clamp then hides.
                            if (hopOffset < 0)
                            {
                                m_attackEndCounter++;
                            }
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 1000);
                            velocity.X = 0;
                            velocity.Y = 0;
                            base.UpdateIdle(t, animationSpeed);
                            if (m_attackEndCounter > 5)
                            {
                                m_attackEndCounter = 0;
                                isAttacking = false;
                            }
                            if (animationSet.animationArray[4].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[4].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                    }

                    else if (alive && swallowed)
                    {
                        // Swallowed: the frog sinks 2.8 px per update at layer 1 while its visible
                        // window loses 4 px of height per update; a 120 px window is gone after 30
                        // updates.
                        drawLayer = 1f;
                        velocity = new Vector2(0, 2.8f);
                        getPosition += velocity;
                        position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                        maskedWindow.Height -= 4;
                    }
                    break;
                // Blue frog: heavier hops that keep sideways speed from frame to frame and steer
                // toward playerAttackSpace read as an X coordinate, without the 4 × scale factor.
                case EnemyType.blueFrog:
                    if (alive && !swallowed)
                    {
                        maskedWindow = animationSet.GetLocation();

                        if (animationSet.getActiveAnimation == 0)
                        {
                            TooHigh = false;
                            drawLayer = 0.53f - 0.3f * (getPosition.Y / m_Screen.Height);
                            momentum += 0.34f;
                            // Momentum rises by 0.34 per update up to a cap of 8.
                            momentum = MathHelper.Clamp(momentum, -1f, 8f);
                            collisionVector = new Vector2(0, 0);

                            // Frames 3 to 7 keep velocity.X from the previous update and set only
                            // the forward speed; only the standing frames zero it.
                            if (animationSet.GetCurrentFrame() == 3)
                            {
                                velocity = new Vector2(velocity.X, 0.5f * m_enemySpeed);
                                // Frame 3 adds a fixed 5 px of lift that is not scaled, unlike the
                                // later frames.
                                hopOffset += 5;
                            }
                            else if (animationSet.GetCurrentFrame() == 4)
                            {
                                velocity = new Vector2(velocity.X, 1f * m_enemySpeed);
                                hopOffset += 5 * scale;
                            }
                            else if (animationSet.GetCurrentFrame() == 5)
                            {
                                velocity = new Vector2(velocity.X, 1.4f * scale*m_enemySpeed);
                            }
                            else if (animationSet.GetCurrentFrame() == 6)
                            {
                                hopOffset -= 5 * scale;
                                velocity = new Vector2(velocity.X, 1 * m_enemySpeed);
                            }
                            else if (animationSet.GetCurrentFrame() == 7)
                            {
                                hopOffset -= 5 * scale;
                                velocity = new Vector2(velocity.X, 0.5f * m_enemySpeed);
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset -= 15;
                            }
                            // Standing: the step sign is set from which side of playerAttackSpace
                            // the frog's X lies on.
                            if (velocity.Y == 0)
                            {
                                if (getPosition.X > playerAttackSpace)
                                {
                                    m_CrazyLaneHop = -1;
                                }
                                else if (getPosition.X < playerAttackSpace)
                                {
                                    m_CrazyLaneHop = 1;
                                }
                            }
                            else
                            {
                                // On frames 3 and 7 the frog steers with a pull of one 3000th of
                                // the remaining distance, limited to that distance. With X 600 and
                                // a target of 400, velocity.X drops by about 0.067 on each such
                                // update and stays within ±200.
                                if ((animationSet.GetCurrentFrame() == 3) || animationSet.GetCurrentFrame() == 7)
                                {
                                    float tempX = getPosition.X - playerAttackSpace;
                                    velocity.X -= tempX / 3000;
                                    tempX = Math.Abs(tempX);
                                    velocity.X = MathHelper.Clamp(velocity.X, -tempX, tempX);
                                    tempX *= m_CrazyLaneHop;
                                }
                                
                            }
                            // Forward speed is multiplied by 1.5 at level 1 and by 1.2 once crazy,
                            // so a fully escalated blue frog moves 1.8 times as fast.
                            if (m_NumCRAZY >0)
                            {
                                velocity.Y *= 1.5f;
                            }
                            if (isCrazy)
                            {
                                velocity.Y *= 1.2f;
                            }
                            hopOffset = MathHelper.Clamp(hopOffset, 0, 200f);
                            collisionVector.Y = 0;
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            // Blue and green frogs respawn 30 px before the bottom edge and also
                            // reset the lift.
                            if (GetCenter().Y >= m_Screen.Height - 30)
                            {
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, minY);
                                isAttacking = false;
                                doOnce_Attack = false;
                                animationSet.ResetCurrentAnimation();
                                hopOffset = 0;
                            }
                            base.UpdateIdle(t, animationSpeed);
                        }
                        else if (animationSet.getActiveAnimation == 1)
                        {
                            isAttacking = false;
                            // Heavier splash: the lift falls by 30 × scale per update under a cap
                            // of 1050, and the push fades 0.07 per update.
                            hopOffset -= 30 * scale;
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 1050);
                            drawLayer = 0.9f - 0.00001f * getPosition.Y;
                            collisionVector.Y += 0.07f;
                            velocity.X = 0;
                            velocity.Y = collisionVector.Y;
                            velocity.Y = MathHelper.Clamp(velocity.Y, -10, 0);
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[1].numLoops == 1)
                            {
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[1].numLoops = 0;
                                KnockItUpANotch();
                            }
                        }
                        else if (animationSet.getActiveAnimation == 2)
                        {
                            drawLayer = 0.35f;
                            getPosition += inhaleVector;
                            position.Y = MathHelper.Clamp(position.Y, minY, 800f);
                            base.UpdateIdle(t, animationSpeed);
                            // Unlike the orange frog, the blue frog keeps its X when the inhale
                            // stops.
                            if (!isInhaling)
                            {
                                collisionVector = new Vector2(0, 0);
                                animationSet.SetActiveAnimation(1);
                            }
                        }
                        else if (animationSet.getActiveAnimation == 3)
                        {
                            TooHigh = false;
                            drawLayer = 0.39f - 0.1f * ((getPosition.Y + hopOffset) / m_Screen.Height);
                            if (animationSet.GetCurrentFrame() == 3)
                            {
                                velocity = inhaleVector;
                                // Higher jump than the orange frog: the lift rises 20, 10 and 10 ×
                                // scale on frames 3 to 5 and falls 30 × scale on frames 6 and 7.
                                // This attack does not update MaxOffset.
                                hopOffset += 20 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 500);
                            }
                            else if (animationSet.GetCurrentFrame() == 4)
                            {
                                velocity = inhaleVector;
                                hopOffset += 10 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 600);
                            }
                            else if (animationSet.GetCurrentFrame() == 5)
                            {
                                hopOffset += 10 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 600);
                                velocity.Y = inhaleVector.Y;
                            }
                            else if (animationSet.GetCurrentFrame() == 6)
                            {
                                hopOffset -= 30 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 600);
                                velocity = inhaleVector;
                                velocity.X = 0;
                            }
                            else if (animationSet.GetCurrentFrame() == 7)
                            {
                                hopOffset -= 30 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 600);
                                velocity = inhaleVector;
                                velocity.X = 0;
                            }
                            else if (animationSet.GetCurrentFrame() == 8)
                            {
                                hopOffset -= 15 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 650);
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = 0;
                                if (stomp.State != SoundState.Stopped)
                                {
                                    stomp.Volume = 0.7f;
                                }
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset -= 15 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 650);
                            }
                            getPosition += velocity;

                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[3].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[3].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                        else if (animationSet.getActiveAnimation == 4)
                        {
                            if (stomp.State != SoundState.Stopped)
                            {
                                stomp.Volume = 0.7f;
                            }
                            drawLayer = 0.35f - 0.1f * (getPosition.Y / m_Screen.Height);
                            // The lift falls a fixed 20 px per update here, not scaled.
                            hopOffset -= 20;
                            if (hopOffset < 0)
                            {
                                m_attackEndCounter++;
                            }
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 1000);
                            velocity.X = 0;
                            velocity.Y = 0;
                            base.UpdateIdle(t, animationSpeed);
                            if (m_attackEndCounter > 5)
                            {
                                m_attackEndCounter = 0;
                                isAttacking = false;
                            }
                            if (animationSet.animationArray[4].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[4].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                    }
                    else if (alive && swallowed)
                    {
                        drawLayer = 1f;
                        velocity = new Vector2(0, 2.8f);
                        getPosition += velocity;
                        position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                        maskedWindow.Height -= 4;
                    }
                    break;
                // Green frog: same hop table as the orange frog, but it always steers toward the
                // player's lane, crazy or not.
                case EnemyType.greenFrog:
                    if (alive && !swallowed)
                    {
                        maskedWindow = animationSet.GetLocation();

                        if (animationSet.getActiveAnimation == 0)
                        {
                            TooHigh = false;
                            drawLayer = 0.53f - 0.3f*(getPosition.Y/m_Screen.Height);
                            momentum += 0.03f;
                            momentum = MathHelper.Clamp(momentum, -1f, 0.7f);
                            collisionVector = new Vector2(0, 0);

                            if (animationSet.GetCurrentFrame() == 3)
                            {
                                velocity = new Vector2(0, 0.5f * m_enemySpeed);
                                hopOffset = 0;
                            }
                            else if (animationSet.GetCurrentFrame() == 4)
                            {
                                velocity = new Vector2(0, 0.5f * m_enemySpeed);
                                hopOffset = 15 * scale;
                            }
                            else if (animationSet.GetCurrentFrame() == 5)
                            {
                                hopOffset = 50 * scale;
                                velocity = new Vector2(0, 1.5f * scale * m_enemySpeed);
                            }
                            else if (animationSet.GetCurrentFrame() == 6)
                            {
                                hopOffset = 17 * scale;
                                velocity = new Vector2(0, 0.8f * m_enemySpeed);
                            }
                            else if (animationSet.GetCurrentFrame() == 7)
                            {
                                hopOffset = 8 * scale;
                                velocity = new Vector2(0, 0.5f * m_enemySpeed);
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset = 0;
                            }
                            // Standing: the step sign points toward playerAttackSpace as a lane
                            // index. In the player's lane the previous sign is kept.
                            if (velocity.Y == 0)
                            {
                                    if (this.ClosestAttackSpace > playerAttackSpace)
                                    {
                                        velocity.X = 0;
                                        m_CrazyLaneHop = -1;
                                    }
                                    else if (this.ClosestAttackSpace < playerAttackSpace)
                                    {
                                        velocity.X = 0;
                                        m_CrazyLaneHop = 1;
                                    }
                                
                            }
                            else
                            {
                                if (animationSet.GetCurrentFrame() >= 3 && animationSet.GetCurrentFrame() <= 7)
                                {
                                    velocity.X = m_CrazyLaneHop * 2;
                                    // If the step points away from the player's lane, one pixel is
                                    // taken off and the result is clamped so it never changes
                                    // sign: -2 becomes -1.
                                    if (m_CrazyLaneHop < 0 && (this.ClosestAttackSpace < playerAttackSpace))
                                    {
                                        velocity.X += 1;
                                        velocity.X = MathHelper.Clamp(velocity.X, -10000, 0);
                                    }
                                    if (m_CrazyLaneHop > 0 && (this.ClosestAttackSpace > playerAttackSpace))
                                    {
                                        velocity.X -= 1;
                                        velocity.X = MathHelper.Clamp(velocity.X, 0, 10000);
                                    }
                                }
                            }

                            // Forward speed is always multiplied by 1.5, then by 2.5 at level 1,
                            // so a frame speed of 0.5 × speed becomes 1.875 × speed.
                            velocity.Y *= 1.5f;
                            if (m_NumCRAZY > 0)
                            {
                                velocity.Y *= 2.5f;
                            }
                            if (m_NumCRAZY > 1)
                            {
                                velocity.Y *= 1.5f;
                            }
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 200);
                            collisionVector.Y = 0;
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            if (GetCenter().Y >= m_Screen.Height - 30)
                            {
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, minY);
                                isAttacking = false;
                                doOnce_Attack = false;
                                animationSet.ResetCurrentAnimation();
                                hopOffset = 0;
                            }
                            base.UpdateIdle(t, animationSpeed);
                        }
                        else if (animationSet.getActiveAnimation == 1)
                        {
                            isAttacking = false;
                            hopOffset -= 30 * scale;
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 1050);
                            drawLayer = 0.9f - 0.00001f * getPosition.Y;
                            collisionVector.Y += 0.07f;
                            velocity.X = 0;
                            velocity.Y = collisionVector.Y;
                            velocity.Y = MathHelper.Clamp(velocity.Y, -10, 0);
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[1].numLoops == 1)
                            {
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[1].numLoops = 0;
                                KnockItUpANotch();
                            }
                        }
                        else if (animationSet.getActiveAnimation == 2)
                        {
                            drawLayer = 0.35f;
                            getPosition += inhaleVector;
                            position.Y = MathHelper.Clamp(position.Y, minY, 800f);
                            base.UpdateIdle(t, animationSpeed);
                            if (!isInhaling)
                            {
                                collisionVector = new Vector2(0, 0);
                                animationSet.SetActiveAnimation(1);
                            }
                        }
                        else if (animationSet.getActiveAnimation == 3)
                        {
                            TooHigh = false;
                            drawLayer = 0.39f - 0.1f * ((getPosition.Y + hopOffset) / m_Screen.Height);
                            if (animationSet.GetCurrentFrame() == 3)
                            {
                                velocity = inhaleVector;
                                hopOffset += 24 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 500);
                            }
                            else if (animationSet.GetCurrentFrame() == 4)
                            {
                                velocity = inhaleVector;
                                hopOffset += 14 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 600);
                            }
                            else if (animationSet.GetCurrentFrame() == 5)
                            {
                                hopOffset += 10 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 600);
                                velocity.Y = inhaleVector.Y;
                            }
                            else if (animationSet.GetCurrentFrame() == 6)
                            {
                                hopOffset -= 20 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 600);
                                velocity = inhaleVector;
                                velocity.X = 0;
                            }
                            else if (animationSet.GetCurrentFrame() == 7)
                            {
                                hopOffset -= 20 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 600);
                                velocity = inhaleVector;
                                velocity.X = 0;
                            }
                            else if (animationSet.GetCurrentFrame() == 8)
                            {
                                hopOffset -= 15 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 650);
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = 0;
                                if (stomp.State != SoundState.Stopped)
                                {
                                    stomp.Volume = 0.7f;
                                }
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset -= 15 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 650);
                            }
                            getPosition += velocity;

                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[3].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[3].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                        else if (animationSet.getActiveAnimation == 4)
                        {
                            if (stomp.State != SoundState.Stopped)
                            {
                                stomp.Volume = 0.7f;
                            }
                            drawLayer = 0.35f - 0.1f * (getPosition.Y / m_Screen.Height);
                            hopOffset -= 20;
                            if (hopOffset < 0)
                            {
                                m_attackEndCounter++;
                            }
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 1000);
                            velocity.X = 0;
                            // Only X is zeroed here, so whatever Y velocity remains from the
                            // previous state still moves the frog.
                            getPosition += velocity;
                            base.UpdateIdle(t, animationSpeed);
                            if (m_attackEndCounter > 5)
                            {
                                m_attackEndCounter = 0;
                                isAttacking = false;
                            }
                            if (animationSet.animationArray[4].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[4].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                    }
                    else if (alive && swallowed)
                    {
                        drawLayer = 1f;
                        velocity = new Vector2(0, 2.8f);
                        getPosition += velocity;
                        position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                        maskedWindow.Height -= 4;
                    }
                    break;
                // Yellow wasp: hovers on a sine bob. Until crazy it swings between its anchor and
                // the lane two steps away; once crazy it chases the player's lane on ticks every
                // 60 counts.
                case EnemyType.yellowWasp:
                    if (alive && !swallowed)
                    {
                        maskedWindow = animationSet.GetLocation();

                        // The counter climbs to 360 and then resets to 0 on the next update.
                        if (m_BobCounter < 360)
                        {
                            m_BobCounter++;
                        }
                        else if (m_BobCounter >= 360)
                        {
                            m_BobCounter = 0;
                        }
                        if (animationSet.getActiveAnimation == 0)
                        {

                            IsTargettingFlytrap = false;
                            drawLayer = 0.53f - 0.3f *  (getPosition.Y / m_Screen.Height);
                            momentum += 0.05f;
                            if (m_myType == EnemyType.blueWasp)
                            {
                                momentum = MathHelper.Clamp(momentum, -1f, 2f);
                            }
                            else
                            {
                                momentum = MathHelper.Clamp(momentum, -1f, 1f);
                            }
                            collisionVector = new Vector2(0, 0);

                            // An anchor of 0 means not yet set. SetOldSpace and KnockItUpANotch
                            // always store 3 or more, so this call happens only until the first
                            // anchor exists.
                            if (m_OldAttackSpace == 0)
                            {
                                SetOldSpace();
                            }
                            // Hover lift is 80 × scale plus a sine swing of 10 × scale. The angle
                            // advances 12 degrees per count, giving one full swing every 30
                            // updates; scale 0.27 gives 21.6 ± 2.7 px.
                            hopOffset = (80 * scale) + (float)Math.Sin(MathHelper.ToRadians((float)m_BobCounter) * 12f) * 10 * scale;
                            velocity = new Vector2(0, 3f * scale * m_enemySpeed);
                            collisionVector.Y = 0;

                            // The patrol compares the raw X with lane centres rather than using
                            // ClosestAttackSpace.
                            if (!isCrazy)
                            {
                                // Within 1 px of the far lane (anchor plus 2 × step) the step
                                // reverses. With width 800, anchor 10 and step +1, that happens
                                // for X strictly between 479 and 481.
                                if (getPosition.X > ((((m_OldAttackSpace + (m_CrazyLaneHop * 2)) * m_Screen.Width) / 20) - 1) && getPosition.X < ((((m_OldAttackSpace + (m_CrazyLaneHop * 2)) * m_Screen.Width) / 20) + 1))
                                {
                                    velocity.X = 0;
                                    m_CrazyLaneHop *= -1;
                                }
                                else if (getPosition.X > (((m_OldAttackSpace * m_Screen.Width) / 20) - 5) && getPosition.X < (((m_OldAttackSpace * m_Screen.Width) / 20) + 5)
                                    || (m_OldAttackSpace + m_CrazyLaneHop > 18 || m_OldAttackSpace + m_CrazyLaneHop < 2))
                                {
                                    // Near the anchor, or when the next step would leave lanes
                                    // 2..18: before escalation, a reversed step is turned back to
                                    // the original direction.
                                    velocity.X = 0;
                                    if (!(m_CrazyLaneHop == m_OldCrazylaneHop) && m_NumCRAZY <1)
                                    {
                                        m_CrazyLaneHop *= -1;
                                    }
                                }
                            }
                            else if (isCrazy)
                            {
                                // Crazy, on counts 60, 120 … 360: unless the next lane in the
                                // facing direction is the player's, the step is set toward the
                                // player's lane with size m_NumCRAZY + 1.
                                if(m_BobCounter == 60 || m_BobCounter == 120 || m_BobCounter == 180 
                                    || m_BobCounter == 240 || m_BobCounter == 300 || m_BobCounter == 360)
                                {
                                    if ((this.ClosestAttackSpace + this.Direction) != playerAttackSpace)
                                    {

                                        if (this.ClosestAttackSpace > playerAttackSpace)
                                        {
                                            velocity.X = 0;
                                            m_CrazyLaneHop = (short)(-(m_NumCRAZY + 1));
                                        }
                                        else if (this.ClosestAttackSpace < playerAttackSpace)
                                        {
                                            velocity.X = 0;
                                            m_CrazyLaneHop = (short)(m_NumCRAZY + 1);
                                        }
                                    }
                                }
                                else if((this.ClosestAttackSpace + this.Direction) == playerAttackSpace)
                                {
                                    // Between ticks, a wasp whose next lane in the facing
                                    // direction is the player's reverses its step on every such
                                    // update.
                                    m_CrazyLaneHop *= -1;
                                }
                                
                            }

                            // Any velocity.X = 0 above is overwritten here. Sideways speed is 2.8
                            // px times the step, e.g. 5.6 px when the step is 2.
                            velocity.X = 2.8f * m_CrazyLaneHop;
                            // Forward speed is multiplied by 1.2 at level 1 and by 1.2 again once
                            // crazy, 1.44 in all.
                            if (m_NumCRAZY > 0)
                            {
                                velocity.Y *= 1.2f;
                            }
                            if (isCrazy)
                            {
                                velocity.Y *= 1.2f;
                            }
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            // Wasps respawn only at the full screen height, unlike the blue and
                            // green frogs.
                            if (GetCenter().Y >= m_Screen.Height)
                            {
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, minY);
                                isAttacking = false;
                                doOnce_Attack = false;
                                animationSet.ResetCurrentAnimation();
                            }
                            base.UpdateIdle(t, animationSpeed);
                        }
                        else if (animationSet.getActiveAnimation == 1)
                        {
                            isAttacking = false;
                            hopOffset -= 10 * scale;
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 180);
                            drawLayer = 0.9f - 0.00001f * getPosition.Y;
                            collisionVector.Y += 0.05f;
                            velocity.X = 0;
                            velocity.Y = collisionVector.Y;
                            velocity.Y = MathHelper.Clamp(velocity.Y, -10, 0);
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[1].numLoops == 1)
                            {
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[1].numLoops = 0;
                                KnockItUpANotch();
                            }
                        }
                        else if (animationSet.getActiveAnimation == 2)
                        {
                            drawLayer = 0.35f;
                            getPosition += inhaleVector;
                            position.Y = MathHelper.Clamp(position.Y, minY, 800f);
                            base.UpdateIdle(t, animationSpeed);
                            if (!isInhaling)
                            {
                                collisionVector = new Vector2(0, 0);
                                animationSet.SetActiveAnimation(1);
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, getPosition.Y);
                            }
                        }
                        else if (animationSet.getActiveAnimation == 3)
                        {
                            // Wasp attack: on frame 0 the lift rises 15 px per update up to 150.
                            // Later frames drift by inhaleVector and lose 13 × scale per update,
                            // but the lift never drops below 65.
                            drawLayer = 0.39f - 0.1f *((getPosition.Y + hopOffset) / m_Screen.Height);
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset += 15;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 150);
                            }
                            else
                            {
                                velocity = inhaleVector;
                                hopOffset -= 13 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 65f, 650);
                            }
                            getPosition += velocity;

                            base.UpdateIdle(t, animationSpeed);
                            if (MaxOffset < hopOffset)
                            {
                                MaxOffset = hopOffset;
                            }
                            if (animationSet.animationArray[3].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[3].numLoops = 0;
                                isAttacking = false;
                            }
                        }

                        else if (animationSet.getActiveAnimation == 4)
                        {
                            if (stomp.State != SoundState.Stopped)
                            {
                                stomp.Volume = 0.7f;
                            }
                            drawLayer = 0.35f - 0.1f *(getPosition.Y / m_Screen.Height);
                            hopOffset -= 21 * scale;
                            if (hopOffset < 0)
                            {
                                m_attackEndCounter++;
                            }
                            // The lift never drops below 65 px in this state.
                            hopOffset = MathHelper.Clamp(hopOffset, 65f, 1000);
                            velocity.X = 0;
                            velocity.Y = 0;
                            base.UpdateIdle(t, animationSpeed);
                            if (m_attackEndCounter > 5)
                            {
                                m_attackEndCounter = 0;
                                isAttacking = false;
                            }
                            if (animationSet.animationArray[4].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[4].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                    }

                    else if (alive && swallowed)
                    {
                        drawLayer = 1f;
                        velocity = new Vector2(0, 2.8f);
                        getPosition += velocity;
                        position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                        maskedWindow.Height -= 4;
                    }
                    break;
                // Blue wasp: no anchor and no patrol; it chases the player's lane from its first
                // update, 2 px sideways per step unit.
                case EnemyType.blueWasp:

                    if (alive && !swallowed)
                    {
                        maskedWindow = animationSet.GetLocation();

                        if (m_BobCounter < 360)
                        {
                            m_BobCounter++;
                        }
                        else if (m_BobCounter >= 360)
                        {
                            m_BobCounter = 0;
                        }
                        if (animationSet.getActiveAnimation == 0)
                        {
                            drawLayer = 0.53f - 0.3f*(getPosition.Y / m_Screen.Height);
                            // Momentum rises by 0.15 per update up to 3.
                            momentum += 0.15f;
                            if (m_myType == EnemyType.blueWasp)
                            {
                                momentum = MathHelper.Clamp(momentum, -1f, 3f);
                            }
                            else
                            {
                                momentum = MathHelper.Clamp(momentum, -1f, 1f);
                            }
                            collisionVector = new Vector2(0, 0);
                            hopOffset = (80 * scale) + (float)Math.Sin(MathHelper.ToRadians((float)m_BobCounter) * 12f) * 10 * scale;
                            velocity = new Vector2(0, 2.5f * scale * m_enemySpeed);
                            
                            collisionVector.Y = 0;
                            // Every 60 counts the step sign points toward the player's lane; in
                            // that lane, the previous sign is kept. Between ticks the step
                            // reverses whenever the next lane in the facing direction is the
                            // player's.
                            if (m_BobCounter == 60 || m_BobCounter == 120 || m_BobCounter == 180
                                    || m_BobCounter == 240 || m_BobCounter == 300 || m_BobCounter == 360)
                            {
                                if (this.ClosestAttackSpace > playerAttackSpace)
                                {
                                    velocity.X = 0;
                                    m_CrazyLaneHop = -1;
                                }
                                else if (this.ClosestAttackSpace < playerAttackSpace)
                                {
                                    velocity.X = 0;
                                    m_CrazyLaneHop = 1;
                                }
                            }
                            else if ((this.ClosestAttackSpace + this.Direction) == playerAttackSpace)
                            {
                                m_CrazyLaneHop *= -1;
                            }

                            // Sideways motion is 2 px per update. Forward speed is 2.5 × scale ×
                            // speed, times 1.5 at level 1 and 1.2 once crazy.
                            velocity.X = 2 * m_CrazyLaneHop;
                            if (m_NumCRAZY > 0)
                            {
                                velocity.Y *= 1.5f;
                            }
                            if (isCrazy)
                            {
                                velocity.Y *= 1.2f;
                            }
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            if (GetCenter().Y >= m_Screen.Height)
                            {
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, minY);
                                isAttacking = false;
                                doOnce_Attack = false;
                                animationSet.ResetCurrentAnimation();
                            }
                            base.UpdateIdle(t, animationSpeed);
                        }
                        else if (animationSet.getActiveAnimation == 1)
                        {
                            isAttacking = false;
                            hopOffset -= 10 * scale;
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 180);
                            drawLayer = 0.9f - 0.00001f *getPosition.Y;
                            collisionVector.Y += 0.05f;
                            velocity.X = 0;
                            velocity.Y = collisionVector.Y;
                            velocity.Y = MathHelper.Clamp(velocity.Y, -10, 0);
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[1].numLoops == 1)
                            {
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[1].numLoops = 0;
                                KnockItUpANotch();
                            }
                        }

                        else if (animationSet.getActiveAnimation == 2)
                        {
                            drawLayer = 0.35f;
                            getPosition += inhaleVector;
                            position.Y = MathHelper.Clamp(position.Y, minY, 800f);
                            base.UpdateIdle(t, animationSpeed);
                            if (!isInhaling)
                            {
                                collisionVector = new Vector2(0, 0);
                                animationSet.SetActiveAnimation(1);
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, getPosition.Y);
                            }
                        }
                        else if (animationSet.getActiveAnimation == 3)
                        {
                            drawLayer = 0.39f - 0.1f *((getPosition.Y + hopOffset) / m_Screen.Height);
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset += 15;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 150);
                            }
                            else
                            {
                                velocity = inhaleVector;
                                hopOffset -= 13 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 65f, 650);
                            }
                            getPosition += velocity;

                            base.UpdateIdle(t, animationSpeed);
                            if (MaxOffset < hopOffset)
                            {
                                MaxOffset = hopOffset;
                            }
                            if (animationSet.animationArray[3].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[3].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                        else if (animationSet.getActiveAnimation == 4)
                        {
                            if (stomp.State != SoundState.Stopped)
                            {
                                stomp.Volume = 0.7f;
                            }
                            drawLayer = 0.35f - 0.1f *(getPosition.Y / m_Screen.Height);
                            hopOffset -= 21 * scale;
                            if (hopOffset < 0)
                            {
                                m_attackEndCounter++;
                            }
                            hopOffset = MathHelper.Clamp(hopOffset, 65f, 1000);
                            velocity.X = 0;
                            velocity.Y = 0;
                            base.UpdateIdle(t, animationSpeed);
                            if (m_attackEndCounter > 5)
                            {
                                m_attackEndCounter = 0;
                                isAttacking = false;
                            }
                            if (animationSet.animationArray[4].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[4].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                    }
                    else if (alive && swallowed)
                    {
                        drawLayer = 1f;
                        velocity = new Vector2(0, 2.8f);
                        getPosition += velocity;
                        position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                        maskedWindow.Height -= 4;
                    }
                    break;
                // Green wasp: decides only on the ticks, and flips its step on a tick when already
                // in the player's lane. It moves faster than the blue wasp: 3 px sideways per
                // update and forward speed × 2.2.
                case EnemyType.greenWasp:

                    if (alive && !swallowed)
                    {
                        maskedWindow = animationSet.GetLocation();

                        if (m_BobCounter < 360)
                        {
                            m_BobCounter++;
                        }
                        else if (m_BobCounter >= 360)
                        {
                            m_BobCounter = 0;
                        }
                        if (animationSet.getActiveAnimation == 0)
                        {
                            drawLayer = 0.53f - 0.3f*(getPosition.Y / m_Screen.Height);
                            momentum += 0.05f;
                            if (m_myType == EnemyType.blueWasp)
                            {
                                momentum = MathHelper.Clamp(momentum, -1f, 2f);
                            }
                            else
                            {
                                momentum = MathHelper.Clamp(momentum, -1f, 1f);
                            }
                            collisionVector = new Vector2(0, 0);
                            hopOffset = (80 * scale) + (float)Math.Sin(MathHelper.ToRadians((float)m_BobCounter) * 12f) * 10 * scale;
                            velocity = new Vector2(0, 2f * scale * m_enemySpeed);
                            collisionVector.Y = 0;
                            if (m_BobCounter == 60 || m_BobCounter == 120 || m_BobCounter == 180
                                    || m_BobCounter == 240 || m_BobCounter == 300 || m_BobCounter == 360)
                            {
                                if (this.ClosestAttackSpace > playerAttackSpace)
                                {
                                    velocity.X = 0;
                                    m_CrazyLaneHop = -1;
                                }
                                else if (this.ClosestAttackSpace < playerAttackSpace)
                                {
                                    velocity.X = 0;
                                    m_CrazyLaneHop = 1;
                                }
                                else if (this.ClosestAttackSpace == playerAttackSpace)
                                {
                                    m_CrazyLaneHop *= -1;
                                }
                            }

                            velocity.X = 3 * m_CrazyLaneHop;
                            // Forward speed is 2 × scale × speed × 2.2, then × 2.7 at level 1.
                            // Scale 0.15 and speed 1 give 0.66 px, or about 1.78 px at level 1.
                            velocity.Y *= 2.2f;
                            if (m_NumCRAZY > 0)
                            {
                                velocity.Y *= 2.7f;
                            }
                            if (m_NumCRAZY > 1)
                            {
                                velocity.Y *= 1.7f;
                            }
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            if (GetCenter().Y >= m_Screen.Height)
                            {
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, minY);
                                isAttacking = false;
                                doOnce_Attack = false;
                                animationSet.ResetCurrentAnimation();
                            }
                            base.UpdateIdle(t, animationSpeed);
                        }
                        else if (animationSet.getActiveAnimation == 1)
                        {
                            isAttacking = false;
                            hopOffset -= 10 * scale;
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 180);
                            drawLayer = 0.9f - 0.00001f*getPosition.Y;
                            collisionVector.Y += 0.05f;
                            velocity.X = 0;
                            velocity.Y = collisionVector.Y;
                            velocity.Y = MathHelper.Clamp(velocity.Y, -10, 0);
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[1].numLoops == 1)
                            {
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[1].numLoops = 0;
                                KnockItUpANotch();
                            }
                        }
                        else if (animationSet.getActiveAnimation == 2)
                        {
                            drawLayer = 0.35f;
                            getPosition += inhaleVector;
                            position.Y = MathHelper.Clamp(position.Y, minY, 800f);
                            base.UpdateIdle(t, animationSpeed);
                            if (!isInhaling)
                            {
                                collisionVector = new Vector2(0, 0);
                                animationSet.SetActiveAnimation(1);
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, getPosition.Y);
                            }
                        }
                        else if (animationSet.getActiveAnimation == 3)
                        {
                            drawLayer = 0.39f - 0.1f * ((getPosition.Y + hopOffset) / m_Screen.Height);
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset += 15;
                                hopOffset = MathHelper.Clamp(hopOffset, 0f, 150);
                            }
                            else
                            {
                                velocity = inhaleVector;
                                hopOffset -= 13 * scale;
                                hopOffset = MathHelper.Clamp(hopOffset, 65f, 650);
                            }
                            getPosition += velocity;

                            base.UpdateIdle(t, animationSpeed);
                            if (MaxOffset < hopOffset)
                            {
                                MaxOffset = hopOffset;
                            }
                            if (animationSet.animationArray[3].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[3].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                        else if (animationSet.getActiveAnimation == 4)
                        {
                            if (stomp.State != SoundState.Stopped)
                            {
                                stomp.Volume = 0.7f;
                            }
                            drawLayer = 0.35f - 0.1f *(getPosition.Y / m_Screen.Height);
                            hopOffset -= 21 * scale;
                            if (hopOffset < 0)
                            {
                                m_attackEndCounter++;
                            }
                            hopOffset = MathHelper.Clamp(hopOffset, 65f, 1000);
                            velocity.X = 0;
                            velocity.Y = 0;
                            base.UpdateIdle(t, animationSpeed);
                            if (m_attackEndCounter > 5)
                            {
                                m_attackEndCounter = 0;
                                isAttacking = false;
                            }
                            if (animationSet.animationArray[4].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[4].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                    }
                    else if (alive && swallowed)
                    {
                        drawLayer = 1f;
                        velocity = new Vector2(0, 2.8f);
                        getPosition += velocity;
                        position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                        maskedWindow.Height -= 4;
                    }
                    break;
                // Orange caterpillar: patrols around its anchor whether crazy or not. It crawls on
                // frame 0 and from frame 4 on, and its splash state is driven by momentum
                // thresholds.
                case EnemyType.orangeCatapillar:
                    if (alive && !swallowed)
                    {

                        // Height is forced to 210 on every live update, which also feeds the
                        // splash point.
                        height = 210;
                        maskedWindow = animationSet.GetLocation();
                        if (animationSet.getActiveAnimation == 0)
                        {
                            drawLayer = 0.53f - 0.3f*(getPosition.Y / m_Screen.Height);
                            momentum += 0.05f;
                            momentum = MathHelper.Clamp(momentum, -10f, 3f);
                            collisionVector = new Vector2(0, 0);
                            // sideStep is the sideways step, computed only on moving updates and
                            // applied as sideStep / 3. Example: sideStepSpeed 6 with hop +1 gives
                            // 2 px per update.
                            float sideStep = 0;
                            // velocity holds last update's value, which is zero after frames 1 to
                            // 3, so the patrol rules run then. The patrol reaches one lane from
                            // the anchor at level 0 and two at level 1.
                            if (this.velocity.Y == 0)
                            {
                                short NumModifier = 1;
                                if (m_NumCRAZY > 0)
                                {
                                    NumModifier = 2;
                                }
                                if (m_NumCRAZY > 1)
                                {
                                    NumModifier = 3;
                                }

                                // Uses the crazy orange frog's reversal rules with NumModifier
                                // lanes in place of 2. With anchor 10 at level 0, a leftward step
                                // turns back at lane 9.
                                if ((((m_OldAttackSpace - NumModifier) >= this.ClosestAttackSpace) || (m_OldAttackSpace + m_CrazyLaneHop) > 18 || (m_OldAttackSpace + m_CrazyLaneHop) < 2) && m_CrazyLaneHop < 0)
                                {
                                    velocity.X = 0;
                                    m_CrazyLaneHop *= -1;
                                }
                                else if ((((m_OldAttackSpace + NumModifier) <= this.ClosestAttackSpace) || m_OldAttackSpace + m_CrazyLaneHop > 18 || m_OldAttackSpace + m_CrazyLaneHop < 2) && m_CrazyLaneHop > 0)
                                {
                                    velocity.X = 0;
                                    m_CrazyLaneHop *= -1;
                                }
                                else if (m_OldAttackSpace == this.ClosestAttackSpace || (m_OldAttackSpace + m_CrazyLaneHop > 18 || m_OldAttackSpace + m_CrazyLaneHop < 2))
                                {
                                    velocity.X = 0;
                                    if (!(m_CrazyLaneHop == m_OldCrazylaneHop)  && m_NumCRAZY < 1)
                                    {
                                        m_CrazyLaneHop *= -1;
                                    }
                                }
                            }
                            else
                            {
                                // Moving: sideways speed is 6, or 8 at level 1. It drops to zero
                                // within 5 px of the target lane or, before crazy, near the anchor
                                // on a reversed step.
                                short NumModifier = 1;
                                short sideStepSpeed = 6;
                                if (m_NumCRAZY > 0)
                                {
                                    NumModifier = 2;
                                    sideStepSpeed = 8;
                                }
                                if (m_NumCRAZY > 1)
                                {
                                    NumModifier = 3;
                                    sideStepSpeed = 12;
                                }
                                
                                if(getPosition.X > ((((m_OldAttackSpace + (m_CrazyLaneHop*NumModifier)) * m_Screen.Width) / 20) - 5) && getPosition.X < ((((m_OldAttackSpace + (m_CrazyLaneHop*NumModifier)) * m_Screen.Width) / 20) + 5))
                                {
                                    sideStepSpeed = 0;
                                }
                                if (!isCrazy && m_CrazyLaneHop != m_OldCrazylaneHop && getPosition.X > (((m_OldAttackSpace * m_Screen.Width) / 20) - 5) && getPosition.X < (((m_OldAttackSpace * m_Screen.Width) / 20) + 5))
                                {
                                    sideStepSpeed = 0;
                                }
                                if (animationSet.GetCurrentFrame() >= 3 && animationSet.GetCurrentFrame() <= 7)
                                {
                                    sideStep = sideStepSpeed * m_CrazyLaneHop;
                                }

                            }
                            if (m_NumCRAZY == 0)
                            {
                                velocity.Y *= 2.5f;
                            }
                            if (m_NumCRAZY > 1)
                            {
                                velocity.Y *= 2f;
                            }
                            if (m_NumCRAZY > 2)
                            {
                                velocity.Y *= 2f;
                            }
                             // The final velocity is set here from the frame. Frame 0 and frames 4
                             // onward move 7.2 × scale × speed forward plus sideStep / 3 sideways,
                             // and frames 1 to 3 stand still. sideStep is nonzero only on frames 3
                             // to 7, so sideways motion happens on frames 4 to 7. Scale 0.51 gives
                             // 3.67 px forward.
                             if (animationSet.GetCurrentFrame() == 0)
                            {
                                velocity = new Vector2(sideStep / 3, 7.2f * scale * m_enemySpeed);
                            }
                            else if (animationSet.GetCurrentFrame() >= 4)
                            {
                                velocity = new Vector2(sideStep / 3, 7.2f * scale * m_enemySpeed);
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                            }
                            collisionVector.Y = 0;
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            if (GetCenter().Y >= m_Screen.Height)
                            {
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, minY);
                                isAttacking = false;
                                doOnce_Attack = false;
                                // A crazy caterpillar that reaches the bottom escalates again as
                                // it respawns.
                                if (isCrazy)
                                {
                                    KnockItUpANotch();
                                }
                                animationSet.ResetCurrentAnimation();
                            }
                            base.UpdateIdle(t, animationSpeed);

                        }
                        else if (animationSet.getActiveAnimation == 1)
                        {
                            // Splash: momentum climbs 0.12 per update to 3. On frame 0 or 1,
                            // momentum of exactly 3 ends the splash, and only frame 1 escalates.
                            // On frame 1, -3 or lower moves on; on frame 2, a positive value steps
                            // back and -7 or lower moves on.
                            momentum += 0.12f;
                            momentum = MathHelper.Clamp(momentum, -10f, 3f);
                            isSplashed = false;
                            hopOffset = 0;
                            drawLayer = 0.9f - 0.00001f * getPosition.Y;
                            collisionVector.Y += 0.05f;
                            velocity.X = 0;
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                // The clamp lands exactly on 3, so the equality test can succeed;
                                // starting from 0, that takes about 25 updates.
                                if (momentum == 3)
                                {
                                    animationSet.SetActiveAnimation(0);
                                    animationSet.ResetCurrentAnimation();
                                    animationSet.animationArray[1].numLoops = 0;
                                }
                            }
                            else if (animationSet.GetCurrentFrame() == 1)
                            {
                                if (momentum == 3)
                                {
                                    animationSet.SetActiveAnimation(0);
                                    animationSet.ResetCurrentAnimation();
                                    animationSet.animationArray[1].numLoops = 0;
                                    KnockItUpANotch();
                                }
                                if (momentum <= -3)
                                {
                                    animationSet.NextFrame();
                                }
                            }
                            else if (animationSet.GetCurrentFrame() == 2)
                            {
                                if (momentum > 0)
                                {
                                    animationSet.LowerCurrentFrame();
                                }
                                if (momentum <= -7)
                                {
                                    animationSet.NextFrame();
                                }
                            }
                            else if (animationSet.GetCurrentFrame() >= 3)
                            {
                                // From frame 3 the caterpillar grunts once, unless IgnoreCrazy is
                                // set. It then counts as splashed and takes the push from
                                // collisionVector.
                                if (!playedOnce && !this.IgnoreCrazy)
                                {
                                    grunt.Volume = 0.7f;
                                    grunt.Play();
                                    playedOnce = true;
                                }
                                isSplashed = true;
                                isAttacking = false;
                                velocity.Y = collisionVector.Y;
                            }



                            velocity.Y = MathHelper.Clamp(velocity.Y, -10, 0);
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[1].numLoops == 1)
                            {
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[1].numLoops = 0;
                                KnockItUpANotch();
                            }
                        }
                        else if (animationSet.getActiveAnimation == 2)
                        {
                            drawLayer = 0.35f;
                            getPosition += inhaleVector;
                            // Inhaled caterpillars use a fixed top of 150 instead of minY.
                            position.Y = MathHelper.Clamp(position.Y, 150f, 800f);
                            base.UpdateIdle(t, animationSpeed);
                            if (!isInhaling)
                            {
                                collisionVector = new Vector2(0, 0);
                                animationSet.SetActiveAnimation(1);
                            }
                        }
                        else if (animationSet.getActiveAnimation == 3)
                        {
                            drawLayer = 0.35f - 0.1f*(getPosition.Y / m_Screen.Height);
                            momentum += 0.05f;
                            momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            // Attack: frame 0 holds still, frames 1 and 2 rise 1 px per update,
                            // frames 3 and 4 follow inhaleVector on both axes, and other frames
                            // stop and clear the lift. Momentum gains 0.1 per update on frames 0
                            // to 2 and 0.2 on frames 3 and 4. The clamp to 1 at the top of each
                            // update limits it to 1.15 here.
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = 0;
                                momentum += 0.05f;
                                momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            }
                            else if (animationSet.GetCurrentFrame() == 1)
                            {
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = -1;
                                momentum += 0.05f;
                                momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            }
                            else if (animationSet.GetCurrentFrame() == 2)
                            {
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = -1;
                                momentum += 0.05f;
                                momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            }
                            else if (animationSet.GetCurrentFrame() == 3)
                            {
                                velocity = inhaleVector;
                                momentum += 0.15f;
                                momentum = MathHelper.Clamp(momentum, -10f, 3f);
                            }
                            else if (animationSet.GetCurrentFrame() == 4)
                            {
                                velocity = inhaleVector;
                                momentum += 0.15f;
                                momentum = MathHelper.Clamp(momentum, -10f, 3f);
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset = 0;
                            }
                            getPosition += velocity;

                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[3].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[3].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                        else if (animationSet.getActiveAnimation == 4)
                        {
                            if (stomp.State != SoundState.Stopped)
                            {
                                stomp.Volume = 0.7f;
                            }
                            drawLayer = 0.35f - 0.1f * (getPosition.Y / m_Screen.Height);
                            // After the attack, caterpillars change only the lift; no position
                            // update happens in this state.
                            hopOffset -= 10 * scale;
                            if (hopOffset < 0)
                            {
                                m_attackEndCounter++;
                            }
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 1000);
                            base.UpdateIdle(t, animationSpeed);
                            if (m_attackEndCounter > 5)
                            {
                                m_attackEndCounter = 0;
                                isAttacking = false;
                            }
                            if (animationSet.animationArray[4].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[4].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                    }
                    else if (alive && swallowed)
                    {
                        drawLayer = 1f;
                        velocity = new Vector2(0, 2.8f);
                        getPosition += velocity;
                        position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                        maskedWindow.Height -= 4;
                    }
                    break;

                // Blue caterpillar: a wide crawler that takes its step sign from playerAttackSpace
                // read as an X coordinate and moves 10 px sideways on each moving update.
                case EnemyType.blueCatapillar:
                    if (alive && !swallowed)
                    {

                        height = 210;
                        maskedWindow = animationSet.GetLocation();
                        if (animationSet.getActiveAnimation == 0)
                        {
                            drawLayer = 0.53f - 0.3f*(getPosition.Y / m_Screen.Height);
                            momentum += 0.2f;
                            momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            collisionVector = new Vector2(0, 0);

                            // Standing after frames 1 to 3: the step sign points from X toward
                            // playerAttackSpace.
                            if (this.velocity.Y == 0)
                            {
                                if (getPosition.X > playerAttackSpace)
                                {
                                    velocity.X = 0;
                                    m_CrazyLaneHop = -1;
                                }
                                else if (getPosition.X < playerAttackSpace)
                                {
                                    velocity.X = 0;
                                    m_CrazyLaneHop = 1;
                                }
                            }
                            else
                            {
                                if (animationSet.GetCurrentFrame() == 0)
                                {
                                    velocity.X = (Math.Abs(getPosition.X - playerAttackSpace)) * m_CrazyLaneHop;

                                    if (m_CrazyLaneHop < 0 && (getPosition.X < playerAttackSpace))
                                    {
                                        velocity.X = 0;
                                    }
                                    if (m_CrazyLaneHop > 0 && (getPosition.X > playerAttackSpace))
                                    {
                                        velocity.X = 0;
                                    }
                                }
                            }

                            if (m_NumCRAZY > 0)
                            {
                                velocity.Y *= 2.5f;
                            }
                            if (isCrazy)
                            {
                                velocity.Y *= 1.2f;
                            }
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                // Frame 0 and frames 4 onward move 10 px sideways in the step
                                // direction and 10.2 × scale × speed forward; scale 0.75 gives
                                // 7.65 px. Frames 1 to 3 stand still.
                                velocity = new Vector2(10 * m_CrazyLaneHop, 10.2f * scale * m_enemySpeed);
                            }
                            else if (animationSet.GetCurrentFrame() >= 4)
                            {
                                velocity = new Vector2(10 * m_CrazyLaneHop, 10.2f * scale * m_enemySpeed);
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                            }
                            collisionVector.Y = 0;
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            if (GetCenter().Y >= m_Screen.Height)
                            {
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, minY);
                                isAttacking = false;
                                doOnce_Attack = false;
                                animationSet.ResetCurrentAnimation();
                                // Respawn sets momentum to 6. The next slot-0 update clamps it
                                // back to 1. A splash that begins first sees it clamped to 3 on
                                // its first update and leaves on frame 0 or 1.
                                momentum = 6f;
                            }
                            base.UpdateIdle(t, animationSpeed);

                        }
                        else if (animationSet.getActiveAnimation == 1)
                        {
                            // Faster recovery than the orange caterpillar: momentum gains 0.25 per
                            // update and the push fades 0.08 per update.
                            momentum += 0.25f;
                            momentum = MathHelper.Clamp(momentum, -10f, 3f);
                            isSplashed = false;
                            hopOffset = 0;
                            drawLayer = 0.9f - 0.00001f*getPosition.Y;
                            collisionVector.Y += 0.08f;
                            velocity.X = 0;
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                if (momentum == 3)
                                {
                                    animationSet.SetActiveAnimation(0);
                                    animationSet.ResetCurrentAnimation();
                                    animationSet.animationArray[1].numLoops = 0;
                                }
                            }
                            else if (animationSet.GetCurrentFrame() == 1)
                            {
                                if (momentum == 3)
                                {
                                    animationSet.SetActiveAnimation(0);
                                    animationSet.ResetCurrentAnimation();
                                    animationSet.animationArray[1].numLoops = 0;
                                    KnockItUpANotch();
                                }
                                if (momentum <= -3)
                                {
                                    animationSet.NextFrame();
                                }
                            }
                            else if (animationSet.GetCurrentFrame() == 2)
                            {
                                if (momentum > 0)
                                {
                                    animationSet.LowerCurrentFrame();
                                }
                                if (momentum <= -7)
                                {
                                    animationSet.NextFrame();
                                }
                            }
                            else if (animationSet.GetCurrentFrame() >= 3)
                            {
                                if (!playedOnce && !this.IgnoreCrazy)
                                {
                                    grunt.Volume = 0.7f;
                                    grunt.Play();
                                    playedOnce = true;
                                }
                                isSplashed = true;
                                isAttacking = false;
                                velocity.Y = collisionVector.Y;
                            }



                            velocity.Y = MathHelper.Clamp(velocity.Y, -10, 0);
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[1].numLoops == 1)
                            {
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[1].numLoops = 0;
                                KnockItUpANotch();
                            }
                        }
                        else if (animationSet.getActiveAnimation == 2)
                        {
                            drawLayer = 0.35f;
                            getPosition += inhaleVector;
                            position.Y = MathHelper.Clamp(position.Y, 150f, 800f);
                            base.UpdateIdle(t, animationSpeed);
                            if (!isInhaling)
                            {
                                collisionVector = new Vector2(0, 0);
                                animationSet.SetActiveAnimation(1);

                            }
                        }
                        else if (animationSet.getActiveAnimation == 3)
                        {
                            drawLayer = 0.35f - 0.1f*(getPosition.Y / m_Screen.Height);
                            momentum += 0.05f;
                            momentum = MathHelper.Clamp(momentum, -10f, 3f);
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = 0;
                                momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            }
                            else if (animationSet.GetCurrentFrame() == 1)
                            {
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = 0;
                                momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            }
                            else if (animationSet.GetCurrentFrame() == 2)
                            {
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = 0;
                                momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            }
                            else if (animationSet.GetCurrentFrame() == 3)
                            {
                                velocity = inhaleVector;
                            }
                            else if (animationSet.GetCurrentFrame() == 4)
                            {
                                velocity = inhaleVector;
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset = 0;
                            }
                            getPosition += velocity;

                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[3].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[3].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                        else if (animationSet.getActiveAnimation == 4)
                        {
                            if (stomp.State != SoundState.Stopped)
                            {
                                stomp.Volume = 0.7f;
                            }
                            drawLayer = 0.35f - 0.1f *(getPosition.Y / m_Screen.Height);
                            hopOffset -= 10 * scale;
                            if (hopOffset < 0)
                            {
                                m_attackEndCounter++;
                            }
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 1000);
                            base.UpdateIdle(t, animationSpeed);
                            if (m_attackEndCounter > 5)
                            {
                                m_attackEndCounter = 0;
                                isAttacking = false;
                            }
                            if (animationSet.animationArray[4].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[4].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                    }
                    else if (alive && swallowed)
                    {
                        drawLayer = 1f;
                        velocity = new Vector2(0, 2.8f);
                        getPosition += velocity;
                        position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                        maskedWindow.Height -= 4;
                    }
                    break;

                // Green caterpillar: steers by lane index and stops moving sideways once it
                // reaches the player's lane.
                case EnemyType.greenCatapillar:
                    if (alive && !swallowed)
                    {

                        height = 210;
                        maskedWindow = animationSet.GetLocation();
                        if (animationSet.getActiveAnimation == 0)
                        {
                            drawLayer = 0.53f - 0.3f *(getPosition.Y / m_Screen.Height);
                            momentum += 0.05f;
                            momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            collisionVector = new Vector2(0, 0);
                            if (this.velocity.Y == 0)
                            {
                                    if (this.ClosestAttackSpace > playerAttackSpace)
                                    {
                                        velocity.X = 0;
                                        m_CrazyLaneHop = -1;
                                    }
                                    else if (this.ClosestAttackSpace < playerAttackSpace)
                                    {
                                        velocity.X = 0;
                                        m_CrazyLaneHop = 1;
                                    }
                            }
                            else
                            {
                                if (animationSet.GetCurrentFrame() ==0)
                                {
                                    velocity.X = 2 * m_CrazyLaneHop;
                                    if(m_CrazyLaneHop < 0 && (this.ClosestAttackSpace < playerAttackSpace))
                                    {
                                        velocity.X = 0;
                                    }
                                    if (m_CrazyLaneHop > 0 && (this.ClosestAttackSpace > playerAttackSpace))
                                    {
                                        velocity.X = 0;
                                    }
                                    // In the player's lane the step becomes 0, so later moving
                                    // frames go straight down. Standing updates in that lane leave
                                    // it at 0 until the lane changes.
                                    if(this.ClosestAttackSpace == playerAttackSpace)
                                    {
                                        velocity.X =0;
                                        m_CrazyLaneHop = 0;
                                    }
                                }
                            }
                            velocity.Y *= 1.5f;
                            if (m_NumCRAZY > 0)
                            {
                                velocity.Y *= 3.5f;
                            }
                            if (m_NumCRAZY > 1)
                            {
                                velocity.Y *= 1.5f;
                            }
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                velocity = new Vector2(10 * m_CrazyLaneHop, 7.2f * scale * m_enemySpeed);
                            }
                            else if (animationSet.GetCurrentFrame() >= 4)
                            {
                                velocity = new Vector2(10 * m_CrazyLaneHop, 7.2f * scale * m_enemySpeed);
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                            }
                            collisionVector.Y = 0;
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            if (GetCenter().Y >= m_Screen.Height)
                            {
                                getPosition = new Vector2((this.ClosestAttackSpace * m_Screen.Width) / 20, minY);
                                isAttacking = false;
                                doOnce_Attack = false;
                                animationSet.ResetCurrentAnimation();
                            }
                            base.UpdateIdle(t, animationSpeed);

                        }
                        else if (animationSet.getActiveAnimation == 1)
                        {
                            // Momentum gains only 0.01 per update and is capped at 1, so this
                            // caterpillar leaves the splash only when slot 1 completes a pass.
                            momentum += 0.01f;
                            momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            isSplashed = false;
                            hopOffset = 0;
                            drawLayer = 0.9f - 0.00001f *getPosition.Y;
                            collisionVector.Y += 0.05f;
                            velocity.X = 0;
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                if (momentum == 3)
                                {
                                    animationSet.SetActiveAnimation(0);
                                    animationSet.ResetCurrentAnimation();
                                    animationSet.animationArray[1].numLoops = 0;
                                }
                            }
                            else if (animationSet.GetCurrentFrame() == 1)
                            {
                                if (momentum == 3)
                                {
                                    animationSet.SetActiveAnimation(0);
                                    animationSet.ResetCurrentAnimation();
                                    animationSet.animationArray[1].numLoops = 0;
                                    KnockItUpANotch();
                                }
                                if (momentum <= -3)
                                {
                                    animationSet.NextFrame();
                                }
                            }
                            else if (animationSet.GetCurrentFrame() == 2)
                            {
                                if (momentum > 0)
                                {
                                    animationSet.LowerCurrentFrame();
                                }
                                if (momentum <= -7)
                                {
                                    animationSet.NextFrame();
                                }
                            }
                            else if (animationSet.GetCurrentFrame() >= 3)
                            {
                                if (!playedOnce && !this.IgnoreCrazy)
                                {
                                    grunt.Volume = 0.7f;
                                    grunt.Play();
                                    playedOnce = true;
                                }
                                isSplashed = true;
                                isAttacking = false;
                                velocity.Y = collisionVector.Y;
                            }



                            velocity.Y = MathHelper.Clamp(velocity.Y, -10, 0);
                            getPosition += velocity;
                            position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[1].numLoops == 1)
                            {
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[1].numLoops = 0;
                                KnockItUpANotch();
                            }
                        }
                        else if (animationSet.getActiveAnimation == 2)
                        {

                            drawLayer = 0.35f;
                            getPosition += inhaleVector;
                            position.Y = MathHelper.Clamp(position.Y, 150f, 800f);
                            base.UpdateIdle(t, animationSpeed);
                            if (!isInhaling)
                            {
                                collisionVector = new Vector2(0, 0);
                                animationSet.SetActiveAnimation(1);
                            }
                        }
                        else if (animationSet.getActiveAnimation == 3)
                        {
                            drawLayer = 0.35f - 0.1f *(getPosition.Y / m_Screen.Height);
                            momentum += 0.05f;
                            momentum = MathHelper.Clamp(momentum, -10f, 1f);
                            if (animationSet.GetCurrentFrame() == 0)
                            {
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = 0;
                                // The green caterpillar's attack holds momentum at 0.5 or below on
                                // frames 0 to 2.
                                momentum = MathHelper.Clamp(momentum, -10f, 0.5f);
                            }
                            else if (animationSet.GetCurrentFrame() == 1)
                            {
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = 0;
                                momentum = MathHelper.Clamp(momentum, -10f, 0.5f);
                            }
                            else if (animationSet.GetCurrentFrame() == 2)
                            {
                                velocity = inhaleVector;
                                velocity.X = 0;
                                velocity.Y = 0;
                                momentum = MathHelper.Clamp(momentum, -10f, 0.5f);
                            }
                            else if (animationSet.GetCurrentFrame() == 3)
                            {
                                velocity = inhaleVector;
                            }
                            else if (animationSet.GetCurrentFrame() == 4)
                            {
                                velocity = inhaleVector;
                            }
                            else
                            {
                                velocity = new Vector2(0, 0);
                                hopOffset = 0;
                            }
                            getPosition += velocity;

                            base.UpdateIdle(t, animationSpeed);
                            if (animationSet.animationArray[3].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[3].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                        else if (animationSet.getActiveAnimation == 4)
                        {
                            if (stomp.State != SoundState.Stopped)
                            {
                                stomp.Volume = 0.7f;
                            }
                            drawLayer = 0.35f - 0.1f *(getPosition.Y / m_Screen.Height);
                            hopOffset -= 10 * scale;
                            if (hopOffset < 0)
                            {
                                m_attackEndCounter++;
                            }
                            hopOffset = MathHelper.Clamp(hopOffset, 0f, 1000);
                            base.UpdateIdle(t, animationSpeed);
                            if (m_attackEndCounter > 5)
                            {
                                m_attackEndCounter = 0;
                                isAttacking = false;
                            }
                            if (animationSet.animationArray[4].numLoops == 1)
                            {
                                animationSet.ResetCurrentAnimation();
                                animationSet.SetActiveAnimation(0);
                                animationSet.ResetCurrentAnimation();
                                animationSet.animationArray[4].numLoops = 0;
                                isAttacking = false;
                            }
                        }
                    }
                    else if (alive && swallowed)
                    {
                        drawLayer = 1f;
                        velocity = new Vector2(0, 2.8f);
                        getPosition += velocity;
                        position.Y = MathHelper.Clamp(position.Y, minY, 900f);
                        maskedWindow.Height -= 4;
                    }
                    break;
            }
        }

        /// <summary>
        /// Anchors the patrol at the current lane, clamped to 3..17, and picks a random ±1 step
        /// that is saved as the original direction. Unlike KnockItUpANotch it leaves isCrazy and
        /// the frame timings alone.
        /// </summary>
        public void SetOldSpace()
        {
            m_OldAttackSpace = (byte)MathHelper.Clamp((float)this.ClosestAttackSpace, 3, 17);
            m_CrazyLaneHop = (short)m_randNum.Next(2);
            if (m_CrazyLaneHop == 0)
            {
                m_CrazyLaneHop = -1;
            }
            m_OldCrazylaneHop = m_CrazyLaneHop;
        }

        /// <summary>
        /// Disposes the base first, then the three sound instances and the shadow texture unless
        /// already disposed. IsDisposed is read on each, so all four must be assigned before this
        /// runs. The shadow texture passed to the constructor is disposed here, so sharing it with
        /// objects that outlive this enemy leaves them a disposed texture.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (!grunt.IsDisposed)
            {
                grunt.Dispose();
            }
            if (!splash.IsDisposed)
            {
                splash.Dispose();
            }
            if (!shadowSprite.IsDisposed)
            {
                shadowSprite.Dispose();
            }
            if (!stomp.IsDisposed)
            {
                stomp.Dispose();
            }
        }

        /// <summary>
        /// Runs on every slot change of animationSet, only while alive, and keeps the flags and
        /// stun timings in step with the new slot.
        /// </summary>
        void animationSet_AnimationChanged( int index )
        {
            if (alive)
            {
                // Entering slot 1: the splash volume is set, but the splash is not played here.
                // Frogs and wasps grunt once; caterpillars grunt from their own splash frames, so
                // playedOnce is left clear for them.
                if (index == 1)
                {
                    if (!playedOnce && !swallowed)
                    {
                        splash.Volume = 0.4f;
                    }
                    if (!playedOnce && !swallowed && !IsCatapillar())
                    {
                        grunt.Volume = 0.7f;
                        grunt.Play();
                    }
                    isSplashed = true;
                    if (!IsCatapillar())
                    {
                        playedOnce = true;
                    }
                    isAttacking = false;
                }
                else if (index == 2)
                {
                    // Entering slot 2 marks the enemy as inhaled and re-arms the grunt.
                    inhaled = true;
                    playedOnce = false;
                }
                else if (index == 3)
                {
                    // Entering slot 3 escalates, unless IgnoreCrazy consumes the call.
                    KnockItUpANotch();
                }
                else
                {
                    // Slot 0, 4 or any other index restores the stun frame to its base value plus
                    // m_StunVariance; a wasp with variance 37 gets 1237. The blue frog gets 1800,
                    // and the orange and green frogs get 2800. The splash, inhale and grunt flags
                    // are cleared.
                    if (IsWasp())
                    {
                        ResetDelaySplash(1200 + m_StunVariance);
                    }
                    else if (IsCatapillar())
                    {
                        ResetDelaySplash(3000 + m_StunVariance);
                    }
                    else if (IsFrog() && IsBig())
                    {
                        ResetDelaySplash(1800 + m_StunVariance);
                    }
                    else if (IsFrog())
                    {
                        ResetDelaySplash(2800 + m_StunVariance);
                    }
                    isSplashed = false;
                    inhaled = false;
                    playedOnce = false;
                }
                
            }
        }
        
    }
}
