/*
 * Plays sprite-sheet animations: an AnimationSet keeps a fixed-size array of Animation objects
 * that share one texture, and an active index picks which one the frame accessors, Update and
 * GetLocation act on. Each tick the caller passes elapsed time and a velocity to
 * AnimationSet.Update, which forwards them to the active Animation. That Animation accumulates
 * scaled time, steps and wraps its frame, and rebuilds the source rectangle that GetLocation
 * returns. Setting the active index raises AnimationChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Flytrap
{
    public delegate void AnimationChangedHandler(int index);
    /// <summary>
    /// Slots fill in order from index 0, and the accessors index animationArray with
    /// activeAnimation directly, so the active index must name a slot already filled by
    /// AddAnimation.
    /// </summary>
    class AnimationSet
    {
        private int numAnimations;
        private int maxNumAnimations;
        private int activeAnimation;

        public Texture2D spriteSheet;
        public Animation[] animationArray;

        public event AnimationChangedHandler AnimationChanged;

        public int getActiveAnimation
        {
            get { return activeAnimation; }
        }

        public AnimationSet(int maxAnimations, Texture2D texture)
        {
            maxNumAnimations = maxAnimations;
            numAnimations = 0;
            spriteSheet = texture;

            activeAnimation = 0;

            animationArray = new Animation[maxNumAnimations];
        }

        public void ResetCurrentAnimation()
        {
            animationArray[activeAnimation].currentFrame = 0;
        }

        public int GetCurrentFrame()
        {
            return animationArray[activeAnimation].currentFrame;
        }

        /// <summary>
        /// Postfix decrement returns the frame from before it was lowered, and the frame may sit at
        /// -1 until the next Update wraps it.
        /// </summary>
        public int LowerCurrentFrame()
        {
            return animationArray[activeAnimation].currentFrame--;
        }

        public int NextFrame()
        {
            return animationArray[activeAnimation].currentFrame++;
        }
        public void SetFrame(int frame)
        {
            animationArray[activeAnimation].currentFrame = frame;
        }

        /// <summary>
        /// Once the array is full, further animations are dropped without error, so at most
        /// maxAnimations are stored.
        /// </summary>
        public void AddAnimation(Animation animation)
        {
            if (numAnimations < maxNumAnimations)
            {
                animationArray[numAnimations] = animation;
                numAnimations++;
            }
        }

        public void Update(float t, float velocity)
        {
            if (numAnimations > 0 && activeAnimation >= 0 && activeAnimation < animationArray.Length)
            {
                animationArray[activeAnimation].Update(t, velocity);
            }
        }

        public Rectangle GetLocation()
        {
            return animationArray[activeAnimation].GetLocation();
        }

        /// <summary>
        /// No range check is made on num, and the event fires on every call with the new index,
        /// even when the index is unchanged.
        /// </summary>
        public void SetActiveAnimation(int num)
        {
            activeAnimation = num;

            if (AnimationChanged != null)
            {
                AnimationChanged(activeAnimation);
            }
        }

        /// <summary>
        /// Writes the delay for a frame of the animation at animationIndex, which need not be the
        /// active one; AddFrameDelay ignores frame numbers at or beyond the frame count.
        /// </summary>
        public void DelayFrame( int animationIndex, int frame, float delay )
        {
            if (activeAnimation < animationArray.Length)
            {
                animationArray[animationIndex].AddFrameDelay(frame, delay);
            }
        }

        /// <summary>
        /// Returns -1 as a sentinel when frame is at or beyond the animation's frame count; stored
        /// delays default to 0.
        /// </summary>
        public float GetFrameDelay(int animationIndex, int frame)
        {
            if (activeAnimation < animationArray.Length)
            {
                if (frame < animationArray[animationIndex].frameDelay.Count)
                {
                    return animationArray[animationIndex].frameDelay[frame];
                }
            }
            return -1;
        }

        /// <summary>
        /// The IsDisposed check lets a second call pass without disposing the shared sheet twice.
        /// </summary>
        public void Dispose()
        {
            if (!spriteSheet.IsDisposed)
                spriteSheet.Dispose();
        }
    }

    /// <summary>
    /// One strip of equally sized frames laid out left to right in a single row of the sheet,
    /// starting at (x, y).
    /// </summary>
    class Animation
    {
        private Rectangle baseSheetLocation;
        private Rectangle currSheetLocation;

        private int spriteWidth;
        private int spriteHeight;
        private int frames;

        public int numLoops;
        public int currentFrame;
        private float time;

        private float animationSpeed;

        private float animationSpeedMultiplier;

        public List<float> frameDelay = new List<float>();

        public Animation(int x, int y, int width, int height, int numFrames, float speed, float speedMultiplier)
        {
            spriteWidth = width;
            spriteHeight = height;

            frames = numFrames;
            currentFrame = 0;
            time = 0;

            animationSpeed = speed;
            animationSpeedMultiplier = speedMultiplier;

            baseSheetLocation = new Rectangle(x, y, width, height);

            for (int i = 0; i < numFrames; i++)
            {
                frameDelay.Add(0);
            }
        }

        public void AddFrameDelay(int frame, float delay)
        {
            if (frameDelay.Count > frame)
                frameDelay[frame] = delay;
        }

        /// <summary>
        /// Returns the default empty rectangle until Update has run once.
        /// </summary>
        public Rectangle GetLocation()
        {
            return currSheetLocation;
        }

        /// <summary>
        /// Example: with t 16, velocity 1, multiplier 1, speed 100 and delay 0, time reaches 112 on
        /// the seventh call and exceeds 100, so the frame advances and time restarts at 0, dropping
        /// the 12 over. Zero velocity freezes the animation, and a negative one makes time fall so
        /// frames never advance.
        /// </summary>
        public void Update(float t, float velocity)
        {
            time += t * velocity * animationSpeedMultiplier;

            // A frame stepped past either end by NextFrame or LowerCurrentFrame wraps before its
            // delay is read; past the last frame it counts a loop, as below.
            if (currentFrame > frames - 1)
            {
                currentFrame = 0;
                numLoops += 1;
            }
            else if (currentFrame < 0)
            {
                currentFrame = frames - 1;
            }

            if (time > animationSpeed + frameDelay[currentFrame])
            {
                time = 0.0f;
                currentFrame += 1;

                if (currentFrame > frames - 1)
                {
                    currentFrame = 0;
                    numLoops += 1;
                }
            }

            // Frames sit side by side, so frame 3 of 32-wide sprites at base X 0 is cut from X 96
            // on the same row.
            currSheetLocation = new Rectangle(baseSheetLocation.X + currentFrame * spriteWidth, baseSheetLocation.Y, spriteWidth, spriteHeight);
        }

        public void Dispose()
        {
            //nothing to dispose of
        }

    }
}
