/*
 * Renders one frame in stacked sprite batches. First comes a time-of-day backdrop that cross-fades
 * from one image to the next. Over it goes an overlay chosen by m_MyState. For play, the lose
 * screen and the pause menu only, the world layers follow on top. The fade alphas m_ColorFront and
 * m_ColorBack advance here once per frame, so the cross-fade speed follows the draw rate. Each
 * batch begins only after the one before it ends, so it draws over it, and enemy scale is computed
 * while drawing and stored back on each enemy for the next frame.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flytrap
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        //draws...
        protected override void Draw(GameTime gameTime)
        {
           
            // Any exception thrown while drawing is caught at the end and switches the game to the
            // Error state, so the next frame draws the error screen instead of crashing.
            try
            {
                //this is the normal background that is drawn
                GraphicsDevice.Clear(Color.White);
                // Deferred sorting draws sprites in call order, so in this batch the layer depth
                // arguments given below reorder nothing and the later call is on top.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, DepthStencilState.None, null);
                // The base backdrop fades with remaining lives at 28 alpha per life. 3 lives gives
                // 84 of 255, and 0 lives leaves it fully transparent over the white clear.
                Color FadeColor = new Color(Color.White, (byte)(28 * FlytrapAvatar.Lives));
                spriteBatch.Draw(backgroundTexture, viewportRect, FadeColor);

                // The incoming image's alpha climbs 2 per frame. From 0 it reaches 254 after 127
                // frames, and the next frame sets it to exactly 255 because adding 2 to 254 would
                // pass the byte's range.
                if (m_ColorFront.A < 254)
                {
                    m_ColorFront.A += 2;
                }
                else
                {
                    m_ColorFront.A = 255;
                }
                // Once the incoming image is opaque, the outgoing one is hidden for good by
                // zeroing m_ColorBack's alpha, which makes every time-of-day case below skip its
                // back draw.
                if (m_ColorFront.A == 255)
                {
                    m_ColorBack.A = 0;
                }

                // Each period draws the previous period's image underneath with m_ColorBack and
                // its own image on top with m_ColorFront, so the rising front alpha cross-fades
                // them; Evening, for example, puts backgroundTexture2 under backgroundTexture3.
                // Midnight's image lies under Morning, closing the cycle, and the default case
                // repeats Midday.
                switch (m_MyTime)
                {
                    case TimeOfDay.Morning:
                        //Just draw the next state texture to solid, only if state start changed
                        if (m_ColorBack.A != 0)
                        {
                            spriteBatch.Draw(backgroundTexture4, viewportRect, m_ColorBack);
                        }
                        //Otherwise, it will be already solid from previous state, perform a fade
                        spriteBatch.Draw(backgroundTexture, viewportRect, m_ColorFront);
                        break;
                    case TimeOfDay.Midday:
                        //Just draw the next state texture to solid, only if state start changed
                        if (m_ColorBack.A != 0)
                        {
                            spriteBatch.Draw(backgroundTexture, viewportRect, m_ColorBack);
                        }
                        //Otherwise, it will be already solid from previous state, perform a fade
                        spriteBatch.Draw(backgroundTexture2, viewportRect, m_ColorFront);
                        break;
                    case TimeOfDay.Evening:
                        //Just draw the next state texture to solid, only if state start changed
                        if (m_ColorBack.A != 0)
                        {
                            spriteBatch.Draw(backgroundTexture2, viewportRect, m_ColorBack);
                        }
                        //Otherwise, it will be already solid from previous state, perform a fade
                        spriteBatch.Draw(backgroundTexture3, viewportRect, m_ColorFront);
                        break;
                    case TimeOfDay.Midnight:
                        //Just draw the next state texture to solid, only if state start changed
                        if (m_ColorBack.A != 0)
                        {
                            spriteBatch.Draw(backgroundTexture3, viewportRect, m_ColorBack);
                        }
                        //Otherwise, it will be already solid from previous state, perform a fade
                        spriteBatch.Draw(backgroundTexture4, viewportRect, m_ColorFront);
                        break;
                    default:
                        //Just draw the next state texture to solid, only if state start changed
                        if (m_ColorBack.A != 0)
                        {
                            spriteBatch.Draw(backgroundTexture, viewportRect, m_ColorBack);
                        }
                        //Otherwise, it will be already solid from previous state, perform a fade
                        spriteBatch.Draw(backgroundTexture2, viewportRect, m_ColorFront);
                        break;
                }
                
                // The state overlay is drawn in the same Deferred batch after the backdrop, so it
                // lands over it. States not listed here draw no overlay.
                switch (m_MyState)
                {
                    case GameState.Title:
                        // Guide.IsTrialMode picks the trial title art while the game runs as a
                        // trial.
                        if (Guide.IsTrialMode)
                        {
                            spriteBatch.Draw(m_TrialTitleTexture, viewportRect, Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(m_TitleTexture, viewportRect, Color.White);
                        }
                        break;
                    case GameState.TrialOver:
                        spriteBatch.Draw(m_NagTexture, viewportRect, Color.White);
                        break;
                    // The win screen draws two rotating spiral images, the last day-complete text
                    // and the level light revealed down to m_LightMask rows. After a delay it also
                    // uncovers the victory image in steps.
                    case GameState.GameEndWin:
                        {
                            Color additiveTimOfDayColor = m_FontColor;
                            Color additiveTimOfDayColor2 = m_FontColorBack;
                            // Both tint colours keep their RGB but drop to three quarters of their
                            // alpha, so an alpha of 200 becomes 150.
                            additiveTimOfDayColor.A = (byte)(additiveTimOfDayColor.A * .75f);
                            additiveTimOfDayColor2.A = (byte)(additiveTimOfDayColor2.A * .75f);


                            // endHeeight is how many rows of the victory image are shown. It stays
                            // at none until m_VictoryTimer passes 1298, then becomes 290, then 443
                            // past 1378, then 524 past 1438; a timer of 1400 gives 443.
                            int endHeeight = 0;
                            if (m_VictoryTimer > 1298) endHeeight = 290;
                            if (m_VictoryTimer > 1378) endHeeight = 443;
                            if (m_VictoryTimer > 1438) endHeeight = 524;
                            // Both spiral images are centred on the viewport and rotated by
                            // m_SpiralRadians. With Deferred sorting the second call draws on top
                            // whatever the 1 and .99 depths say, and it uses texture 7's size for
                            // its source rectangle and origin.
                            spriteBatch.Draw(m_SpiralTextures[7], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, (graphics.GraphicsDevice.Viewport.Height / 2)), new Rectangle(0, 0, m_SpiralTextures[7].Width, m_SpiralTextures[7].Height), additiveTimOfDayColor, m_SpiralRadians, new Vector2(m_SpiralTextures[7].Width / 2, m_SpiralTextures[7].Height / 2), 1.0f, SpriteEffects.None, 1);

                            spriteBatch.Draw(m_SpiralTextures[6], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, (graphics.GraphicsDevice.Viewport.Height / 2)), new Rectangle(0, 0, m_SpiralTextures[7].Width, m_SpiralTextures[7].Height), additiveTimOfDayColor2, m_SpiralRadians, new Vector2(m_SpiralTextures[7].Width / 2, m_SpiralTextures[7].Height / 2), 1.0f, SpriteEffects.None, .99f);

                            // Height / 10 is integer division before the 1.5 factor, so a
                            // 720-pixel viewport puts the text centre at y 108.
                            spriteBatch.Draw(m_DayCompleteTexts[6], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 10 * 1.5f),
                            new Rectangle(0, 0, m_DayCompleteTexts[6].Width, m_DayCompleteTexts[6].Height), m_FontColorBack, 0, new Vector2(m_DayCompleteTexts[6].Width / 2, m_DayCompleteTexts[6].Height / 2), 1.0f, SpriteEffects.None, 1);

                            // The light is cropped to its top m_LightMask rows, clamped into
                            // 0..texture height, and drawn at half alpha. Because the origin stays
                            // at the full texture's centre, the top edge stays put while the crop
                            // grows downward.
                            spriteBatch.Draw(m_LevelLight, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 2), new Rectangle(0, 0, m_LevelLight.Width, (int)MathHelper.Clamp(m_LightMask, 0, m_LevelLight.Height)), new Color(Color.White, (byte)128), 0f, new Vector2(m_LevelLight.Width / 2, m_LevelLight.Height / 2), 1.0f, SpriteEffects.None, 1);

                            // Drawn from the top-left corner and cut to endHeeight rows, so the
                            // picture unrolls downward in three steps.
                            if (m_VictoryTimer > 1298)
                                spriteBatch.Draw(m_VictoryTextures[m_VictoryIndex], new Vector2(0, 0), new Rectangle(0, 0, m_VictoryTextures[m_VictoryIndex].Width, endHeeight), Color.White);

                            //if they won, no lives are lost, if not, they lost one already so 
                            //count would display -1
                            if (m_VictoryIndex == 1)
                            {
                                string text = m_TotalLivesLost.ToString();
                                // The origin is half the measured string size, which centres the
                                // text 5 pixels right of and 5 pixels above the viewport centre.
                                spriteBatch.DrawString(font, text, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 + 5, graphics.GraphicsDevice.Viewport.Height / 2 - 5), Color.Black,
                                    0, new Vector2(font.MeasureString(text).X / 2, font.MeasureString(text).Y / 2), 1, SpriteEffects.None, 1);
                            }

                            break;
                        }
                    case GameState.GameEndLose:
                        // The lose screen shows the level light uncropped at half alpha, the
                        // spiral for the day reached, the day label and two message images.
                        spriteBatch.Draw(m_LevelLight, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 2), new Rectangle(0, 0, m_LevelLight.Width, m_LevelLight.Height), new Color(Color.White, (byte)128), 0f, new Vector2(m_LevelLight.Width / 2, m_LevelLight.Height / 2), 1.0f, SpriteEffects.None, 1);
                        // With m_DayLevel at 0 no spiral is drawn; otherwise spiral entry
                        // m_DayLevel - 1 is used.
                        if (m_DayLevel > 0)
                            spriteBatch.Draw(m_SpiralTextures[m_DayLevel - 1], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 2), new Rectangle(0, 0, m_SpiralTextures[m_DayLevel].Width, m_SpiralTextures[m_DayLevel].Height), new Color(Color.White, (byte)128), 0, new Vector2(m_SpiralTextures[m_DayLevel - 1].Width / 2, m_SpiralTextures[m_DayLevel - 1].Height / 2), 1.0f, SpriteEffects.None, 1);

                        // The label index is waveController.currentLevel - 1, so currentLevel must
                        // be at least 1 here. An origin Y of height / 0.85 lies below the image,
                        // lifting it so its bottom edge sits about 0.18 of its height above the
                        // point; a 100-pixel label ends about 18 pixels above it.
                        spriteBatch.Draw(m_DayTexts[waveController.currentLevel - 1], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 10 * 2 + m_GotToLevelTexture.Height / 2),
                            new Rectangle(0, 0, m_DayTexts[waveController.currentLevel - 1].Width, m_DayTexts[waveController.currentLevel - 1].Height), m_FontColorBack, 0, new Vector2(m_DayTexts[waveController.currentLevel - 1].Width / 2, m_DayTexts[waveController.currentLevel - 1].Height / 0.85f), 1.0f, SpriteEffects.None, 1);
                        // Centred on the viewport, then moved 17 pixels left and 35 down, in the
                        // back font colour.
                        spriteBatch.Draw(m_GotToLevelTexture, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - m_GotToLevelTexture.Width / 2 - 17, graphics.GraphicsDevice.Viewport.Height / 2 - m_GotToLevelTexture.Height / 2 + 35, m_GotToLevelTexture.Width, m_GotToLevelTexture.Height), m_FontColorBack);

                        // Centred on the viewport and moved 17 pixels left, in m_FontColor.
                        spriteBatch.Draw(m_FailureTexture, new Rectangle(graphics.GraphicsDevice.Viewport.Width / 2 - m_FailureTexture.Width / 2 - 17, graphics.GraphicsDevice.Viewport.Height / 2 - m_FailureTexture.Height / 2, m_FailureTexture.Width, m_FailureTexture.Height), m_FontColor);
                        break;
                    case GameState.Credits:
                        // m_CreditsIndex chooses which full-screen credits page is shown.
                        spriteBatch.Draw(m_CreditsTextures[m_CreditsIndex], viewportRect, Color.White);
                        break;
                    case GameState.Menu:
                        // The pause menu draws the level light opaque at the centre. Then comes
                        // the current day's spiral at half alpha, using entry 0 while m_DayLevel
                        // is 0. Last is the menu image, placed 15 pixels left of the screen's
                        // top-left corner.
                        spriteBatch.Draw(m_LevelLight, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 2), new Rectangle(0, 0, m_LevelLight.Width, m_LevelLight.Height), new Color(Color.White, (byte)255), 0f, new Vector2(m_LevelLight.Width / 2, m_LevelLight.Height / 2), 1.0f, SpriteEffects.None, 1);

                        if (m_DayLevel > 0)
                            spriteBatch.Draw(m_SpiralTextures[m_DayLevel - 1], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 2), new Rectangle(0, 0, m_SpiralTextures[m_DayLevel].Width, m_SpiralTextures[m_DayLevel].Height), new Color(Color.White, (byte)128), 0, new Vector2(m_SpiralTextures[m_DayLevel - 1].Width / 2, m_SpiralTextures[m_DayLevel - 1].Height / 2), 1.0f, SpriteEffects.None, 1);
                        else
                            spriteBatch.Draw(m_SpiralTextures[0], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 2), new Rectangle(0, 0, m_SpiralTextures[m_DayLevel].Width, m_SpiralTextures[m_DayLevel].Height), new Color(Color.White, (byte)128), 0, new Vector2(m_SpiralTextures[0].Width / 2, m_SpiralTextures[0].Height / 2), 1.0f, SpriteEffects.None, 1);

                        spriteBatch.Draw(m_PauseTexture, new Vector2(-15, 0), Color.White);
                        // Only the highlighted image for the current entry is laid over the menu;
                        // a value outside these four cases highlights nothing.
                        switch (m_MyMenuState)
                        {
                            case MenuState.Resume:
                                // Each highlighted menu entry is centered and then shifted left by
                                // 15 pixels.
                                spriteBatch.Draw(m_Menu1Lit, new Rectangle((graphics.GraphicsDevice.Viewport.Width / 2) - (m_Menu1Lit.Width / 2) - 15, (graphics.GraphicsDevice.Viewport.Height / 2) - (m_Menu1Lit.Height / 2), m_Menu1Lit.Width, m_Menu1Lit.Height), Color.White);
                                break;
                            case MenuState.Tutorial:
                                spriteBatch.Draw(m_Menu2Lit, new Rectangle((graphics.GraphicsDevice.Viewport.Width / 2) - (m_Menu2Lit.Width / 2) - 15, (graphics.GraphicsDevice.Viewport.Height / 2) - (m_Menu2Lit.Height / 2), m_Menu2Lit.Width, m_Menu2Lit.Height), Color.White);
                                break;
                            case MenuState.Credits:
                                spriteBatch.Draw(m_Menu3Lit, new Rectangle((graphics.GraphicsDevice.Viewport.Width / 2) - (m_Menu3Lit.Width / 2) - 15, (graphics.GraphicsDevice.Viewport.Height / 2) - (m_Menu3Lit.Height / 2), m_Menu3Lit.Width, m_Menu3Lit.Height), Color.White);
                                break;
                            case MenuState.Quit:
                                spriteBatch.Draw(m_Menu4Lit, new Rectangle((graphics.GraphicsDevice.Viewport.Width / 2) - (m_Menu4Lit.Width / 2) - 15, (graphics.GraphicsDevice.Viewport.Height / 2) - (m_Menu4Lit.Height / 2), m_Menu4Lit.Width, m_Menu4Lit.Height), Color.White);
                                break;
                        }
                        break;
                    case GameState.Tutorial1:
                        // Each tutorial page is a single full-screen image.
                        spriteBatch.Draw(m_Help1Texture, viewportRect, Color.White);
                        break;
                    case GameState.Tutorial2:
                        spriteBatch.Draw(m_Help2Texture, viewportRect, Color.White);
                        break;
                    case GameState.Tutorial3:
                        spriteBatch.Draw(m_Help3Texture, viewportRect, Color.White);
                        break;
                    case GameState.Tutorial4:
                        spriteBatch.Draw(m_Help4Texture, viewportRect, Color.White);
                        break;
                    case GameState.Error:
                    {
                        // The error screen reuses the pause image, centred on the viewport.
                        spriteBatch.Draw(m_PauseTexture, new Rectangle((graphics.GraphicsDevice.Viewport.Width / 2) - (m_PauseTexture.Width / 2), (graphics.GraphicsDevice.Viewport.Height / 2) - (m_PauseTexture.Height / 2), m_PauseTexture.Width, m_PauseTexture.Height), Color.White);
                        // An empty message is replaced in the field itself, so later frames keep
                        // the placeholder until something else sets ErrorText.
                        if (ErrorText == "") ErrorText = "Not In Update";
                        // The text starts at the viewport's left edge, at mid height, in yellow.
                        spriteBatch.DrawString(font, ErrorText, new Vector2(graphics.GraphicsDevice.Viewport.X, (graphics.GraphicsDevice.Viewport.Height / 2)), Color.Yellow);
                        break;
                    }
                }

                // Only play, the lose screen and the pause menu go on to the world layers below.
                // Every other state ends the batch and returns here, which also skips base.Draw
                // for that frame.
                if (m_MyState != GameState.Play &&
                    m_MyState != GameState.GameEndLose &&
                    m_MyState != GameState.Menu)
                {
                    spriteBatch.End();
                    return;
                }

                // The charge bar anchor follows the flytrap, 63 pixels right of its X at a fixed Y
                // of 195. It is recomputed every frame in each of the three states that reach this
                // point.
                uiChargeBarPos.X = FlytrapAvatar.Position.X + 63;
                uiChargeBarPos.Y = 195;

                //flytrap indicator color on the day level indicator==========================================================================
                if (waveController.currentLevel != 0 && m_playFont && m_DayLevel > 0 && m_MyState == GameState.Play)
                {
                    spriteBatch.Draw(m_DayTexts[waveController.currentLevel - 1], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 10 * 2), new Rectangle(0, 0, m_DayTexts[waveController.currentLevel - 1].Width, m_DayTexts[waveController.currentLevel - 1].Height), m_DayColor, 0, new Vector2(m_DayTexts[waveController.currentLevel - 1].Width / 2, m_DayTexts[waveController.currentLevel - 1].Height / 2), 1.0f, SpriteEffects.None, 1);
                    // From the second day on, the current and previous days' spirals are layered
                    // at three quarters alpha, with the previous one drawn second so it lies on
                    // top. The previous day's complete text and the light revealed to m_LightMask
                    // rows follow. With m_DayLevel 3, spirals 2 and 1 and day-complete text 1 are
                    // used.
                    if (m_DayLevel > 1)
                    {
                        Color additiveTimOfDayColor = m_FontColor;
                        Color additiveTimOfDayColor2 = m_FontColorBack;
                        additiveTimOfDayColor.A = (byte)(additiveTimOfDayColor.A * .75f);
                        additiveTimOfDayColor2.A = (byte)(additiveTimOfDayColor2.A * .75f);
                        spriteBatch.Draw(m_SpiralTextures[m_DayLevel - 1], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, (graphics.GraphicsDevice.Viewport.Height / 2)), new Rectangle(0, 0, m_SpiralTextures[m_DayLevel - 1].Width, m_SpiralTextures[m_DayLevel - 1].Height), additiveTimOfDayColor, 0, new Vector2(m_SpiralTextures[m_DayLevel - 1].Width / 2, m_SpiralTextures[m_DayLevel - 1].Height / 2), 1.0f, SpriteEffects.None, 1);
                        spriteBatch.Draw(m_SpiralTextures[m_DayLevel - 2], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, (graphics.GraphicsDevice.Viewport.Height / 2)), new Rectangle(0, 0, m_SpiralTextures[m_DayLevel - 2].Width, m_SpiralTextures[m_DayLevel - 2].Height), additiveTimOfDayColor2, 0, new Vector2(m_SpiralTextures[m_DayLevel - 2].Width / 2, m_SpiralTextures[m_DayLevel - 2].Height / 2), 1.0f, SpriteEffects.None, .99f);


                        spriteBatch.Draw(m_DayCompleteTexts[m_DayLevel - 2], new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 10 * 1.5f),
                        new Rectangle(0, 0, m_DayCompleteTexts[m_DayLevel - 2].Width, m_DayCompleteTexts[m_DayLevel - 2].Height), m_FontColor, 0, new Vector2(m_DayCompleteTexts[m_DayLevel - 2].Width / 2, m_DayCompleteTexts[m_DayLevel - 2].Height / 2), 1.0f, SpriteEffects.None, 1);

                        spriteBatch.Draw(m_LevelLight, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 2), new Rectangle(0, 0, m_LevelLight.Width, (int)MathHelper.Clamp(m_LightMask, 0, m_LevelLight.Height)), new Color(Color.White, (byte)128), 0f, new Vector2(m_LevelLight.Width / 2, m_LevelLight.Height / 2), 1.0f, SpriteEffects.None, 1);

                    }
                }
                //==============================================================================================
                spriteBatch.End();




                //half working solution
                GraphicsDevice.Clear(ClearOptions.Stencil, Color.White, 0, 0);
                // The stencil buffer was just cleared to 0. This state always passes and replaces
                // the stencil value with the reference 1, while the blend state's
                // ColorWriteChannels.None leaves the colour buffer untouched.
                DepthStencilState stencilState = new DepthStencilState();
                stencilState.StencilEnable = true;
                stencilState.StencilFunction = CompareFunction.Always;
                stencilState.StencilPass = StencilOperation.Replace;
                stencilState.ReferenceStencil = 1;
                BlendState blendState = new BlendState();
                blendState.ColorSourceBlend = blendState.AlphaSourceBlend = Blend.One;
                blendState.ColorDestinationBlend = blendState.AlphaDestinationBlend = Blend.One;
                blendState.ColorWriteChannels = ColorWriteChannels.None;

                spriteBatch.Begin(SpriteSortMode.Deferred, blendState, null, stencilState, null);
                spriteBatch.End();
                // The second state passes where the reference 1 is less than or equal to the
                // stored stencil value. Its blend is ordinary source-alpha blending that writes
                // red, green and blue and leaves destination alpha as it is.
                stencilState = new DepthStencilState();
                stencilState.StencilEnable = true;
                stencilState.StencilPass = StencilOperation.Replace;
                stencilState.StencilFunction = CompareFunction.LessEqual;
                stencilState.ReferenceStencil = 1;
                blendState = new BlendState();
                blendState.ColorSourceBlend = blendState.AlphaSourceBlend = Blend.SourceAlpha;
                blendState.ColorDestinationBlend = blendState.AlphaDestinationBlend = Blend.InverseSourceAlpha;
                blendState.ColorWriteChannels = ColorWriteChannels.Red | ColorWriteChannels.Green | ColorWriteChannels.Blue;

                spriteBatch.Begin(SpriteSortMode.Deferred, blendState, null, stencilState, null);

                // The background squares are drawn only while playing, under this stencil and
                // blend state.
                if (m_MyState == GameState.Play)
                {
                    background.drawSquares(spriteBatch);
                }

                spriteBatch.End();
                // The next batches draw with the stencil off and standard alpha blending.
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied, null, DepthStencilState.None, null);



                //end half working solution

                //draws the eye meter when the time in the game changes, the indicator has a time(j), width (eyeWidth), and height (eyeTexture.height) used to draw the circle

                //draws the progress bar in the background
                spriteBatch.Draw(eyeTexture, new Vector2(graphics.GraphicsDevice.Viewport.TitleSafeArea.X + 12, ((float)graphics.GraphicsDevice.Viewport.Height * 8.3f / 31f) - 5), new Rectangle(0, 0, (int)(eyeWidth * (waveController.getEnemies() - currentEnemyTotal)), eyeTexture.Height), Color.White);
                //draws the progress bar in the top ring
                spriteBatch.Draw(eyeTexture2, new Vector2(graphics.GraphicsDevice.Viewport.TitleSafeArea.X + 6, ((float)graphics.GraphicsDevice.Viewport.Height * 8.3f / 31f) - eyeTexture.Height * 2 - 5), new Rectangle(0, 0, (int)(eyeWidth * (waveController.getEnemies() - currentEnemyTotal - 34)), eyeTexture.Height), Color.White, 0.0f, new Vector2(0, 0), new Vector2(1, 1), SpriteEffects.None, 0);
                // The two eye-meter bars above use eyeWidth pixels per counted enemy. The lower
                // bar grows with getEnemies() minus currentEnemyTotal and the upper one with that
                // count minus 34, so eyeWidth 4 and a count of 40 give 160 and 24 pixels. Their
                // layer depth 0 is the front in BackToFront order, so ending their batch here
                // keeps them beneath the world sprites drawn next.
                spriteBatch.End();
                // Reopened with the same settings so the world sprites below sort only among
                // themselves. Shadows at depths near 1 fall behind sprites near 0.3.
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied, null, DepthStencilState.None, null);



                //==================================================================================
                //Water Emitters
                if (m_MyState == GameState.Play)
                {
                    // The water emitters draw only while playing, into this same batch.
                    foreach (ParticleEmitters e in WaterEmitter)
                    {
                        e.Draw(spriteBatch);
                    }
                    WaterSprayEmitter.Draw(spriteBatch);
                }
                //==================================================================================
                //the flytrap avatar
                #region
                Color insertRedColor = Color.White;

                Texture2D newFlytrapSprite, oldFlytrapSprite;
                Color trapFadeColor = Color.White;


                // At full water the plain sprite is drawn opaque. Below that, sprite4 is laid over
                // sprite with alpha 255 * (1 - PercentWater / 99): 0 gives 255, 33 gives 170 and
                // 99 gives 0, so rising water fades sprite4 out.
                if (FlytrapAvatar.PercentWater >= 100)
                {
                    newFlytrapSprite = FlytrapAvatar.sprite;
                    oldFlytrapSprite = FlytrapAvatar.sprite;
                    trapFadeColor.A = 255;
                }
                else
                {
                    newFlytrapSprite = FlytrapAvatar.sprite4;
                    oldFlytrapSprite = FlytrapAvatar.sprite;
                    trapFadeColor.A = (byte)(255f * (1 - (FlytrapAvatar.PercentWater / 99f)));
                }

                // The flytrap position is truncated to whole pixels here before the draws below
                // use it.
                Rectangle newFlytrapRect = new Rectangle((int)FlytrapAvatar.Position.X, (int)FlytrapAvatar.Position.Y, 212, 165);

                if (m_MyState == GameState.Play)
                {
                    // The under sprite is skipped when the over sprite is opaque, since it would
                    // be hidden. Its depth .3111 is larger than .3, so BackToFront draws it
                    // behind.
                    if (trapFadeColor.A != 255)
                        spriteBatch.Draw(oldFlytrapSprite, new Vector2(newFlytrapRect.X, newFlytrapRect.Y), FlytrapAvatar.animationSet.GetLocation(), insertRedColor, 0f, new Vector2(0, 0), FlytrapAvatar.Scale, SpriteEffects.None, .3f + .0111111f);

                    spriteBatch.Draw(newFlytrapSprite, new Vector2(newFlytrapRect.X, newFlytrapRect.Y), FlytrapAvatar.animationSet.GetLocation(), trapFadeColor, 0f, new Vector2(0, 0), FlytrapAvatar.Scale, SpriteEffects.None, .3f);



                    // The shadow is centred under the flytrap, height / 3.6 below its centre, at
                    // depth .999999 so it lies behind nearly everything in the batch.
                    if (!FlytrapAvatar.IsDead)
                        spriteBatch.Draw(m_FlytrapShadow, new Vector2(FlytrapAvatar.GetCenter().X - m_FlytrapShadow.Width / 2, FlytrapAvatar.GetCenter().Y + FlytrapAvatar.height / 3.6f), new Rectangle(0, 0, m_FlytrapShadow.Width, m_FlytrapShadow.Height), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, .999999f);
                }
                #endregion
                //======================================================================================


                //======================blue bar
                if (!FlytrapAvatar.IsDead && m_MyState == GameState.Play)
                {

                    // The water bar is bottom-aligned and cropped to indicatorPosition.Y percent
                    // of its width, so a 1280-pixel sprite at 50 shows 640 pixels. The same
                    // cut-off is the test for every splash and ripple mark below.
                    spriteBatch.Draw(m_WaterBarSprite, new Vector2(FlytrapAvatar.waterIndicator.indicatorPosition.X, graphics.GraphicsDevice.Viewport.Height - m_WaterBarSprite.Height), new Rectangle(0, 0, (int)(m_WaterBarSprite.Width * FlytrapAvatar.waterIndicator.indicatorPosition.Y / 100f), m_WaterBarSprite.Height), new Color(Color.White, 240), 0f, new Vector2(0, 0), 1f, SpriteEffects.None, .99999f);


                    // A point of (-1, -1) is treated as no point and is skipped by the tests
                    // below.
                    Vector2 leftSplashMarkPosition = FlytrapAvatar.GetSplashPointLeft();
                    Vector2 rightSplashMarkPosition = FlytrapAvatar.GetSplashPointRight();

                    // A standing flytrap leaves ripple marks and a moving one leaves splash marks,
                    // each only over the filled part of the water bar.
                    if (FlytrapAvatar.velocity.X == 0)
                    {

                        if (leftSplashMarkPosition.X <= m_WaterBarSprite.Width * FlytrapAvatar.waterIndicator.indicatorPosition.Y / 100f && leftSplashMarkPosition != new Vector2(-1, -1))
                            spriteBatch.Draw(m_RippleSprite, leftSplashMarkPosition, new Rectangle(0, 0, m_RippleSprite.Width, m_RippleSprite.Height), Color.White, 0, new Vector2(m_RippleSprite.Width / 2, m_RippleSprite.Height / 2), .8f, SpriteEffects.None, .9999f);//draw the splash mark on the water bar

                        if (rightSplashMarkPosition.X <= m_WaterBarSprite.Width * FlytrapAvatar.waterIndicator.indicatorPosition.Y / 100f && rightSplashMarkPosition != new Vector2(-1, -1))
                            spriteBatch.Draw(m_RippleSprite, rightSplashMarkPosition, new Rectangle(0, 0, m_RippleSprite.Width, m_RippleSprite.Height), Color.White, 0, new Vector2(m_RippleSprite.Width / 2, m_RippleSprite.Height / 2), .8f, SpriteEffects.None, .9999f);//draw the splash mark on the water bar
                    }
                    else
                    {

                        if (leftSplashMarkPosition.X <= m_WaterBarSprite.Width * FlytrapAvatar.waterIndicator.indicatorPosition.Y / 100f && leftSplashMarkPosition != new Vector2(-1, -1))
                            spriteBatch.Draw(m_SplashSprite, leftSplashMarkPosition, new Rectangle(0, 0, m_SplashSprite.Width, m_SplashSprite.Height), Color.White, 0, new Vector2(m_SplashSprite.Width / 2, m_SplashSprite.Height / 2), .8f, SpriteEffects.None, .9999f);//draw the splash mark on the water bar

                        if (rightSplashMarkPosition.X <= m_WaterBarSprite.Width * FlytrapAvatar.waterIndicator.indicatorPosition.Y / 100f && rightSplashMarkPosition != new Vector2(-1, -1))
                            spriteBatch.Draw(m_SplashSprite, rightSplashMarkPosition, new Rectangle(0, 0, m_SplashSprite.Width, m_SplashSprite.Height), Color.White, 0, new Vector2(m_SplashSprite.Width / 2, m_SplashSprite.Height / 2), .8f, SpriteEffects.None, .9999f);//draw the splash mark on the water bar
                    }
                }
                //=========================================================================

                #region
                Color finalEnemyRedColor = Color.White;
                Color extraLifeColor = Color.White;

                #endregion
                //extra lives rendering
                #region
                if (extraLives != null && m_MyState == GameState.Play)
                {
                    foreach (ExtraLifeObject xLife in extraLives)
                    {
                        // The life colour is reset to opaque for every life before it is drawn.
                        extraLifeColor.A = 255;
                        if (xLife.alive == true)
                        {
                            Rectangle rect = new Rectangle((int)xLife.getPosition.X, (int)xLife.getPosition.Y, xLife.width, xLife.height);
                            // The grow light uses m_XtraLifeAnimationSet's frame and is centred on
                            // the life at half alpha. Its depth .2999 is larger than the life's
                            // .29, so it sits behind it.
                            if (xLife.DoFullGrowEffect == true)
                            {
                                spriteBatch.Draw(m_XtraLifeFullGrowLight, new Vector2(rect.X + xLife.width / 2, rect.Y + xLife.height /2), m_XtraLifeAnimationSet.GetLocation(), new Color(Color.White, (byte)128), 0f, new Vector2(xLife.width / 2, xLife.height/2), xLife.getScale, SpriteEffects.None, .2999f);
                            }

                            spriteBatch.Draw(xLife.sprite, new Vector2(rect.X, rect.Y), xLife.animationSet.GetLocation(), extraLifeColor, 0f, new Vector2(0, 0), xLife.getScale, SpriteEffects.None, .29f);

                            // A life whose left edge less 13 pixels is within the filled bar gets
                            // ripples. While growing it gets one at half scale; otherwise it gets
                            // two at .4 scale, 13 right and 10 left of centre. In every other
                            // case, including a dead flytrap, it gets a shadow instead.
                            if (rect.X - 13 <= m_WaterBarSprite.Width * FlytrapAvatar.waterIndicator.indicatorPosition.Y / 100f && !FlytrapAvatar.IsDead && m_MyState == GameState.Play)
                            {

                                if (xLife.isGrowing)
                                {
                                    spriteBatch.Draw(m_RippleSprite, new Vector2(rect.X + xLife.width / 2 + 2, rect.Y + xLife.height - 3), new Rectangle(0, 0, m_RippleSprite.Width, m_RippleSprite.Height), Color.White, 0, new Vector2(m_RippleSprite.Width / 2, m_RippleSprite.Height / 2), .5f, SpriteEffects.None, .9999f);//draw the splash mark
                                }
                                else
                                {
                                    spriteBatch.Draw(m_RippleSprite, new Vector2(rect.X + xLife.width / 2 + 13, rect.Y + xLife.height - 3), new Rectangle(0, 0, m_RippleSprite.Width, m_RippleSprite.Height), Color.White, 0, new Vector2(m_RippleSprite.Width / 2, m_RippleSprite.Height / 2), .4f, SpriteEffects.None, .9999f);//draw the splash mark
                                    spriteBatch.Draw(m_RippleSprite, new Vector2(rect.X + xLife.width / 2 - 10, rect.Y + xLife.height - 3), new Rectangle(0, 0, m_RippleSprite.Width, m_RippleSprite.Height), Color.White, 0, new Vector2(m_RippleSprite.Width / 2, m_RippleSprite.Height / 2), .4f, SpriteEffects.None, .9999f);//draw the splash mark
                                }
                            }
                            else
                            {
                                spriteBatch.Draw(m_FlytrapShadow, new Vector2(rect.X - 13, rect.Y + xLife.height - 15), new Rectangle(0, 0, m_FlytrapShadow.Width, m_FlytrapShadow.Height), Color.White, 0f, new Vector2(0, 0), .6f, SpriteEffects.None, .999999f);
                            }
                        }
                    }
                }
                #endregion
                //enemy position rendering
                if (m_MyState == GameState.Play)
                {
                    foreach (EnemyObject enemy in enemies)
                    {
                        finalEnemyRedColor = Color.White;
                        SpriteEffects effect = SpriteEffects.None;

                        // A TooHigh enemy is tinted HotPink unless its TestDDAColor is Green; the
                        // Green branch keeps the white tint.
                        if (enemy.TestDDAColor == Color.Green)
                            finalEnemyRedColor.B = 255;
                        else if (enemy.TooHigh)
                        {
                            finalEnemyRedColor = Color.HotPink;
                        }

                        if (enemy.alive == true && enemy.swallowed == false)
                        {
                            // Only wasps are flipped, and only when Direction is 1.
                            if (enemy.Direction == 1 && enemy.IsWasp())
                                effect = SpriteEffects.FlipHorizontally;
                            float offset;
                            // Non-wasp enemies are scaled as if they stood MaxOffset times scale to
                            // the fifth power farther down, clamped to 0..1000.
                            offset = enemy.MaxOffset * (float)Math.Pow(enemy.getScale, 5);
                            offset = MathHelper.Clamp(offset, 0, 1000);
                            if (enemy.IsWasp())
                                offset = 0;

                            Texture2D currentSprite = enemy.sprite;

                            // An enemy with isCrazy set is drawn with angrySprite instead of its
                            // normal sprite.
                            if (enemy.isCrazy == true)
                                currentSprite = enemy.angrySprite;

                          
                            // Scale is the enemy's screen Y plus the offset, as a fraction of
                            // viewport height, less .025, and it is written back to the enemy. On
                            // a 720-pixel viewport, Y 500 with offset 40 gives 540 / 720 - .025 =
                            // 0.725.
                            enemy.getScale = ((enemy.getPosition.Y + offset) / graphics.GraphicsDevice.Viewport.Height) - .025f;

                            float flipScale = 1;
                            // The sprite is raised by hopOffset and centred on its frame;
                            // flipScale is 1, so the X scale equals getScale.
                            spriteBatch.Draw(currentSprite, new Vector2(enemy.getPosition.X, enemy.getPosition.Y-enemy.hopOffset), enemy.animationSet.GetLocation(), finalEnemyRedColor, 0f, new Vector2(enemy.width / 2, enemy.height / 2), new Vector2(enemy.getScale * flipScale, enemy.getScale), effect, enemy.drawLayer);

                            // Shadows ignore hopOffset, so they stay put during a hop. They sit
                            // half the scaled height below the position, raised 8 scaled pixels,
                            // or 12 when IsCatapillar() holds, at depth .9999.
                            if (!enemy.IsCatapillar())
                                spriteBatch.Draw(enemy.shadowSprite, new Vector2(enemy.getPosition.X, enemy.getPosition.Y + enemy.height / 2 * enemy.getScale - 8 * enemy.getScale), new Rectangle(0, 0, enemy.shadowSprite.Width, enemy.shadowSprite.Height), finalEnemyRedColor, 0f, new Vector2(enemy.shadowSprite.Width / 2, enemy.shadowSprite.Height / 2), new Vector2(enemy.getScale*flipScale, enemy.getScale), SpriteEffects.None, .9999f);
                            else
                                spriteBatch.Draw(enemy.shadowSprite, new Vector2(enemy.getPosition.X, enemy.getPosition.Y + enemy.height / 2 * enemy.getScale - 12 * enemy.getScale), new Rectangle(0, 0, enemy.shadowSprite.Width, enemy.shadowSprite.Height), finalEnemyRedColor, 0f, new Vector2(enemy.shadowSprite.Width / 2, enemy.shadowSprite.Height / 2), new Vector2(enemy.getScale*flipScale, enemy.getScale), SpriteEffects.None, .9999f);

                            Vector2 splashPosition = enemy.GetSplashPoint();//get the position to draw the splash mark on the water bar
                            // Splash marks appear only in the band 20 to 45 pixels above the
                            // viewport bottom and over the filled part of the water bar. On a
                            // 720-pixel viewport that band is Y 675 to 700.
                            if (splashPosition != new Vector2(-1, -1))
                            {
                                //make sure the enemy is in the drawable top layer zone (pants layer) before drawing, check that you are within the vertical constraints and then the horizontal
                                if (splashPosition.Y >= graphics.GraphicsDevice.Viewport.Height - 45 && splashPosition.Y <= graphics.GraphicsDevice.Viewport.Height - 20 && splashPosition.X <= m_WaterBarSprite.Width * FlytrapAvatar.waterIndicator.indicatorPosition.Y / 100f)
                                {
                                    //draw the correct splash mark for given enemy
                                    if (enemy.IsFrog() || (enemy.IsCatapillar() && enemy.m_SplashAlternate))
                                    {   //flies splash with frog splashes and a few of the catapillar do as well
                                        spriteBatch.Draw(m_SplashSprite, splashPosition, new Rectangle(0, 0, m_SplashSprite.Width, m_SplashSprite.Height), Color.White, 0, new Vector2(m_SplashSprite.Width / 2, m_SplashSprite.Height / 2), enemy.getScale, SpriteEffects.None, .999f);//draw the splash mark on the water bar
                                    }
                                    else if (enemy.IsCatapillar())
                                        spriteBatch.Draw(m_CatSplashSprite, splashPosition, new Rectangle(0, 0, m_CatSplashSprite.Width, m_CatSplashSprite.Height), Color.White, 0, new Vector2(m_CatSplashSprite.Width / 2, m_CatSplashSprite.Height / 2), enemy.getScale, SpriteEffects.None, .999f);
                                }
                            }
                        }
                        else if (enemy.alive == true && enemy.swallowed == true)
                        {
                            // A swallowed enemy is squeezed horizontally by xScaleMod, and only
                            // its maskedWindow is drawn.
                            spriteBatch.Draw(enemy.sprite, enemy.getPosition, enemy.maskedWindow, finalEnemyRedColor, 0f, new Vector2(enemy.width / 2, enemy.height / 2), new Vector2(enemy.getScale - enemy.xScaleMod, enemy.getScale), SpriteEffects.None, enemy.drawLayer);
                        }
                    }
                }
                //=========================

                if(inhaleConeTop.alive == true && m_MyState == GameState.Play)
                {
                    // The cone frame loses its bottom 30 rows and is drawn at half scale. The top
                    // cone uses alpha 128 at depth .76, and the bottom cone uses alpha 190 at the
                    // larger depth .85, so it lies behind the top one.
                    Rectangle temp = inhaleConeTop.animationSet.GetLocation();
                    temp.Height = temp.Height - 30;
                    spriteBatch.Draw(inhaleConeTop.sprite, inhaleConeTop.getPosition,temp, new Color(Color.White, (byte)128), 0f, new Vector2(0, 0), .5f, SpriteEffects.None, .76f);
                }
                if (inhaleConeBottom.alive == true && m_MyState == GameState.Play)
                {
                    Rectangle temp = inhaleConeBottom.animationSet.GetLocation();
                    temp.Height = temp.Height - 30;
                    spriteBatch.Draw(inhaleConeBottom.sprite, inhaleConeBottom.getPosition,temp, new Color(Color.White, (byte)190), 0f, new Vector2(0, 0), .5f, SpriteEffects.None, .85f);
                }
                
                // The fly powerup is drawn whenever it is alive, in any of the three states that
                // reach here, not only play. When swallowed its width shrinks by xScaleMod.
                if (m_FlyPowerup.alive == true && m_FlyPowerup.Swallowed == false)
                {
                    spriteBatch.Draw(m_FlyPowerup.sprite, m_FlyPowerup.getPosition, m_FlyPowerup.animationSet.GetLocation(), Color.White, 0f, new Vector2(0, 0), m_FlyPowerup.Scale, m_FlyPowerup.Orientation, .35f);
                }
                else if (m_FlyPowerup.alive == true && m_FlyPowerup.Swallowed == true)
                {
                    spriteBatch.Draw(m_FlyPowerup.sprite, m_FlyPowerup.getPosition, m_FlyPowerup.animationSet.GetLocation(), Color.White, 0f, new Vector2(0, 0), new Vector2(m_FlyPowerup.Scale - m_FlyPowerup.xScaleMod, m_FlyPowerup.Scale), m_FlyPowerup.Orientation, .35f);
                }
                //effects and raindrops
                spriteBatch.End();

                // The explosions get their own FrontToBack batch, begun after the world batch
                // ends, so they are drawn over everything above. Within this batch smaller depths
                // are drawn first.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, DepthStencilState.None, null);

                if (m_MyState == GameState.Play)
                {
                    DeathExplosionEmitter.Draw(spriteBatch);
                    DeathExplosionEmitter2.Draw(spriteBatch);
                }

                spriteBatch.End();


                // base.Draw runs only when every layer above succeeded, and only in the three
                // states that pass the early return.
                base.Draw(gameTime);
            }
            catch (Exception)
            {
                // Any exception type lands here, and the exception object is not kept, so
                // ErrorText is not filled from it. The error screen shows whatever ErrorText
                // already holds, or the placeholder when it is empty.
                m_MyState = GameState.Error;
                // A failure partway through leaves its sprite batch begun; it is ended here so
                // that the next frame can begin the error screen's.
                try
                {
                    // End throws InvalidOperationException when no batch is active, which happens
                    // if the failure came between an End and the next Begin; that case is
                    // swallowed.
                    spriteBatch.End();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }
    }
}
