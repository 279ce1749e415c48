/*
 * A collectible sprite whose size follows its height on screen. Its splash animation, index 2,
 * returns to the resting animation 0 after one loop and sets Crazy. Inhaled, Swallowed and
 * Splashed are left for other code to set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flytrap
{
    class PowerupObject : GameObject
    {
        public bool Inhaled = false;
        public bool Swallowed = false;
        public bool Splashed = false;
        public bool Crazy = false;
        public float Scale = 0.5f,
                     xScaleMod = 0,
                     yOffset = 0;
        public SpriteEffects Orientation = SpriteEffects.FlipHorizontally;
        public PowerupObject(Texture2D loadTexture,float maxVel)
            : base(loadTexture,maxVel)
        {
            this.animationSet.SetActiveAnimation(0);
            this.animationSet.AnimationChanged += animationSet_AnimationChanged;
        }

        public override void UpdateIdle(float t, float animationSpeed)
        {
            if (this.animationSet.getActiveAnimation == 0)
            {

            }
            else if (this.animationSet.getActiveAnimation == 1)
            {
                    
            }
            else if (this.animationSet.getActiveAnimation == 2)
            {
                // Clearing the loop count lets the next splash play in full.
                if (this.animationSet.animationArray[2].numLoops == 1)
                {
                    this.animationSet.ResetCurrentAnimation();
                    this.animationSet.SetActiveAnimation(0);
                    this.animationSet.ResetCurrentAnimation();
                    this.animationSet.animationArray[2].numLoops = 0;
                    this.Splashed = false;
                    this.Crazy = true;

                }
            }
            

            // Recomputed on every idle update, which replaces the initial 0.5: Y = 500 gives 0.5
            // and Y = 1000 gives 1.
            this.Scale = (this.getPosition.Y / 1000.0f) * 1;

            

            base.UpdateIdle(t,animationSpeed);
        }

        void animationSet_AnimationChanged(int index)
        {
            
            
        }
    }
}
