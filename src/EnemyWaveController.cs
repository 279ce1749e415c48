/*
 * Steps through a sequence of EnemyWave levels with two cursors, currentLevel and currentLayer.
 * The caller pulls layers with NextLayer until IsLastLayer is true, then calls NextLevel.
 * NextLevel advances the level and copies the next wave's speed, spawn speed and mode flags into
 * the controller's own fields. Extra enemies are tracked per wave and capped by its DDA slots, and
 * Reset rewinds both cursors and every wave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Flytrap
{
    class EnemyWaveController
    {
        public int maxLevels;
        public int currentLevel;

        public int currentLayer;

        public bool IsAngrylevel;
        public bool IsAngry2level;

        List<EnemyWave> Enemies;

        public float currentSpeed = 1.0f;
        public float currentSpawnSpeed = 300.0f;

        public bool FlyEnabled = true;

        public EnemyWaveController()
        {
            Enemies = new List<EnemyWave>();
        }

        /// <summary>
        /// Unknown wave numbers are ignored. The layer is added as a non-starting extra, so Reset
        /// removes it and it adds nothing to numEnemies.
        /// </summary>
        public void AddLayer(List<int> layer, int waveNumber)
        {
            if (Enemies.Count > waveNumber)
            {
                Enemies[waveNumber].AddLayer(layer, false);
            }
        }

        public void AddWave(EnemyWave wave)
        {
            Enemies.Add(wave);
            maxLevels = Enemies.Count;
        }

        /// <summary>
        /// currentLayer counts the layers handed out: after a reset the first call raises it to 1
        /// and returns layer 0, and past the end the wave returns null.
        /// </summary>
        public List<int> NextLayer()
        {
            if (currentLevel < Enemies.Count)
            {
                currentLayer++;
                return Enemies[currentLevel].GetCurrentEnemyLayer(currentLayer - 1);
            }
            else
            {
                return null;
            }
        }

        public bool IsLastLayer()
        {
            return currentLayer >= Enemies[currentLevel].enemyLayers;
        }

        /// <summary>
        /// Returns -2 while layers remain, and -1 when there is no next level or the level is out
        /// of range; otherwise it returns the old level index. From level 0 with all layers served
        /// and three waves, it returns 0 and moves to level 1.
        /// </summary>
        public int NextLevel()
        {
            if( currentLevel < Enemies.Count )
            {
                if (currentLayer >= Enemies[currentLevel].enemyLayers)
                {
                    if (Enemies.Count > currentLevel+1)
                    {
                        currentLayer = 0;
                        currentSpeed = Enemies[currentLevel+1].enemySpeed;
                        currentSpawnSpeed = Enemies[currentLevel + 1].enemySpawnSpeed;

                        IsAngrylevel = Enemies[currentLevel + 1].IsAngryLevel;
                        IsAngry2level = Enemies[currentLevel + 1].IsAngry2Level;
                        FlyEnabled = Enemies[currentLevel+1].flyEnabled;

                        return currentLevel++;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -2;
                }
            }
            else
            {
                return -1;
            }
        }


        public void Reset()
        {
            currentLayer = 0;
            currentLevel = 0;
            foreach (EnemyWave wave in Enemies)
            {
                wave.currentLayer = 0;
                wave.numExtraEnemies = 0;

                wave.Reset();
            }
        }

        /// <summary>
        /// Takes a parameter of the number of enemies currently on the stage and compares it to the total numEnemies of the current level.
        /// </summary>
        public bool allEnemiesRemoved(int numEnemies)
        {
            return numEnemies >= ( Enemies[currentLevel].numEnemies + Enemies[currentLevel].numExtraEnemies );
        }


        /// <summary>
        /// returns the number of enemies including extra enemies
        /// </summary>
        public int getEnemies()
        {
            if (Enemies.Count > currentLevel)
            {
                return Enemies[currentLevel].numEnemies + Enemies[currentLevel].numExtraEnemies;
            }
            return 0;
        }

        /// <summary>
        /// numEnemies may be negative, and the total is clamped to 0..numDDASlots, so with 3 slots
        /// and 2 extras, adding 4 gives 3.
        /// </summary>
        public int AddEnemies(int numEnemies)
        {
            Enemies[currentLevel].numExtraEnemies += numEnemies;
            Enemies[currentLevel].numExtraEnemies = (int)MathHelper.Clamp(
                (float)Enemies[currentLevel].numExtraEnemies,
                0.0f,
                (float)Enemies[currentLevel].numDDASlots
                );

            return Enemies[currentLevel].numExtraEnemies;
        }

        public int NumDDASlots()
        {
            return Enemies[currentLevel].numDDASlots;
        }
    }
}
