/*
 * Covers a rectangle with copies of one texture, each drawn at full size and untinted, stepping
 * one texture width and height at a time from the top-left. Copies in the last column or row can
 * overhang the right or bottom edge.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flytrap
{
    /// <summary>
    /// Squares of one texture laid edge to edge over the play field.
    /// </summary>
    class Background
    {
        private Texture2D m_Texture;
        private Rectangle m_Field;

        public Background(Texture2D texture, Rectangle field)
        {
            m_Texture = texture;
            m_Field = field;
        }

        /// <summary>
        /// The sprite batch must already be begun.
        /// </summary>
        public void drawSquares(SpriteBatch spriteBatch)
        {
            for (int x = m_Field.Left; x < m_Field.Right; x += m_Texture.Width)
            {
                for (int y = m_Field.Top; y < m_Field.Bottom; y += m_Texture.Height)
                {
                    spriteBatch.Draw(m_Texture, new Vector2(x, y), Color.White);
                }
            }
        }
    }
}
