/*
 * Builds the game's whole enemy wave script in one method. ReInitialize creates a fresh
 * EnemyWaveController, then builds twenty-nine EnemyWave objects in turn and hands each to it with
 * AddWave. Each wave is a list of rows of nine integer codes, added with AddLayer, plus an enemy
 * speed, a spawn speed and, on every fourth wave, the IsAngryLevel flag. The member enemyWave
 * holds the one wave under construction, so every block must allocate a new wave before filling
 * it. Only the first block touches other state, seeding waveController.currentSpeed and
 * m_EnemyTimer.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
namespace Flytrap
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Each call replays the same fixed script, so the controller ends up with identical waves
        /// in identical order every time. To tune a wave, edit its block; to add one, insert a
        /// block where it should fall in the sequence.
        /// </summary>
        public void ReInitialize()
        {
            // A new controller is built instead of reusing the old one, so a second call adds its
            // twenty-nine waves to a new object rather than to the list from an earlier call.
            waveController = new EnemyWaveController();

            // The first wave holds one row of nine zeros, the only all-zero row in the method. Its
            // spawn speed of 1.0 is far under the next smallest value in the script, which is 50.
            enemyWave = new EnemyWave();
            // Every AddLayer call gets its own newly allocated nine-element list, so no two rows
            // share a list and one row can be edited without touching another; new rows should
            // keep the same nine entries.
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.enemySpeed = 1.0f;
            enemyWave.enemySpawnSpeed = 1.0f;
            waveController.AddWave(enemyWave);
            // The chained assignment runs right to left: enemySpeed is set to 1.0 again, and that
            // same 1.0 becomes waveController.currentSpeed, so the controller starts at the speed
            // given to this wave just above.
            waveController.currentSpeed = enemyWave.enemySpeed = 1.0f;
            // This reads enemySpawnSpeed from the wave still held in enemyWave, giving 1.0 here.
            // It has to run before enemyWave is replaced on the next line, or the timer would
            // start at the second wave's 275 instead.
            m_EnemyTimer = enemyWave.enemySpawnSpeed;
            // Wave two has nine rows that use only the code 1 and place it only in lanes 2, 4 and
            // 6; its last four rows repeat its first, second, third and fifth rows.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 0, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 1, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 0, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 1, 0, 0, 0, 0 });
            enemyWave.enemySpeed = 1.0f;
            // The jump from the first wave's 1.0 to 275 here is the largest change in spawn speed
            // between neighbouring waves anywhere in the script.
            enemyWave.enemySpawnSpeed = 275.0f;
            waveController.AddWave(enemyWave);



            // Wave three's ten rows are nearly all 4s, with 1s only in its eighth and tenth rows;
            // its sixth and seventh rows repeat its first two.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 0, 0, 0, 4, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 4, 4, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 4, 4, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 4, 4, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 0, 0, 0, 4, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 1, 4, 1, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 4, 0, 4, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 1, 4, 0, 0, 0, 0 });
            // The first three waves all keep a speed of 1.0; it first rises, to 1.1, in the next
            // wave.
            enemyWave.enemySpeed = 1.0f;
            enemyWave.enemySpawnSpeed = 300.0f;
            waveController.AddWave(enemyWave);

            // Wave four has eight rows of 1s set two lanes apart, such as lanes 0 and 2 or 6 and
            // 8; its sixth and seventh rows repeat its first two, and its third and fifth rows are
            // equal.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 1, 0, 1, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 1, 0, 1 });
            enemyWave.AddLayer(new List<int>() { 0, 1, 0, 1, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 1, 0, 1 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 1, 0, 1, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 0, 1, 0, 1 });
            // This is the first wave flagged IsAngryLevel. The flag then recurs on waves 8, 12,
            // 16, 20, 24 and 28, so inserting or removing a block earlier in the list moves the
            // flagged waves off that every-fourth spacing.
            enemyWave.IsAngryLevel = true;
            enemyWave.enemySpeed = 1.1f;
            // Its spawn speed of 350 is the largest in the script, paired here with a speed of
            // 1.1.
            enemyWave.enemySpawnSpeed = 350.0f;
            waveController.AddWave(enemyWave);

            // Wave five mixes 4, 6, 13 and 15 over seven rows; each 15 sits in lane 0 with a 6
            // beside it in lane 1.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 6, 13, 6, 13, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 15, 6, 6, 6, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 0, 4, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 15, 6, 6, 6, 6, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 4, 4, 13, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 1, 4, 1, 4, 0, 0 });
            enemyWave.enemySpeed = 1.2f;
            enemyWave.enemySpawnSpeed = 270.0f;
            waveController.AddWave(enemyWave);

            // Wave six is mostly 3s over nine rows, with a single row of 9s in lanes 6 and 8; its
            // third and sixth rows are equal, as are its fifth and seventh.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 3, 0, 3, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 3, 0, 3, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 3, 3, 3, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 9, 0, 9 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 0, 0, 3, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 3, 3, 3, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 0, 0, 3, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 3, 3, 3, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 3, 3, 0, 0, 0, 0 });
            enemyWave.enemySpeed = 1.1f;
            // Apart from the first wave's 1.0, only the thirty-three-row wave's 50 is smaller than
            // this 80.
            enemyWave.enemySpawnSpeed = 80.0f;
            waveController.AddWave(enemyWave);
            
            // Wave seven uses 9s and 4s over seven rows, with a single 18 beside a 9 in its first
            // row.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 9, 18, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 9, 0, 0, 4, 4, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 9, 0, 0, 0, 4, 4, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 9, 0, 0, 9, 9, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 9, 0, 9, 4, 4, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 9, 0, 0, 0, 0, 4, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 4, 4, 4, 0 });
            enemyWave.enemySpeed = 1.2f;
            enemyWave.enemySpawnSpeed = 240.0f;
            waveController.AddWave(enemyWave);

            // Wave eight, the second angry wave, has twelve rows. Its third to sixth rows step a
            // single 1 from lane 3 to lane 6, one lane per row, and its tenth and eleventh rows
            // repeat its fifth and sixth.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 1, 0, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 1, 10, 10, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 1, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 1, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 1, 1, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 1, 1, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 0, 4, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 1, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 1, 4, 0, 0, 0, 0 });
            enemyWave.IsAngryLevel = true;
            enemyWave.enemySpeed = 1.2f;
            // At 150 this is the lowest spawn speed among the seven angry waves; the other six
            // range from 220 to 350.
            enemyWave.enemySpawnSpeed = 150f;
            waveController.AddWave(enemyWave);

            // Wave nine opens with a lone 2 in lane 4 and repeats that same row as its eighth,
            // filling the rows around it with 1s, 3s and one 10.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 2, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 3, 0, 3, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 1, 1, 1, 1, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 3, 3, 3 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 10, 1, 1, 1, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 3, 3, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 1, 1, 1, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 2, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 0, 0, 3, 3, 3, 0 });
            enemyWave.enemySpeed = 1.3f;
            enemyWave.enemySpawnSpeed = 200.0f;
            waveController.AddWave(enemyWave);

            // Wave ten uses only 6 and 15 over six rows and drops the speed back to 1.0 after the
            // 1.3 of wave nine.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 6, 6, 6 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 15, 6, 0, 6, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 6, 6, 15, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 6, 6, 6, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 15, 0, 6, 6, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 6, 0, 6, 0, 6, 0, 0 });
            enemyWave.enemySpeed = 1.0f;
            enemyWave.enemySpawnSpeed = 260f;
            waveController.AddWave(enemyWave);

            // Wave eleven starts with a row of 9s, then alternates rows of 6s and 3s. Every row
            // except its seventh, which has two 3s, is a run of three adjacent lanes.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 9, 9, 9, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 6, 6, 6, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 3, 3, 3, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 6, 6, 6, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 3, 3, 3, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 6, 6, 6, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 3, 3, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 6, 6, 6, 0, 0, 0, 0, 0 });
            enemyWave.enemySpeed = 1.1f;
            enemyWave.enemySpawnSpeed = 200f;
            waveController.AddWave(enemyWave);

            // Wave twelve, the third angry wave, spreads 9, 1, 6 and 4 over nine rows and reuses
            // wave two's spawn speed of 275.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 9, 9, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 1, 0, 1, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 6, 6, 6, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 6, 6, 6, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 1, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 9, 9, 9, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 1, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 1, 1, 1, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 4, 4, 0, 0, 4, 0, 0, 0 });
            enemyWave.IsAngryLevel = true;
            enemyWave.enemySpeed = 1.1f;
            enemyWave.enemySpawnSpeed = 275f;
            waveController.AddWave(enemyWave);

            // Wave thirteen alternates rows of 7s and 4s for five rows, then ends with a row that
            // holds both codes.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 7, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 7, 7, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 4, 4, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 7, 7, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 4, 0, 0, 0, 7, 7 });
            // A speed of 1.3 ties the highest so far, first reached in wave nine.
            enemyWave.enemySpeed = 1.3f;
            enemyWave.enemySpawnSpeed = 200f;
            waveController.AddWave(enemyWave);

            // Wave fourteen has thirty-three rows, each a single 1. It walks from lane 0 to lane 8
            // in nine rows, back to lane 0 in eight, out to lane 8 again in eight and back in
            // eight, so 9 + 8 + 8 + 8 = 33.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 1, 0, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 1, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 1, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 1, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 1, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0, 1 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 1, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 1, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 1, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 1, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 1, 0, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 1, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 1, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 1, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 1, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0, 1 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 1, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 1, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 1, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 1, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 1, 0, 0, 0, 0, 0, 0, 0, 0 });
            // Its speed of 0.75 is the only one below 1.0 in the script, and its spawn speed of 50
            // is the smallest after the first wave's 1.0.
            enemyWave.enemySpeed = 0.75f;
            enemyWave.enemySpawnSpeed = 50f;
            waveController.AddWave(enemyWave);

            // Wave fifteen mixes 3s and 12s, with a lone 2 in every third row: lane 1 in row
            // three, lane 5 in row six and lane 2 in row nine.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 0, 12, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 3, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 2, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 12, 3, 0, 3, 3 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 12, 0, 3, 3, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 2, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 3, 3, 12, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 12, 3, 3, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 2, 0, 0, 0, 0, 0, 0 });
            enemyWave.enemySpeed = 1.4f;
            // The integer literal 210 converts implicitly to the float 210f, so it needs no
            // suffix; the same holds for the other unsuffixed spawn speeds further down.
            enemyWave.enemySpawnSpeed = 210;
            waveController.AddWave(enemyWave);

            // Wave sixteen, the fourth angry wave, uses only 4 and 7 over six rows. From its
            // second to its fourth row the single 7 moves one lane right per row, from lane 1 to
            // lane 3.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 4, 0, 0, 7, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 7, 0, 4, 0, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 7, 0, 4, 0, 4, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 7, 0, 0, 4, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 4, 4, 0, 7, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 7, 7, 4, 4, 0 });
            enemyWave.IsAngryLevel = true;
            enemyWave.enemySpeed = 1.1f;
            enemyWave.enemySpawnSpeed = 250f;
            waveController.AddWave(enemyWave);

            // Wave seventeen puts a 13 in lane 7 in its second and sixth rows. Its seventh and
            // eighth rows carry the same 13, 5, 4 triple, shifted two lanes right.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 4, 4, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 4, 4, 13, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 5, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 6, 6, 6, 6, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 4, 0, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 0, 4, 13, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 13, 5, 4, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 13, 5, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 0, 4, 0, 0, 0, 0 });
            enemyWave.enemySpeed = 1.1f;
            // The 300 here equals wave three's spawn speed and is the third largest value in the
            // script, after 350 and 310.
            enemyWave.enemySpawnSpeed = 300f;
            waveController.AddWave(enemyWave);

            // Wave eighteen cycles 9s, 3s and 6s across seven rows; every run of 9s begins in lane
            // 0 or lane 1.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 9, 9, 9, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 3, 3, 3, 3 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 6, 6, 6, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 9, 9, 9, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 3, 3, 3, 3, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 9, 9, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 6, 0, 6, 0, 6, 0 });
            enemyWave.enemySpeed = 1.3f;
            enemyWave.enemySpawnSpeed = 250f;
            waveController.AddWave(enemyWave);

            // Wave nineteen's first three rows each place 15, 4, 1 and 6 in four adjacent lanes,
            // in two different orders and at two positions. The codes 7 and 8 appear in it only as
            // lone entries.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 15, 4, 1, 6, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 15, 4, 1, 6, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 15, 1, 4, 6, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 0, 4, 0, 13, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 7, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 15, 4, 4, 6, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 8, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 13, 1, 4, 1, 0, 0, 0 });
            enemyWave.enemySpeed = 1.3f;
            enemyWave.enemySpawnSpeed = 230f;
            waveController.AddWave(enemyWave);

            // Wave twenty, the fifth angry wave, repeats a 10 followed by three 1s in its first
            // and fourth rows, the second copy two lanes further left.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 10, 1, 1, 1, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 0, 4, 13, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 9, 0, 9, 18, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 10, 1, 1, 1, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 7, 0, 7, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 7, 0, 7, 0, 0, 0, 0, 0 });
            enemyWave.IsAngryLevel = true;
            enemyWave.enemySpeed = 1.2f;
            enemyWave.enemySpawnSpeed = 250f;
            waveController.AddWave(enemyWave);

            // Wave twenty-one places a lone 8 in lane 1 in its fourth and ninth rows, and every 18
            // in it sits next to a 9 or a 7.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 9, 9, 18, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 7, 9, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 7, 0, 9, 18, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 8, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 9, 18, 9, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 9, 7, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 18, 7, 9, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 18, 9, 7, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 8, 0, 0, 0, 0, 0, 0, 0 });
            // Its speed of 1.7 is the highest in the script. With the next two waves' 1.5 and 1.6,
            // it forms the three fastest waves in a row.
            enemyWave.enemySpeed = 1.7f;
            enemyWave.enemySpawnSpeed = 310f;
            waveController.AddWave(enemyWave);
            enemyWave = new EnemyWave();
            // Seventeen rows, mostly a single 4 per row with occasional 13s. Its spawn speed of
            // 100 gives the third-smallest non-initial value, after 50 and 80.
            enemyWave.AddLayer(new List<int>() { 0, 4, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 4, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 4, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 4, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 4, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 13, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 13, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 13, 4, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 13, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 4, 4, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 4, 4, 0 });
            enemyWave.enemySpeed = 1.5f;
            enemyWave.enemySpawnSpeed = 100;
            waveController.AddWave(enemyWave);

            // Wave twenty-three has seven rows, each a single 5; its last two rows repeat its
            // first two, lane 3 then lane 0.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 5, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 5, 0, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 5, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 5, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 5, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 5, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 5, 0, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.enemySpeed = 1.6f;
            enemyWave.enemySpawnSpeed = 200;
            waveController.AddWave(enemyWave);

            // Wave twenty-four, the sixth angry wave, has a lone 7 in lane 4 in both its first and
            // fifth rows, and places 8s singly, in lanes 3 and 4.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 7, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 1, 13, 1, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 8, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 0, 1, 0, 4, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 7, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 5, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 8, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 1, 0, 1, 0, 13, 0 });
            enemyWave.IsAngryLevel = true;
            // At 1.0 its speed is the lowest of any angry wave; the other six run from 1.1 to 1.2.
            enemyWave.enemySpeed = 1.0f;
            enemyWave.enemySpawnSpeed = 220f;
            waveController.AddWave(enemyWave);

            // Wave twenty-five has sixteen rows and the widest mix of codes of any wave, using ten
            // of them: 1, 2, 3, 4, 5, 7, 8, 9, 12 and 18. Its first row fills every even lane.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 3, 0, 3, 0, 3, 0, 3, 0, 12 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 2, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 7, 9, 18 });
            enemyWave.AddLayer(new List<int>() { 0, 4, 4, 4, 4, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 8, 0, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 4, 4, 4, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 4, 5, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 1, 4, 1, 4 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 4, 5, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 9, 7, 7, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 8, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 18, 7, 9, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 4, 5, 4, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 7, 9, 9, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 1, 1, 1, 1, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 0, 2, 0 });
            enemyWave.enemySpeed = 1.4f;
            enemyWave.enemySpawnSpeed = 280f;
            waveController.AddWave(enemyWave);

            // Every row in wave twenty-six ends with a trailing comma. A C# collection initializer
            // accepts that without adding an element, so each list still has nine entries. Each 15
            // here sits directly left of a 6.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 12, 3, 3, 0, 9, 9, });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 9, 9, 9, });
            enemyWave.AddLayer(new List<int>() { 0, 15, 6, 6, 6, 0, 9, 0, 0, });
            enemyWave.AddLayer(new List<int>() { 0, 6, 6, 6, 0, 0, 0, 0, 0, });
            enemyWave.AddLayer(new List<int>() { 15, 6, 0, 0, 9, 9, 0, 0, 0, });
            enemyWave.AddLayer(new List<int>() { 15, 6, 0, 3, 9, 0, 0, 3, 3, });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 9, 9, 0, });
            enemyWave.AddLayer(new List<int>() { 0, 15, 6, 6, 0, 9, 0, 0, 0, });
            enemyWave.enemySpeed = 1.3f;
            enemyWave.enemySpawnSpeed = 280f;
            waveController.AddWave(enemyWave);

            // Wave twenty-seven opens with eight identical rows of 1s in lanes 2 to 6, forty
            // entries in all, before switching to 3s and 2s.
            enemyWave = new EnemyWave();
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 1, 1, 1, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 1, 1, 1, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 1, 1, 1, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 1, 1, 1, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 1, 1, 1, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 1, 1, 1, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 1, 1, 1, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 1, 1, 1, 1, 1, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 3, 3, 3, 0, 0, 0 });
            // A lone 2 in lane 0 follows the block of 1s and a row of 3s. Later rows use 2 only
            // once per row, in a single lane.
            enemyWave.AddLayer(new List<int>() { 2, 0, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 3, 0, 3, 0, 3, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 3, 3, 0, 0, 0, 0, 2 });
            enemyWave.enemySpeed = 1.4f;
            enemyWave.enemySpawnSpeed = 170f;
            waveController.AddWave(enemyWave);


            // This is the last angry wave, at position 28. Its fourteen rows repeat the pattern of
            // rows 2 to 7 in rows 8 to 13 with small lane shifts.
            enemyWave = new EnemyWave();
            // Every row in this wave holds a single code. The codes run 6, 5, 3, 2, 9, 8 in rows
            // one to six, repeat in rows seven to twelve, then give 6 and 5 in the last two rows.
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 6, 6, 6, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 5, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 3, 3, 3 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 2, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 9, 9, 9, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 8, 0, 0, 0, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 6, 0, 6, 6, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 5, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 3, 3, 3, 0, 3, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 2, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 9, 9, 9, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 8, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 6, 0, 6, 6, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 0, 5, 0, 0 });
            enemyWave.IsAngryLevel = true;
            enemyWave.enemySpeed = 1.2f;
            // Its spawn speed of 230 matches wave nineteen's.
            enemyWave.enemySpawnSpeed = 230f;
            waveController.AddWave(enemyWave);

            // This is the final wave and the longest apart from the sweep, at nineteen rows.
            // Anything appended after it plays last.
            enemyWave = new EnemyWave();
            // Its second and seventh rows are both five 1s in lanes 4 to 8, and its twelfth and
            // sixteenth rows are both the 3, 2, 3, 3 group in lanes 1 to 4.
            enemyWave.AddLayer(new List<int>() { 0, 9, 7, 7, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 1, 1, 1, 1 });
            enemyWave.AddLayer(new List<int>() { 6, 6, 6, 6, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 9, 7, 7, 9 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 0, 2, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 1, 1, 1, 1, 1, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 1, 1, 1, 1, 1 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 4, 0, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 4, 4, 4, 0 });
            enemyWave.AddLayer(new List<int>() { 9, 9, 8, 9, 0, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 6, 6, 6, 6, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 2, 3, 3, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 4, 4, 4, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 0, 4, 5, 4, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 1, 1, 1, 0, 0, 0, 1, 1, 1 });
            enemyWave.AddLayer(new List<int>() { 0, 3, 2, 3, 3, 0, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 0, 9, 8, 9, 0, 0, 0 });
            enemyWave.AddLayer(new List<int>() { 0, 0, 9, 7, 0, 0, 0, 0, 0 });
            // A row can hold three different values across four adjacent lanes, as here with 4, 5,
            // 4 and 7.
            enemyWave.AddLayer(new List<int>() { 0, 0, 4, 5, 4, 7, 0, 0, 0 });
            enemyWave.enemySpeed = 1.2f;
            // Its spawn speed of 280 matches waves twenty-five and twenty-six.
            enemyWave.enemySpawnSpeed = 280f;
            // After this last AddWave, the member enemyWave still refers to this final wave,
            // because nothing resets it at the end of the method.
            waveController.AddWave(enemyWave);


        }
    }


}
