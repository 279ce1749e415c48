/*
 * Represents one extra life shown along the bottom of the screen, which grows through wing stages
 * as a fractional life count rises. SetupAnimations must run first, because it registers the
 * twelve animations that NextGrow and UpdateIdle address by index. NextGrow raises the active
 * animation to the stage that matches the count. While isGrowing is set, UpdateIdle plays a stage
 * once and then moves to the transition animation five indices on. SetPosition places the life in
 * one of nine slots across the viewport and sets its ClosestAttackSpace.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;


namespace Flytrap
{
    class ExtraLifeObject : GameObject
    {
        public ExtraLifeLocation lifeLocation;
        public Viewport screen;
        public bool isGrowing = false;
        private float scale = 0.5f;
        /// <summary>
        /// The setter clamps into 0.5 to 1 and overwrites the raw value it has just stored: 1.3
        /// becomes 1 and 0.2 becomes 0.5.
        /// </summary>
        public float getScale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
                this.scale = MathHelper.Clamp(scale, .5f, 1f);
            }
        }
        public Texture2D shriveledLife;
        public float PercentFilled = 1;

        public SoundEffectInstance FullGrowSound;
        public bool DoFullGrowEffect = false;

        /// <summary>
        /// Leaves sprite, animationSet, width and height unset, so SetupAnimations and SetPosition
        /// need the texture constructor.
        /// </summary>
        public ExtraLifeObject()
        {
            this.alive = false;
        }
        public ExtraLifeObject(Texture2D loadedTexture,float maxVel,ExtraLifeLocation location) : base(loadedTexture,maxVel)
        {
            this.lifeLocation = location;
        }
        public void SetupAnimations()
        {
            Animation Shriveled = new Animation(0,0,this.width,this.height,1,200.0f,1.0f);

            Animation NumWings = new Animation(0,0,this.width,this.height,4,400.0f,1.0f);

            Animation NumWings2 = new Animation(this.width*3,0,this.width,this.height,4,400.0f,1.0f);

            Animation NumWings3 = new Animation(this.width*6,0,this.width,this.height,4,400.0f,1.0f);

            Animation NumWings4 = new Animation(this.width*9,0,this.width,this.height,4,400.0f,1.0f);

            Animation ShriveledToNoWing = new Animation(this.width*12,0,this.width,this.height,1,200.0f,1.0f);

            Animation NoWingsToWing = new Animation(this.width*3,0,this.width,this.height,1,200.0f,1.0f);
            Animation WingToWings = new Animation(this.width * 6, 0, this.width, this.height, 1, 200.0f, 1.0f);
            Animation WingsToWings = new Animation(this.width * 9, 0, this.width, this.height, 1, 200.0f, 1.0f);
            Animation WingsToFull = new Animation(this.width * 2, 0, this.width, this.height, 1, 200.0f, 1.0f);
            Animation NoWingsToShrivled = new Animation(this.width, 0, this.width, this.height, 1, 200.0f, 1.0f);

            Animation Inhaled = new Animation(0, 0, this.width, this.height, 1, 200.0f, 1.0f);

            // NextGrow and UpdateIdle select animations by number, which matches the order of
            // these calls: 0 Shriveled, 1 to 4 the NumWings stages, 5 ShriveledToNoWing, 6 to 9
            // NoWingsToWing through WingsToFull, 10 NoWingsToShrivled, 11 Inhaled. Reordering the
            // calls changes what each index means.
            this.animationSet.AddAnimation(Shriveled);
            this.animationSet.AddAnimation(NumWings);
            this.animationSet.AddAnimation(NumWings2);
            this.animationSet.AddAnimation(NumWings3);
            this.animationSet.AddAnimation(NumWings4);
            this.animationSet.AddAnimation(ShriveledToNoWing);
            this.animationSet.AddAnimation(NoWingsToWing);
            this.animationSet.AddAnimation(WingToWings);
            this.animationSet.AddAnimation(WingsToWings);
            this.animationSet.AddAnimation(WingsToFull);
            this.animationSet.AddAnimation(NoWingsToShrivled);
            this.animationSet.AddAnimation(Inhaled);

            this.animationSet.SetActiveAnimation(0);
        }
        /// <summary>
        /// lives is a fraction compared against quarter thresholds. Each branch only raises the
        /// stage, or pulls it off the transition left by that same stage, and it returns true even
        /// when nothing changes. For 0.6, the 0.50 branch sets animation 2 when the current one is
        /// 0, 1 or 6, and leaves 3 alone. Below 0.25 it returns false and does nothing.
        /// </summary>
        public bool NextGrow(float lives)
        {
            // Only an exact 1 matches here, so 1.2 takes the 0.75 branch.
            if (lives == 1)
            {
                // Animation 8 is where stage 3 lands after UpdateIdle finishes it, so a full count
                // carries it on to stage 4.
                if (this.animationSet.getActiveAnimation < 4||this.animationSet.getActiveAnimation ==8)
                    this.animationSet.SetActiveAnimation(4);
                return true;
            }
            else if (lives >= (0.75))
            {

                if (this.animationSet.getActiveAnimation < 3 || this.animationSet.getActiveAnimation ==7)
                    this.animationSet.SetActiveAnimation(3);
                return true;
            }
            else if (lives >= (0.50))
            {

                if (this.animationSet.getActiveAnimation < 2 || this.animationSet.getActiveAnimation ==6)
                    this.animationSet.SetActiveAnimation(2);
                return true;
            }
            else if (lives >= (0.25))
            {

                if (this.animationSet.getActiveAnimation < 1)
                    this.animationSet.SetActiveAnimation(1);
                return true;
            }
            else
            { 
                return false;
            }
        }
        /// <summary>
        /// Needs screen set first. Y puts the sprite's bottom 20 pixels above the viewport's bottom
        /// edge. X centres it on a tenth of the width, and ClosestAttackSpace is twice that tenth:
        /// with Width 800 and width 64, Center gives X = 400 - 32 = 368 and space 10.
        /// </summary>
        public void SetPosition()
        {
            this.position.Y = screen.Height - 20 - this.height + screen.Y;
            switch (this.lifeLocation)
            {
                case (ExtraLifeLocation.LeftMost):
                    this.position.X = screen.Width * .10f - this.width / 2;
                    this.ClosestAttackSpace = 2 ;
                    break;
                case (ExtraLifeLocation.Left):
                    this.position.X = screen.Width * .20f - this.width / 2;
                    this.ClosestAttackSpace = 4;
                    break;
                case (ExtraLifeLocation.LeftLeast):
                   this.position.X = screen.Width * .30f - this.width / 2;
                   this.ClosestAttackSpace = 6;
                   break;
                case (ExtraLifeLocation.CenterLeft):
                    this.position.X = screen.Width * .40f - this.width / 2;
                   this.ClosestAttackSpace = 8 ;
                   break;
                case (ExtraLifeLocation.Center):
                   this.position.X = screen.Width * .50f - this.width / 2;
                   this.ClosestAttackSpace = 10;
                    break;
                case (ExtraLifeLocation.CenterRight):
                    this.position.X = screen.Width * .60f - this.width / 2;
                   this.ClosestAttackSpace = 12 ;
                   break;
                case (ExtraLifeLocation.RightLeast):
                    this.position.X = screen.Width * .70f - this.width / 2;
                   this.ClosestAttackSpace = 14 ;
                   break;
                case (ExtraLifeLocation.Right):
                    this.position.X = screen.Width * .80f - this.width / 2;
                   this.ClosestAttackSpace = 16 ;
                    break;
                case (ExtraLifeLocation.RightMost):
                    this.position.X = screen.Width * .90f - this.width / 2;
                    this.ClosestAttackSpace = 18;
                    break;
                // Any other location centres the sprite on the right edge and keeps its earlier
                // ClosestAttackSpace, which is 2 by default.
                default:
                    this.position.X = screen.Width - this.width / 2;
                   break;
            }
        }
        public override void UpdateIdle(float t, float animationSpeed)
        {
            base.UpdateIdle(t, animationSpeed);
            
            // Animation 5 is the last stage, so reaching it ends growth.
            if (this.animationSet.getActiveAnimation == 5)
            { isGrowing = false; }

            // Growth steps only from a playing stage. It waits at 0 and at 6 to 8 until NextGrow
            // moves it on, and it stops at 5.
            if ((this.animationSet.getActiveAnimation != 6 && this.animationSet.getActiveAnimation != 7 &&
                this.animationSet.getActiveAnimation != 8 && this.animationSet.getActiveAnimation != 0 &&
                this.animationSet.getActiveAnimation != 5) && isGrowing)
            {
                if (this.animationSet.getActiveAnimation == 4)
                {
                    // FullGrowSound must be assigned before stage 4 is reached, and
                    // DoFullGrowEffect keeps it to one play per pass.
                    if(!DoFullGrowEffect)
                        this.FullGrowSound.Play();
                    DoFullGrowEffect = true;
                }
                // Once numLoops reaches 1, the count is cleared and the animation moves five
                // indices on: 1 to 6, 2 to 7, 3 to 8, and 4 to 5 with the effect flag cleared.
                if (this.animationSet.animationArray[this.animationSet.getActiveAnimation].numLoops == 1)
                {
                    this.animationSet.animationArray[this.animationSet.getActiveAnimation].numLoops = 0;
                    if (this.animationSet.getActiveAnimation == 4)
                    {
                        DoFullGrowEffect = false;
                        this.animationSet.SetActiveAnimation(5);
                    }
                    else
                        this.animationSet.SetActiveAnimation(this.animationSet.getActiveAnimation + 5);
                }
                   
            }
        }
    }
}
