/*
 * Holds one level's enemy layout as an ordered list of layers, each a list of integer ids, plus
 * the level's speed, spawn and mode settings. Layers added through the one-argument AddLayer count
 * toward numEnemies or numDDASlots and become part of the starting layout. Layers added with
 * starting false are extras that Reset trims away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Flytrap
{
    class EnemyWave 
    {
        List<int> enemyLayer;
        List<List<int>> enemyWave;

        public int enemyLayers;
        public int startingLayers;

        public int currentLayer;
        public float enemySpeed = 1.0f;
        public float enemySpawnSpeed = 300.0f;

        public int numEnemies;

        public int numExtraEnemies;

        public bool flyEnabled;

        public bool IsAngryLevel;
        public bool IsAngry2Level;

        public int numDDASlots;

        public EnemyWave()
        {
            enemyWave = new List<List<int>>();
        }

        public void AddLayer(List<int> layer)
        {
            // get the total number of enemies in the layer
            foreach (int id in layer)
            {
                // Ids above 9 count as DDA slots, ids 1 to 9 as ordinary enemies, and 0 or below
                // as empty places.
                if (id > 9) // if enemy is a DDA enemy
                {
                    numDDASlots += 1;
                }
                else if ( id > 0 )
                {
                    numEnemies += 1;
                }
            }

            AddLayer(layer, true);
        }


        /// <summary>
        /// The caller's list is stored by reference, so later changes to it show up in the wave.
        /// </summary>
        public void AddLayer(List<int> layer, bool starting )
        {
            enemyLayer = layer;
            enemyWave.Add(enemyLayer);

            enemyLayers = enemyWave.Count;

            if (starting)
            {
                startingLayers = enemyWave.Count;
            }
        }

        public List<int> GetCurrentEnemyLayer(int index)
        {
            if (index < enemyWave.Count)
            {
                return enemyWave[index];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Example: 3 starting layers plus 2 extras give 5; the loop removes indexes 4 and 3, then
        /// stops once the count is back to 3.
        /// </summary>
        public void Reset()
        {
            if (enemyWave.Count > startingLayers)
            {
                for (int i = enemyLayers - 1; i > -1; i--)
                {
                    if (enemyWave != null)
                    {
                        if (enemyWave.Count > startingLayers)
                        {
                            enemyWave.RemoveAt(i);
                        }
                    }
                }
                this.enemyLayers = startingLayers;
            }
        }

        public void Dispose()
        {
            if (enemyWave != null)
            {
                enemyWave = null;
            }
        }

    }
}
