/*
 * Helpers for the game's partial class turn particle counts into a water level and a direction
 * into a rotation angle, rebuild round state and the nine extra-life objects, and reset emitters
 * between rounds while shifting a carried-over difficulty. They also pick the nearest living extra
 * life to a column, fire pooled water squirts on a cooldown and place the charge meter. SetupReset
 * and ResetGame share fields such as playerLives and flytrapAvatar, and ResetGame's difficulty
 * change is based on lives it stored on its previous call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flytrap
{

    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        public float CalculateWaterAmounts(int currentParticles, int ParticleMax, int CurrentParticleMax)
        {
            // Example: CurrentParticleMax 100, currentParticles 40 and ParticleMax 200 give level
            // 0.3, so the result is -0.7; a level of -0.2 takes the second branch and gives
            // (-1.2)*3 = -3.6.
            float level = ((float)(CurrentParticleMax - currentParticles) / (float)ParticleMax);
            // A level of exactly zero matches here first and returns -1.
            if (level >= 0)
            {
                return level - 1;
            }
            if (level <= 0)
            {
                return (level - 1) * 3;
            }
            // Only a NaN level reaches this line, such as when the numerator and ParticleMax are
            // both zero, because every comparison with NaN is false.
            return 0;
        }

        public float CalculateAngle(Vector2 vector)
        {
            // Calculate the angle of the rotation
            float angle = 0;

            // A zero vector returns angle 0, since it has no direction to normalize.
            if (vector != Vector2.Zero)
            {
                vector.Normalize();

                // On a unit vector, Acos(Y) is the angle from the +Y axis in [0, π]. Negating it
                // when X is negative gives a signed range: (1,0) gives π/2, (-1,0) gives -π/2 and
                // (0,1) gives 0.
                angle = (float)Math.Acos(vector.Y);

                if (vector.X < 0)
                {
                    angle = -angle;
                }
            }

            return angle;
        }

        public void SetupReset()
        {
            enemies = new List<EnemyObject>();
            flytrapAvatar.IsDead = false;
            flytrapAvatar.IsGrowing = false;
            flytrapAvatar.animationSet.SetActiveAnimation(0);
            playerLives = 3;
            currentEnemyTotal = 0;
            m_LevelsSinceFly = 0;
            m_EnemyToLifeCount = 0;
            m_EnemyToLifeNeeded = 12;
            m_Difficulty = 0;
            Timer = 0;
            GamePad.SetVibration(CurrentPlayer, 0, 0);

           
            // Clearing instead of reallocating keeps the same list instance.
            if (extraLives != null)
            {
                extraLives.Clear();
            }
            // Builds one object per ExtraLifeLocation value from 0 to 8. Each location value is
            // cast from the loop index.
            for (int i = 0; i < 9; i++)
            {
                ExtraLifeObject temp = new ExtraLifeObject(smallFlytrap, 8f, (ExtraLifeLocation)i);
                temp.shriveledLife = m_XtraLifeShriveled;
                temp.screen = this.graphics.GraphicsDevice.Viewport;
                temp.width = 59;
                temp.height = 70;
                temp.getScale = 1.0f;
                temp.SetupAnimations();
                // Only indices 0, 1 and 8 start alive, and only those get animation 5.
                temp.alive = (i == 0 || i == 1 || i == 8);
                if (temp.alive)
                {
                    temp.animationSet.SetActiveAnimation(5);
                }
                temp.SetPosition();
                temp.FullGrowSound=SFXi_XtraLifeFullGrow;

                // On the first call the list does not exist yet, so it is created here before the
                // first Add.
                if (extraLives == null)
                {
                    extraLives = new List<ExtraLifeObject>();
                }

                extraLives.Add(temp);
            }


        }
        public void ResetGame(GameTime gameTime)
        {

            //Do All Resets HERE Please

            DeathExplosionEmitter.started = false;
            DeathExplosionEmitter.EndBeam();
            DeathExplosionEmitter.Reinitialize(ParticleType.FlytrapDeath, 0f, 0);
            //second emitter
            DeathExplosionEmitter2.started = false;
            DeathExplosionEmitter2.EndBeam();
            DeathExplosionEmitter2.Reinitialize(ParticleType.FlytrapDeathXtra, 0f, 0);
            WaterSprayEmitter.started = false;
            WaterSprayEmitter.EndBeam();
            WaterSprayEmitter.Reinitialize(ParticleType.WaterSplash, 0f, 0);

            // Every water beam emitter is reinitialized with .18f, while the death and splash
            // emitters above use 0f.
            foreach (ParticleEmitters emit in WaterEmitter)
            {
                emit.started = false;
                emit.EndBeam();
                emit.Reinitialize(ParticleType.WaterBeam, .18f, 0);
            }


            waveController.Reset();
            m_DayLevel = 0;
            m_TotalLivesLost = 0;
            m_VictoryTimer = 0;
            m_SpiralRadians = 0;
            m_DayColor.A = 0;

            m_FontColor.A = 0;
            m_FontColorBack.A = 0;

            m_FailureTimer = 0;

            m_PauseTimer = 60;

            m_EnemyTimer = 1.0f;

            m_MyTime = TimeOfDay.Midnight;

            // previousLives holds the lives stored by the previous reset, and playerLives is stored
            // for the next one. So each adjustment is judged on the lives recorded one reset
            // earlier.
            short previousLives = m_OldPLayerLives;

            m_OldPLayerLives = (short)playerLives;

            //1 Life
            if (previousLives <= 1)
            {
                m_AdditionalDifficulty++;
            }

            //4 or More Lives
            if (previousLives > 3)
            {
                m_AdditionalDifficulty--;
            }

            //6 or More Lives
            if (previousLives > 5)
            {
                m_AdditionalDifficulty--;
            }
            
            //2 or More Lives
            if (previousLives > 1)
            {
                m_AdditionalDifficulty--;
            }
           

            // Net changes per stored lives are: 1 or fewer gives +1, 2–3 gives -1, 4–5 gives -2,
            // and 6 or more gives -3. Example: 4 lives hits the >3 and >1 branches for -2, then
            // the clamp keeps the value within -3 to 100.
            m_AdditionalDifficulty = (short)MathHelper.Clamp(m_AdditionalDifficulty, -3f, 100);

            //Flytrap
            flytrapAvatar.animationSet.SetActiveAnimation(0);
            flytrapAvatar.animationSet.ResetCurrentAnimation();
            // Centers the flytrap horizontally on the viewport and keeps its current Y.
            flytrapAvatar.getPosition =
                new Vector2(((this.graphics.GraphicsDevice.Viewport.Width / 2) -
                (flytrapAvatar.width / 2)), flytrapAvatar.getPosition.Y);
            // Runs one avatar update with the elapsed milliseconds so the reset animation and
            // position take effect at once.
            flytrapAvatar.Update(gameTime.ElapsedGameTime.Milliseconds);

            // Music restarts unless the state is Play or GameEndLose.
            if (m_MyState != GameState.Play && m_MyState != GameState.GameEndLose)
            {
                MediaPlayer.Play(Music_1);
            }

            m_StartingTime = gameTime.TotalGameTime;


            
            
        }
        public int CalculateClosestLife(int column)
        {
            // Lives 20 or more columns away are never chosen, and -1 is returned when no living
            // life is closer.
            int bestDistance = 20;
            int lifePosition = -1;
            foreach (ExtraLifeObject elo in extraLives)
            {
                if (elo.alive == true)
                {
                    int distance = elo.ClosestAttackSpace - column;
                    if (distance < 0)
                        distance = -distance;
                    // An exact column match returns at once. For other distances the strict <
                    // keeps the first life found among ties.
                    if (distance == 0)
                    {
                        return (elo.ClosestAttackSpace);
                    }
                    else
                    {
                        if (distance < bestDistance)
                        {
                            bestDistance = distance;
                            lifePosition = elo.ClosestAttackSpace;
                        }
                    }
                }
            }
            return lifePosition;

        }
        public void FireWaterSquirt(GameTime gameTime)
        {

           
                bool found = false;
                // The cooldown counter resets once it passes 210, whether or not a free squirt is
                // found below.
                if (timeSinceLastAttack > 210)
                {
                    found = true;
                    timeSinceLastAttack = 0;
                }
            

            if (found)
            {

                // Reuses the first inactive squirt in the pool. If all are active, nothing fires
                // and score is unchanged.
                foreach (GameObject go in waterSquirts)
                {
                    if (!go.alive)
                    {
                        go.alive = true;

                        // Spawns the squirt at a fixed offset of (75, 45) from the avatar and
                        // sends it toward negative Y.
                        go.getPosition = flytrapAvatar.getPosition + new Vector2(75, 45);

                        go.velocity = new Vector2(0, -6);

                        score++;
                        break;
                    }
                }
            }
        }



        public void UpdateWaterSquirts(GameTime gameTime)
        {
        }
        public void UpdateChargeUI()
        {
            // The fill fraction of the charge is clamped to 0–1 before it is used as a position.
            float thePercentage = chargedTime / chargedTimeCap;

            thePercentage = MathHelper.Clamp(thePercentage, 0, 1.0f);

            uiChargeFillPos.X = flytrapAvatar.getPosition.X + 65;

            // Interpolates linearly from Y 768 when empty to Y 195 when full. Example: 0.5 gives
            // 384 + 97.5 = 481.5.
            uiChargeFillPos.Y = ((1.0f - thePercentage) * 768.0f) +
                (thePercentage * 195.0f);

            timeDebug2 = thePercentage;
        }

    }
}
