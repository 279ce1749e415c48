/*
 * Runs a fixed pool of Particles for one emitter: beam streams, water splashes and three kinds of
 * death burst. Init seeds the random source and allocates the pool. Reinitialize or AddParticles
 * then fills slots with type-specific velocity, scale and lifetime. The getSprite setter copies
 * the sprite size into existing slots, so it needs the pool to exist. Once started is true, each
 * Update call fires up to shootNum slots from position by advancing the current cursor, then ages,
 * moves, shrinks and culls every alive particle, and clears started when none survives. Draw
 * renders alive, active particles whose Y exceeds 100.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;


namespace Flytrap
{
    class ParticleEmitters
    {
        /// <summary>
        /// Every loop over the array runs to this count, so it has to match the array that Init and
        /// Reinitialize allocate from it.
        /// </summary>
        public int particlecount = 200;
        /// <summary>
        /// Number of fireable slots at the front of the pool; beam slots at or above it are built
        /// inactive, and AddParticles and RemoveParticles move it up or down.
        /// </summary>
        public int CurrentParticleCount = 70;

        /// <summary>
        /// Each fired particle starts here, and Update measures the WaterSplash fall height from
        /// this Y.
        /// </summary>
        public Vector2 position = Vector2.Zero;

        Texture2D sprite;
        Texture2D splashSprite;

        public Particles[] particle;

        /// <summary>
        /// Index of the next slot Update tries to fire; nothing in this class sets it back to 0.
        /// </summary>
        public int current = 0;

        /// <summary>
        /// Lifetime limit in Update calls, shared by the whole pool, so the last type built sets it
        /// for every particle.
        /// </summary>
        public int end = 55;

        /// <summary>
        /// Update does nothing until this is true, and sets it back to false once a call ends with
        /// no particle still alive.
        /// </summary>
        public bool started = false;

        System.Random randNum;
        /// <summary>
        /// How many slots Update tries to fire per call: 1 for beams and splashes, up to 150 for
        /// FlytrapDeath.
        /// </summary>
        int shootNum = 1;

        /// <summary>
        /// Gates only the firing of new slots; particles already alive keep moving while it is
        /// false.
        /// </summary>
        bool m_Shooting;
        /// <summary>
        /// Y velocity that AddParticles gives beam particles, where Reinitialize uses a fixed -8;
        /// negative Y moves up the screen.
        /// </summary>
        public float ParticleSpeed = -8f;
        public int DoubleShots = -1;
        public int CollisionRadius = 25;
        /// <summary>
        /// Increments on every started Update and resets on each shot, so it counts calls since the
        /// last slot fired.
        /// </summary>
        public int shotCount = 0;
        public bool ChangeHead = true;
        /// <summary>
        /// Turns on the downward pull and slow shrink in Update; only the death-burst types set it.
        /// </summary>
        bool m_Gravity;
        /// <summary>
        /// Used for particles with UseSplashSprite or UseSplashSpriteHead set; while it is null
        /// Draw falls back to the normal sprite.
        /// </summary>
        public Texture2D SetSplashSprite
        {
            get { return splashSprite; }
            set { splashSprite = value; }
        }
        public Texture2D getSprite
        {
            get { return sprite; }
            set 
            { 
                // The size is copied into every existing particle, so the collision box built on
                // each one's next position change uses it; particles built later start at width
                // and height 0 until this is assigned again.
                sprite = value;
                foreach (Particles w in particle)
                {
                    w.width = sprite.Width;
                    w.height = sprite.Height;
                }
            }
        }

        /// <summary>
        /// particleAmount is how many slots can be fired; the pool size comes from particlecount,
        /// so set that first.
        /// </summary>
        public void Init(int randomSeed, int particleAmount)
        {
            // The seeded generator makes splash and burst layouts repeat for the same seed; every
            // type except the beams draws from it, so Init has to run before Reinitialize or
            // AddParticles.
            randNum = new Random(randomSeed);
            CurrentParticleCount = particleAmount;

            // Fresh particles are neither alive nor active, so nothing fires or draws until
            // Reinitialize or AddParticles sets them up.
            particle = new Particles[particlecount];

            for (int i = 0; i < particlecount; i++)
            {
                particle[i] = new Particles();

                particle[i].velocity = new Vector2(0.0f, -10f);
            }
        }

        /// <summary>
        /// Each call replaces every particle, so lifeTime, position and the firing cursor state of
        /// the old pool are lost. shootNum, end and m_Gravity come from the last particle built;
        /// only the death bursts fall and shrink.
        /// </summary>
        public void Reinitialize(ParticleType type, float scale, int radians)
        {
            particle = new Particles[particlecount];
            m_Gravity = false;
            float randX;
            float randY;

            for (int i = 0; i < particlecount; i++)
            {
                switch (type)
                {
                    case ParticleType.WaterBeam:

                        randX = 0f;

                        particle[i] = new Particles();

                        particle[i].velocity = new Vector2(randX, -8f);
                        particle[i].alive = true;
                        // Only the first CurrentParticleCount slots may fire; with 70 of 200,
                        // slots 70 to 199 stay inactive until AddParticles rebuilds them.
                        particle[i].active = (i < CurrentParticleCount);
                        // radians is an int here, so only whole-radian angles are stored; Update
                        // overwrites rotation with its float angle when the slot fires.
                        particle[i].rotation = radians;
                        particle[i].scale = new Vector2(scale, scale);

                        shootNum = 1;
                        m_Shooting = true;
                        end = 48;

                        break;

                    case ParticleType.WaterSplash:
                        randX = 0f;

                        particle[i] = new Particles();

                        // Sideways drift in [-0.7, 0.7) that Update applies only once the drop has
                        // risen more than 290 pixels above the emitter.
                        particle[i].xDeviation = ((float)randNum.NextDouble() * 1.4f - 0.7f);
                        // The drop rises about 8 pixels per call, varied by up to half a pixel
                        // either way.
                        particle[i].velocity = new Vector2(randX, -8f + ((float)(randNum.NextDouble() * 1.0 - 0.5)));
                        particle[i].alive = true;
                        particle[i].active = (i < CurrentParticleCount);
                        // The cast truncates toward zero, so values such as -4.9 and 4.9 become -4
                        // and 4.
                        particle[i].rotationspeed = (int)(randNum.NextDouble() * 10 - 5);
                        // Scale X falls in [0, 0.4) and is copied to Y so the drop stays round.
                        particle[i].scale.X = 0.4f * (float)randNum.NextDouble();
                        particle[i].scale.Y = particle[i].scale.X;

                        shootNum = 1;
                        m_Shooting = true;
                        end = 50;

                        break;

                    case ParticleType.BigBeam:
                        randX = 0f;

                        particle[i] = new Particles();

                        particle[i].velocity = new Vector2(randX, -8f);
                        particle[i].alive = true;
                        particle[i].active = (i < CurrentParticleCount);
                        particle[i].rotation = radians;
                        particle[i].scale = new Vector2(scale, scale);

                        shootNum = 1;
                        m_Shooting = true;
                        end = 47;
                        // Only BigBeam writes the collision radius, and nothing in this class sets
                        // it back, so it stays 70 after a later rebuild with another type.
                        CollisionRadius = 70;
                        break;

                    case ParticleType.FlytrapDeath:
                        // Pieces spread sideways in [-17.5, 17.5) and start upward at up to 20
                        // pixels per call; the gravity in Update turns them back down.
                        randX = (float)randNum.NextDouble() * 35 - 17.5f;
                        randY = (float)randNum.NextDouble() * -20;

                        particle[i] = new Particles();

                        particle[i].velocity = new Vector2(randX, randY);
                        particle[i].alive = true;
                        // Death bursts make every slot active, regardless of CurrentParticleCount.
                        particle[i].active = true;

                        // Each axis gets its own random factor, so a piece's X and Y scales each
                        // fall in [0, 0.8) independently.
                        particle[i].scale = new Vector2(0.2f * (float)randNum.NextDouble() * 4, 0.2f * (float)randNum.NextDouble() * 4);

                        // With 150 tries per call, a burst of up to 150 slots fires in a single
                        // Update.
                        shootNum = 150;
                        m_Shooting = true;
                        end = 180;
                        m_Gravity = true;

                        break;


                    case ParticleType.ExtraLifeDeath:
                        randX = (float)randNum.NextDouble() * 20 - 10;
                        randY = (float)randNum.NextDouble() * -10;

                        particle[i] = new Particles();

                        particle[i].velocity = new Vector2(randX, randY);
                        particle[i].alive = true;
                        particle[i].active = true;
                        particle[i].rotationspeed = (int)(randNum.NextDouble() * 10 - 5);
                        particle[i].scale = new Vector2(0.2f * (float)randNum.NextDouble() * 4, 0.2f * (float)randNum.NextDouble() * 4);

                        shootNum = 80;
                        m_Shooting = true;
                        // An ExtraLifeDeath piece is killed once its lifeTime passes 12.
                        end = 12;
                        m_Gravity = true;

                        break;

                    case ParticleType.FlytrapDeathXtra:
                        randX = (float)randNum.NextDouble() * 10 - 5;
                        randY = (float)randNum.NextDouble() * -10;

                        particle[i] = new Particles();

                        particle[i].velocity = new Vector2(randX, randY);
                        particle[i].alive = true;
                        particle[i].active = true;

                        particle[i].scale = new Vector2(0.2f * (float)randNum.NextDouble() * 4, 0.2f * (float)randNum.NextDouble() * 4);

                        shootNum = 10;
                        m_Shooting = true;
                        end = 180;
                        m_Gravity = true;

                        break;
                }
                // Update reads this tag to give WaterSplash particles their fall.
                particle[i].MyType = type;
            }
        }

        public void Update(GameTime gameTime, bool autoScale, float radians)
        {
            if (started)
            {
                shotCount++;

                for (int n = 0; n < shootNum; n++)
                {
                    // Firing needs the cursor inside the pool, shooting on and the slot active;
                    // inactive beam slots at CurrentParticleCount and above stop the stream.
                    if (current < particlecount && m_Shooting && particle[current].active)
                    {
                        particle[current].alive = true;
                        // Adding n spaces particles fired in the same call one pixel apart
                        // downward; a FlytrapDeath call places them at position.Y + 0, 1, 2 and so
                        // on.
                        particle[current].getPosition = new Vector2(position.X, position.Y + n);
                        particle[current].startingXPosition = position.X;
                        // Splash-sprite particles keep their own rotation; all others take the
                        // angle passed to this call.
                        if (!particle[current].UseSplashSprite && !particle[current].UseSplashSpriteHead)
                        {
                            particle[current].rotation = radians;
                        }
                        current++;

                        // current never passes CurrentParticleCount, so firing stops once those
                        // slots are used up instead of wrapping.
                        current = (int)MathHelper.Clamp((float)current, 0, CurrentParticleCount);
                        shotCount = 0;
                    }
                }

                bool finished = true;
                for (int i = 0; i < particlecount; i++)
                {
                    if (particle[i].alive == true)
                    {
                        // lifeTime is not reset when a slot fires, so it counts every Update in
                        // which the slot was alive.
                        particle[i].lifeTime += 1;

                        // With end 48, a beam drop is killed on the call that raises its lifeTime
                        // to 49.
                        if (particle[i].lifeTime > end || particle[i].getPosition.Y < 0)
                        {
                            particle[i].alive = false;
                        }
                        else
                        {               
                            // Rising about 8 pixels per call, a splash drop passes 290 pixels
                            // above the emitter after roughly 37 calls and only then starts to
                            // drift and fall.
                            if (position.Y - particle[i].getPosition.Y > 290 && particle[i].MyType == ParticleType.WaterSplash && particle[i].alive && particle[i].getPosition.Y != 0)
                            {
                                particle[i].velocity = new Vector2(particle[i].xDeviation, particle[i].velocity.Y);
                                // Adding 0.45 per call makes a drop rising at 8 stop climbing
                                // after about 18 calls and then fall.
                                particle[i].velocity += new Vector2(0, 0.45f);
                                // Only X is tested, which equals Y for splash drops; at 0.015 per
                                // call, a 0.3 drop reaches zero in 20 calls.
                                if ((particle[i].scale - new Vector2(0.015f, 0.015f)).X >= 0)
                                {
                                    particle[i].scale -= new Vector2(0.015f, 0.015f);
                                }
                            }

                            if (m_Gravity)
                            {
                                // At 0.15 per call, a piece launched at -20 stops rising after
                                // about 133 calls, inside FlytrapDeath's 180-call life.
                                particle[i].velocity += new Vector2(0.0f, 0.15f);
                                if ((particle[i].scale - new Vector2(0.005f, 0.005f)).X >= 0)
                                {
                                    // Vector2.Max keeps Y from going negative when only X was
                                    // checked; a 0.8 piece takes 160 calls to shrink away.
                                    particle[i].scale = Vector2.Max(particle[i].scale - new Vector2(0.005f, 0.005f), Vector2.Zero);
                                }
                            }

                            particle[i].getPosition = particle[i].getPosition + particle[i].velocity;

                            if (autoScale)
                            {
                                // Shrinks 2% per call, then clamps to [0.0005, 1]; 0.5 becomes
                                // 0.49 after one call, and a particle never quite vanishes.
                                particle[i].scale *= new Vector2(0.98f, 0.98f);
                                particle[i].scale = new Vector2(MathHelper.Clamp(particle[i].scale.X, 0.0005f, 1), MathHelper.Clamp(particle[i].scale.Y, 0.0005f, 1));    
                            }
                            
                            // A particle above 0 or below 1000 dies; any survivor keeps finished
                            // false.
                            if (particle[i].getPosition.Y < 0)
                            {
                                particle[i].alive = false;
                            }
                            else if (particle[i].getPosition.Y > 1000)
                            {
                                particle[i].alive = false;
                            }
                            else
                            {
                                finished = false;
                            }                        
                        }
                    }
                }
                // With no survivor this call, the emitter stops until started is set again.
                started = !finished;
                                
            }

        }

        public void AddParticles(int NumParticles, ParticleType type, float scale, int radians)
        {
            // The whole request is refused if the pool lacks room; adding 150 on top of 70 exceeds
            // 200 and adds nothing.
            if (NumParticles + CurrentParticleCount > particlecount)
            {
                return;
            }

            float randX;
            float randY;

            // Rebuilds the slots just past the current count, replacing whatever particles sat
            // there, including ones RemoveParticles deactivated.
            for (int i = CurrentParticleCount; i < CurrentParticleCount + NumParticles; i++)
            {

                switch (type)
                {
                    case ParticleType.BigBeam:
                    // BigBeam shares the beam setup here, so, unlike in Reinitialize, it gets end
                    // 48 and CollisionRadius is left as it was.
                    case ParticleType.WaterBeam:

                        randX = 0f;

                        particle[i] = new Particles();

                        particle[i].velocity = new Vector2(randX, ParticleSpeed);
                        particle[i].alive = true;
                        // Added slots are active because they lie inside the raised count.
                        particle[i].active = true;                  
                        particle[i].rotation = radians;
                        particle[i].scale = new Vector2(scale, scale);


                        shootNum = 1;
                        m_Shooting = true;
                        end = 48;

                        break;

                    case ParticleType.WaterSplash:
                        randX = 0f;

                        particle[i] = new Particles();

                        particle[i].xDeviation = ((float)randNum.NextDouble() * 1.4f - 0.7f);
                        particle[i].velocity = new Vector2(randX, -8f + ((float)(randNum.NextDouble() * 1.0 - 0.5)));
                        particle[i].alive = true;
                        particle[i].active = true;
                        particle[i].rotationspeed = (int)(randNum.NextDouble() * 10 - 5);
                        particle[i].scale.X = 0.4f * (float)randNum.NextDouble();
                        particle[i].scale.Y = particle[i].scale.X;

                        shootNum = 1;
                        m_Shooting = true;
                        end = 50;

                        break;

                    case ParticleType.FlytrapDeath:
                        randX = (float)randNum.NextDouble() * 35 - 17.5f;
                        randY = (float)randNum.NextDouble() * -20;

                        particle[i] = new Particles();

                        particle[i].velocity = new Vector2(randX, randY);
                        particle[i].alive = true;
                        particle[i].active = true;

                        particle[i].scale = new Vector2(0.2f * (float)randNum.NextDouble() * 4, 0.2f * (float)randNum.NextDouble() * 4);

                        shootNum = 150;
                        m_Shooting = true;
                        end = 180;
                        m_Gravity = true;

                        break;


                    case ParticleType.ExtraLifeDeath:
                        randX = (float)randNum.NextDouble() * 20 - 10;
                        randY = (float)randNum.NextDouble() * -10;

                        particle[i] = new Particles();

                        particle[i].velocity = new Vector2(randX, randY);
                        particle[i].alive = true;
                        particle[i].active = true;
                        particle[i].rotationspeed = (int)(randNum.NextDouble() * 10 - 5);
                        particle[i].scale = new Vector2(0.2f * (float)randNum.NextDouble() * 4, 0.2f * (float)randNum.NextDouble() * 4);
                        shootNum = 80;
                        m_Shooting = true;
                        end = 12;
                        m_Gravity = true;

                        break;

                    case ParticleType.FlytrapDeathXtra:
                        randX = (float)randNum.NextDouble() * 10 - 5;
                        randY = (float)randNum.NextDouble() * -10;

                        particle[i] = new Particles();

                        particle[i].velocity = new Vector2(randX, randY);
                        particle[i].alive = true;
                        particle[i].active = true;

                        particle[i].scale = new Vector2(0.2f * (float)randNum.NextDouble() * 4, 0.2f * (float)randNum.NextDouble() * 4);

                        shootNum = 10;
                        m_Shooting = true;
                        end = 180;
                        m_Gravity = true;

                        break;
                }
                particle[i].MyType = type;
            }

            // Raising the count lets the cursor clamp in Update reach the new slots; 70 plus 20
            // lets firing advance to slot 89.
            CurrentParticleCount += NumParticles;
        }

        /// <summary>
        /// Deactivates the top NumParticles slots and lowers the count; with a count of 90,
        /// removing 20 deactivates slots 89 down to 70 and leaves 70, and asking for more than the
        /// count changes nothing.
        /// </summary>
        public void RemoveParticles(int NumParticles)
        {
            if (NumParticles > CurrentParticleCount)
            {
                return;
            }
            for (int i = CurrentParticleCount - 1; i >= CurrentParticleCount - NumParticles; i--)
            {
                // Inactive slots are no longer fired or drawn, but a particle already alive there
                // still ages and moves in Update.
                particle[i].active = false;

            }
            
            CurrentParticleCount -= NumParticles;

        }

        /// <summary>
        /// Stops new shots only; particles in flight finish their paths, and Update still clears
        /// started once they are gone.
        /// </summary>
        public void EndBeam()
        {
            m_Shooting = false;
        }

        /// <summary>
        /// Firing resumes from the current cursor, so slots already used are not fired again.
        /// </summary>
        public void ResumeBeam()
        {
            m_Shooting = true;
        }

        public void Draw(SpriteBatch sb)
        {
            for (int i = 0; i < particlecount; i++)
            {
                // Particles at Y of 100 or less are skipped, which also hides slots still sitting
                // at the origin.
                if (particle[i].alive && particle[i].active && particle[i].getPosition.Y > 100)
                {
                    Color color = Color.White; 
                    // From Color.White the first draw gives 252, clamped to 180, and each later
                    // draw lowers it by 3, reaching 0 after 60 more draws.
                    particle[i].dropColor.A -= 3;
                    particle[i].dropColor.A = (byte)MathHelper.Clamp(particle[i].dropColor.A, 0, 180);
                    // Only this path uses the fading dropColor; splash heads and the normal sprite
                    // draw in white.
                    if (particle[i].UseSplashSprite && splashSprite != null)
                    {
                                               
                        // The origin at the texture's centre draws the sprite centred on the
                        // particle position and rotates it about that point.
                        sb.Draw(splashSprite, particle[i].getPosition, null, particle[i].dropColor,
                            particle[i].rotation, new Vector2(splashSprite.Width / 2, splashSprite.Height / 2), particle[i].scale, SpriteEffects.None, 0f);
                    }
                    else if (particle[i].UseSplashSpriteHead && splashSprite != null)
                    {
                        sb.Draw(splashSprite, particle[i].getPosition, null, color,
                            particle[i].rotation, new Vector2(splashSprite.Width / 2, splashSprite.Height / 2), particle[i].scale, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        // The normal sprite uses layer depth 1, and the splash paths use 0; this
                        // matters only when the SpriteBatch sorts by depth.
                        sb.Draw(sprite, particle[i].getPosition, null, color,
                            particle[i].rotation, new Vector2(sprite.Width / 2, sprite.Height / 2), particle[i].scale, SpriteEffects.None, 1f);
                    }
                }
            }
        }

    }


}
