/*
 * Models the player plant: its movement-driven animation, the splash points its motion produces,
 * and a death cycle through animations 10 and 11. Kill finds a living extra life that is not
 * growing and stores its index and centre X. When animation 10 has played, Update switches to 11,
 * holds the plant over that X, and returns to animation 0 once 11 has played. The AnimationChanged
 * handler sets IsDead on entering 10, and Invincible stays on through the cycle and for a timed
 * spell afterwards.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flytrap
{
    class PlayerObject : GameObject
    {
        private bool m_IsInhaling = false, m_isDead = false, m_isGrowing = false, m_Invincible = false;
        private int m_InvincibleTimer = 0;
        /// <summary>
        /// Stays -1 until Kill finds a life; a Kill that returns null leaves it unchanged.
        /// </summary>
        public int DeadLifeIndex = -1;
        public float PercentWater = 100;
        public int Lives;
        /// <summary>
        /// Nothing scales the plant, so it is drawn at its frame size.
        /// </summary>
        public float Scale = 1f;
        public Vector2 Position
        {
            get { return this.getPosition; }
        }
        /// <summary>
        /// The water bar at the foot of the screen: X is its left edge, Y its fill in percent, the
        /// water gauge.
        /// </summary>
        public struct WaterIndicator
        {
            public Vector2 indicatorPosition;
        }
        /// <summary>
        /// The struct is built fresh on each read, so changing the returned copy does not touch
        /// PercentWater.
        /// </summary>
        public WaterIndicator waterIndicator
        {
            get
            {
                WaterIndicator indicator;
                indicator.indicatorPosition = new Vector2(0, this.PercentWater);
                return indicator;
            }
        }
        public bool DoOnceGrow = true;
        public bool IsDead
        {
            get { return this.m_isDead; }
            set { this.m_isDead = value; }
        }
        public bool IsGrowing
        {
            get { return this.m_isGrowing; }
            set { this.m_isGrowing = value; }
        }

        public bool Invincible
        {
            get { return this.m_Invincible; }
            set { this.m_Invincible = value; }
        }

        public Texture2D sprite2, sprite3, sprite4;

        /// <summary>
        /// Subscribing here lets IsDead follow every entry into animation 10. The plant starts on
        /// attack space 10.
        /// </summary>
        public PlayerObject(Texture2D loadedTexture,float maxVel) : base(loadedTexture,maxVel)
        {

            this.animationSet.AnimationChanged += animationSet_AnimationChanged;
            this.ClosestAttackSpace = 10;
        }
        /// <summary>
        /// Returns a point 40 pixels left of centre and 10 above the sprite's bottom edge, or (-1,
        /// -1) for no splash, which callers must test for. While moving, animations 0 and 6 skip
        /// frame 3, 2 and 7 skip frame 1, 1 and 8 always splash, and all others never do. With
        /// centre (200, 300) and height 100 it gives (160, 340).
        /// </summary>
        public Vector2 GetSplashPointLeft()
        {
            if (this.velocity.X == 0)
                return new Vector2(this.GetCenter().X - 40, this.GetCenter().Y + this.height/2-10);
            else
            {
                if (this.animationSet.getActiveAnimation == 0 || this.animationSet.getActiveAnimation == 6)
                {
                    if (this.animationSet.GetCurrentFrame() != 3)
                        return new Vector2(this.GetCenter().X - 40, this.GetCenter().Y + this.height / 2 - 10);
                    else
                        return new Vector2(-1, -1);
                }
                else if (this.animationSet.getActiveAnimation == 2 || this.animationSet.getActiveAnimation == 7)
                {
                    if (this.animationSet.GetCurrentFrame() != 1)
                        return new Vector2(this.GetCenter().X - 40, this.GetCenter().Y + this.height / 2 - 10);
                    else
                        return new Vector2(-1, -1);
                }
                else if (this.animationSet.getActiveAnimation == 1 || this.animationSet.getActiveAnimation == 8)
                {
                    return new Vector2(this.GetCenter().X - 40, this.GetCenter().Y + this.height / 2 - 10);
                }
                else if (this.animationSet.getActiveAnimation == 3 || this.animationSet.getActiveAnimation == 9)
                {
                    return new Vector2(-1, -1);
                }
                else
                    return new Vector2(-1, -1);
            }
        }
        /// <summary>
        /// Mirrors the left point at 20 pixels right of centre with the frames swapped: 0 and 6
        /// skip frame 1, 2 and 7 skip frame 3, 3 and 9 always splash, and 1 and 8 never do.
        /// </summary>
        public Vector2 GetSplashPointRight()
        {
            if(this.velocity.X == 0)
                return new Vector2(this.GetCenter().X + 20, this.GetCenter().Y + this.height / 2 - 10);  
            else
            {
                if (this.animationSet.getActiveAnimation == 0 || this.animationSet.getActiveAnimation == 6)
                {
                    if (this.animationSet.GetCurrentFrame() != 1)
                        return new Vector2(this.GetCenter().X + 20, this.GetCenter().Y + this.height / 2 - 10);
                    else
                        return new Vector2(-1, -1);
                }
                else if (this.animationSet.getActiveAnimation == 2 || this.animationSet.getActiveAnimation == 7)
                {
                    if (this.animationSet.GetCurrentFrame() != 3)
                        return new Vector2(this.GetCenter().X + 20, this.GetCenter().Y + this.height / 2 - 10);
                    else
                        return new Vector2(-1,-1);
                }
                else if (this.animationSet.getActiveAnimation == 1 || this.animationSet.getActiveAnimation == 8)
                {
                    return new Vector2(-1, -1);
                }
                else if (this.animationSet.getActiveAnimation == 3 || this.animationSet.getActiveAnimation == 9)
                {
                    return new Vector2(this.GetCenter().X + 20, this.GetCenter().Y + this.height / 2 - 10);
                }
                else
                    return new Vector2(-1, -1);
            }
        }
        /// <summary>
        /// Needs playerLives of at least 1. On a match it returns the same list after recording the
        /// life's index and centre X for Update to use during animation 11; otherwise it returns
        /// null. The chosen life itself is not changed here.
        /// </summary>
        public List<ExtraLifeObject> Kill(float playerLives,List<ExtraLifeObject> extraLives)
        {
            //start at the non extra life which is the last one
            if (playerLives >= 1)
            {
                // Scans from the end, Center first, so the living, fully grown life nearest the
                // centre is taken first.
                for (int i = extraLives.Count - 1; i > -1; i--)
                {
                    if (extraLives[i].alive && !extraLives[i].isGrowing)
                    {
                        this.DeadLifeIndex = i;
                        this.DeadLifeX = extraLives[i].GetCenter().X;
                        return extraLives;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Set only by Kill, so it stays 0 if animation 11 runs without a successful Kill first.
        /// </summary>
        private float DeadLifeX;
        public override void Update(float t)
        {
            // The invincibility counter advances one step per Update call, and only outside the
            // death cycle. It reaches 60 on the 60th call after being set and clears on the 61st.
            if (this.animationSet.getActiveAnimation != 10 && this.animationSet.getActiveAnimation != 11)
            {
                if (this.m_Invincible)
                {
                    if (this.m_InvincibleTimer >= 60)
                    {
                        this.m_Invincible = false;
                        this.m_InvincibleTimer = 0;
                    }
                    else
                        this.m_InvincibleTimer++;
                }
            }
            //dying animation, stop movement, when animation is over, start the growing animation for that last dead life
            if (this.animationSet.getActiveAnimation == 10)
            {
                this.velocity = new Vector2(0,0);
                this.m_Invincible = true;
                // After one loop, both the animation being left and the one entered are reset, and
                // the loop count is cleared so the next death starts fresh. The animation 11
                // branch below also runs in this same call.
                if (this.animationSet.animationArray[10].numLoops >= 1)
                {
                    this.animationSet.ResetCurrentAnimation();
                    this.animationSet.SetActiveAnimation(11);
                    this.animationSet.ResetCurrentAnimation();

                    this.animationSet.animationArray[10].numLoops = 0;
                    this.m_isDead = false;
                    this.m_isGrowing = true;
                    this.DoOnceGrow = true;
                    this.m_Invincible = true;
                }
                // Since 10 is not 11, the else at the end also calls base.Update, whose speed is 0
                // because velocity was zeroed.
                this.UpdateIdle(t,2);
            }

            if (this.animationSet.getActiveAnimation == 11)
            {
                // Centres the plant on the spent life on every frame.
                this.position.X = this.DeadLifeX - this.width / 2;
                velocity = new Vector2(0, 0);
                // Once 11 has looped, the plant returns to animation 0 and growth ends; m_isDead
                // was already cleared on leaving 10.
                if (this.animationSet.animationArray[11].numLoops >= 1)
                {
                    this.animationSet.ResetCurrentAnimation();
                    this.animationSet.SetActiveAnimation(0);
                    this.animationSet.ResetCurrentAnimation();
                    this.animationSet.animationArray[11].numLoops = 0;
                    this.m_isGrowing = false;

                }
                this.UpdateIdle(t, 1);
            }
            else
                base.Update(t);
        }
        public override void Dispose()
        {
            // The extra sprites are optional; each is disposed only if set and not yet disposed,
            // before the base frees sprite and animationSet.
            if(this.sprite2 != null)
            if (!this.sprite2.IsDisposed)
                this.sprite2.Dispose();
            if(this.sprite3 != null)
            if (!this.sprite3.IsDisposed)
                this.sprite3.Dispose();
            if(this.sprite4 != null)
            if (!this.sprite4.IsDisposed)
                this.sprite4.Dispose();
            base.Dispose();
        }
        /// <summary>
        /// Only a live player is affected, and entering any animation other than 10 clears
        /// m_isDead.
        /// </summary>
        void animationSet_AnimationChanged(int index)
        {
            if (this.alive)
            {
                if (index == 10)
                {
                    this.m_isDead = true;
                }
                else
                    this.m_isDead = false;
            }
        }
    }
}
