/*
 * Declares the game's enums and the LevelReport record, and adds to Game1 drawing helpers built on
 * the shared basicEffect plus its Dispose override. GenerateTriangleStrip turns a polyline of
 * points into a textured ribbon and hands the vertices to DrawTriangleStrip. DrawLineList draws
 * the pointList vertices as lines through lineListIndices. Both paths switch basicEffect settings
 * on for the draw and off afterwards, so later users of the effect get it untextured and without
 * vertex colours. Dispose releases the textures, sounds, songs and enemy objects the game holds.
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
    public enum TimeOfDay
    {
        Morning,
        Midday,
        Evening,
        Midnight
    }
    public enum ParticleType
    {
        WaterBeam,
        WaterSplash,
        FlytrapDeath,
        ExtraLifeDeath,
        FlytrapDeathXtra,
        BigBeam,
    }

    /// <summary>
    /// Values run 1 to 9, the same range EnemyWave.AddLayer counts as ordinary enemy ids.
    /// </summary>
    public enum EnemyType
    {
        orangeFrog = 1,
        blueFrog,
        greenFrog,
        yellowWasp,
        blueWasp,
        greenWasp,
        orangeCatapillar,
        blueCatapillar,
        greenCatapillar
    }
    public enum GameState
    {
        Title,
        Play,
        GameEndWin,
        GameEndLose,
        Menu,
        Tutorial1,
        Tutorial2,  
        Tutorial3,
        Tutorial4,
        Credits,
        Error,
        TrialOver
    }
    public enum MenuState
    {
        Resume,
        Tutorial,
        Credits,
        Quit
    }

    /// <summary>
    /// Plain value struct of per-level counters; copying it copies the two lists' references, not
    /// their contents.
    /// </summary>
    internal struct LevelReport
    {
        public int EnemyAdded;
        public int AdditionalEnemies;
        public int LivesLost;
        public int LivesGained;
        public int Lives;
        public int LevelNumber;
        public int EnemiesNeededForLife;
        public int FlytrapLost;
        public int AngryEnemies;
        public List<EnemyType> KillerEnemies;
        public List<EnemyType> KillerLifeEnemies;
    }
    /// <summary>
    /// Values alternate sides from the outside in: 0 and 1 are the outermost left and right, 2 and
    /// 3 the next pair, and Center is 8.
    /// </summary>
    public enum ExtraLifeLocation
    {
        LeftMost = 0,
        Left = 2,
        LeftLeast = 4,
        CenterLeft = 6,
        Center = 8,
        CenterRight = 7,
        RightLeast = 5,
        Right = 3,
        RightMost = 1
    }

    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Half the ribbon width: each strip point becomes two vertices 6 units left and right of
        /// it, giving a ribbon 12 units wide.
        /// </summary>
        private static int pointOffSet = 6;

        /// <summary>
        /// numPrim is the triangle count. Texturing is turned off again after all passes, but
        /// vertex colours stay disabled.
        /// </summary>
        private void DrawTriangleStrip(VertexPositionTexture[] buffer, int numPrim)
        {
            basicEffect.TextureEnabled = true;
            basicEffect.VertexColorEnabled = false;
            basicEffect.Texture = StripText;

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleStrip, buffer, 0, numPrim);
            }

            basicEffect.TextureEnabled = false;
        }

        /// <summary>
        /// Fewer than 2 points make no triangle, so nothing is drawn. Example: 3 points make 6
        /// vertices, and a strip of 6 vertices holds 4 triangles, hence 2 * numPts - 2.
        /// </summary>
        private void GenerateTriangleStrip(Vector2[] pts, int numPts)
        {
            if (numPts <= 1)
                return;
            // Vertex 2i is the left edge and 2i+1 the right edge of point i, the zigzag order a
            // triangle strip needs.
            VertexPositionTexture[] TS_Verts = new VertexPositionTexture[2 * numPts];
            for (int i = 0; i < numPts; i++)
            {
                TS_Verts[2 * i].Position = new Vector3(pts[i].X - pointOffSet, pts[i].Y, 0);
                TS_Verts[2 * i + 1].Position = new Vector3(pts[i].X + pointOffSet, pts[i].Y, 0);

                // Texture V alternates 0 and 1 per point, so the texture spans one segment and is
                // mirrored on the next, while U runs from 0 on the left edge to 1 on the right.
                if (i % 2 == 0)//even
                {
                    TS_Verts[2*i].TextureCoordinate.X = 0.0f;
                    TS_Verts[2*i].TextureCoordinate.Y = 0.0f;
                    TS_Verts[2*i+1].TextureCoordinate.X = 1.0f;
                    TS_Verts[2*i+1].TextureCoordinate.Y = 0.0f;
                }
                else //odd
                {
                    TS_Verts[2*i].TextureCoordinate.X = 0.0f;
                    TS_Verts[2*i].TextureCoordinate.Y = 1.0f;
                    TS_Verts[2*i+1].TextureCoordinate.X = 1.0f;
                    TS_Verts[2*i+1].TextureCoordinate.Y = 1.0f;
                }
            }

            DrawTriangleStrip(TS_Verts, 2 * numPts - 2);
        }

        /// <summary>
        /// Draws points - 1 lines from the first 20 vertices of pointList, so every index in
        /// lineListIndices must stay below 20.
        /// </summary>
        private void DrawLineList()
        {         

            //Basic Effect is enabled for the Lines
            this.basicEffect.VertexColorEnabled = true;
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();

                GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionColor>(
                                                PrimitiveType.LineList, //Has to be LineList for this
                                                pointList, //The vertex buffer
                                                0, //Offset in the Vertex Buffer
                                                20, //Vertex Count
                                                lineListIndices, //The index buffer
                                                0, //Offset in the Index Buffer 
                                                points-1);//Number of lines
            }
            this.basicEffect.VertexColorEnabled = false;
        }

        /// <summary>
        /// Disposes the base Game first, then each owned resource. Null checks skip resources that
        /// were never loaded, and sound effects also skip those already disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // owned textures
            if (m_FailureTexture != null)
                m_FailureTexture.Dispose();
            if (m_Help1Texture != null)
                m_Help1Texture.Dispose();
            if (m_Help2Texture != null)
                m_Help2Texture.Dispose();
            if (m_MenuTexture != null)
                m_MenuTexture.Dispose();
            if (m_TitleTexture != null)
                m_TitleTexture.Dispose();
            // The victory texture list is only emptied here; its textures are not disposed by this
            // call.
            if (m_VictoryTextures != null)
                m_VictoryTextures.Clear();

            // owned sound effects
            if (SFX_Fire != null && !SFX_Fire.IsDisposed)
                SFX_Fire.Dispose();
            if (SFX_Frog_Grunt != null && !SFX_Frog_Grunt.IsDisposed)
                SFX_Frog_Grunt.Dispose();
            if (SFX_Inhale != null && !SFX_Inhale.IsDisposed)
                SFX_Inhale.Dispose();
            if (SFX_Splash != null && !SFX_Splash.IsDisposed)
                SFX_Splash.Dispose();
            if (SFX_Swallow != null && !SFX_Swallow.IsDisposed)
                SFX_Swallow.Dispose();

            // owned sound effects
            if (SFXi_Fire != null && !SFXi_Fire.IsDisposed)
                SFXi_Fire.Dispose();
            if (SFXi_Inhale != null && !SFXi_Inhale.IsDisposed)
                SFXi_Inhale.Dispose();
            if (SFXi_Swallow != null && !SFXi_Swallow.IsDisposed)
                SFXi_Swallow.Dispose();

            // owned sound effects
            if (SFX_Stomp != null && !SFX_Stomp.IsDisposed)
                SFX_Stomp.Dispose();
            if (SFXi_Stomp != null && !SFXi_Stomp.IsDisposed)
                SFXi_Stomp.Dispose();

            // owned sound effects
            if (SFX_PopFlytrap != null && !SFX_PopFlytrap.IsDisposed)
                SFX_PopFlytrap.Dispose();
            if (SFXi_PopFlytrap != null && !SFXi_PopFlytrap.IsDisposed)
                SFXi_PopFlytrap.Dispose();

            // owned sound effects
            if (SFX_PopLife != null && !SFX_PopLife.IsDisposed)
                SFX_PopLife.Dispose();
            if (SFXi_PopLife != null && !SFXi_PopLife.IsDisposed)
                SFXi_PopLife.Dispose();

            if (SFX_Wasp_Grunt != null && !SFX_Wasp_Grunt.IsDisposed)
                SFX_Wasp_Grunt.Dispose();


            if (SFX_Cat_Grunt != null && !SFX_Cat_Grunt.IsDisposed)
                SFX_Cat_Grunt.Dispose();


            if (SFX_SuperFire != null && !SFX_SuperFire.IsDisposed)
                SFX_SuperFire.Dispose();
            if (SFXi_SuperFire != null && !SFXi_SuperFire.IsDisposed)
                SFXi_SuperFire.Dispose();

            // music
            if (Music_1 != null)
                Music_1.Dispose();
            if (Music_2 != null)
                Music_2.Dispose();
            if (Music_3 != null)
                Music_3.Dispose();
            if (Music_4 != null)
                Music_4.Dispose();

            // Null entries in the enemy collection are skipped.
            if (enemies != null)
            {
                foreach (EnemyObject enemy in enemies)
                {
                    if (enemy != null)
                    {
                        enemy.Dispose();
                    }
                }
            }

            // textures
            if (enemyBlueFrog != null)
                enemyBlueFrog.Dispose();
            if (enemyOrangeCatapillar != null)
                enemyOrangeCatapillar.Dispose();
            if (enemyOrangeFrog != null)
                enemyOrangeFrog.Dispose();
            if (enemyBlueCatapillar != null)
                enemyBlueCatapillar.Dispose();
            if (enemyShadow != null)
                enemyShadow.Dispose();

            // refs
            if (enemyWave != null)
                enemyWave.Dispose();

            // refs
            if (WaterEmitter != null)
                WaterEmitter.Clear();
            // WaterEmitter is only cleared and this emitter only dropped; neither is disposed
            // here.
            if (WaterSprayEmitter != null)
                WaterSprayEmitter = null;

        }


    }
}
