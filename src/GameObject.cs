/*
 * Base for the game's sprite objects. It holds a texture with its size, a position, velocity and
 * rotation, and an AnimationSet built over the same texture. Update ties animation speed to
 * movement, while UpdateIdle takes the speed from the caller, and subclasses override both and
 * call back into them. Dispose releases the animation set and then the texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flytrap
{
    class GameObject
    {
        public Texture2D sprite;
        protected Vector2 position;
        public float rotation;
        private float maxVelocity;
        public Vector2 center, velocity;
        public bool alive;
        public int height, width;
        public AnimationSet animationSet;
        private int m_ClosestAttackableSpace = 2;
        /// <summary>
        /// Leaves sprite and animationSet null, so Update, UpdateIdle, Reinitialize and Dispose
        /// need the texture constructor.
        /// </summary>
        public GameObject()
        {
        }
        public GameObject(Texture2D loadedTexture, float maxVel)
        {
            rotation = 0;
            position = Vector2.Zero;
            sprite = loadedTexture;
            // center is half the texture size, an offset inside the sprite; GetCenter gives the
            // matching screen point.
            center = new Vector2(sprite.Width / 2, sprite.Height / 2);
            velocity = Vector2.Zero;
            alive = false;
            animationSet = new AnimationSet(20, loadedTexture);
            maxVelocity = maxVel;
            height = sprite.Height;
            width = sprite.Width;
        }
        //keeping this as a Virtual function in case I want to do something different for any derived classes
        public virtual void Reinitialize()
        {
            // Resets motion and size from the current sprite, but keeps sprite, animationSet and
            // ClosestAttackSpace.
            rotation = 0;
            position = Vector2.Zero;
            center = new Vector2(sprite.Width / 2, sprite.Height / 2);
            velocity = Vector2.Zero;
            alive = false;
            height = sprite.Height;
            width = sprite.Width;
        }
        public virtual Vector2 getPosition
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        public int ClosestAttackSpace
        {
            get
            {
                return m_ClosestAttackableSpace;
            }
            set
            {
                m_ClosestAttackableSpace = value;
            }
        }
        public virtual Vector2 GetCenter()
        {
            // Integer division applies, so a width of 65 gives an offset of 32.
            return new Vector2(getPosition.X + width / 2, getPosition.Y + height / 2);
        }
        
        public virtual void Update(float t)
        {

            // Velocity (30, 40) has length 50 and gives speed 5; a stopped object gets speed 0.
            this.animationSet.Update(t,this.velocity.Length()/10);
        }
        public virtual void UpdateIdle(float t,float animationSpeed)
        {

            this.animationSet.Update(t, animationSpeed);
        }
        //clean up animation and sprite
        public virtual void Dispose()
        {
            animationSet.Dispose();
            sprite.Dispose();
        }
    }
}
