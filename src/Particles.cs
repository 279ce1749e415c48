/*
 * Holds one particle's motion, appearance and lifetime state, which ParticleEmitters reads and
 * writes directly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Flytrap
{
    class Particles
    {
        //---------------------------------------------------------------------- 
        //Vars
        //----------------------------------------------------------------------
        Vector2 position = Vector2.Zero;
        public Vector2 velocity = Vector2.Zero;
        public Vector2 scale = new Vector2(0.015f, 0.015f);
        public bool alive;
        public bool active;
        public int lifeTime = 0;
        public bool tangible = true;
        public float rotation;
        public float rotationspeed = 0.0f;
        public Rectangle collisionBox = new Rectangle();
        public Color dropColor = Color.White;
        public int width;
        public int height;
        public float startingXPosition = 0;
        public bool UseSplashSprite = false;
        public bool UseSplashSpriteHead = false;
        public ParticleType MyType;
        public float xDeviation;

        /// <summary>
        /// While tangible is true, setting the position rebuilds the collision box, with its
        /// top-left corner at the position and the unscaled width and height.
        /// </summary>
        public Vector2 getPosition
        {
            get { return position; }
            set 
            {
                position = value;
                if (tangible)
                {
                    collisionBox = new Rectangle((int)position.X, (int)position.Y, width, height);
                }
            }
        }

        public Vector2 GetCenter()
        {
            // Integer division halves width and height first: width 64 with scale.X 0.5 gives X +
            // 16, and width 65 also halves to 32.
            return new Vector2(getPosition.X + width / 2 * (1 - scale.X), getPosition.Y + height / 2 * (1 - scale.Y));
        }
    }
}
