/*
 * ImageComponent - draws one texture over the screen.
 * Description: Center draws the texture at its own size in the middle of the back buffer, Stretch
 * draws it over the whole back buffer. It draws inside the Begin/End that Game1.Draw opens.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace ProjectEarth.Core
{
  public class ImageComponent : DrawableGameComponent
  {
    public enum DrawMode
    {
      Center = 1,
      Stretch,
    };

    protected readonly Texture2D texture;
    protected readonly DrawMode drawMode;
    protected SpriteBatch spriteBatch = null;

    public ImageComponent(Game game, Texture2D texture, DrawMode drawMode)
        : base(game)
    {
      this.texture = texture;
      this.drawMode = drawMode;
      spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
    }

    public override void Draw(GameTime gameTime)
    {
      PresentationParameters screen = Game.GraphicsDevice.PresentationParameters;
      if (drawMode == DrawMode.Stretch)
      {
        spriteBatch.Draw(texture, new Rectangle(0, 0, screen.BackBufferWidth, screen.BackBufferHeight), Color.White);
      }
      else
      {
        spriteBatch.Draw(texture, new Vector2((screen.BackBufferWidth - texture.Width) / 2,
          (screen.BackBufferHeight - texture.Height) / 2), Color.White);
      }
      base.Draw(gameTime);
    }
  }
}
