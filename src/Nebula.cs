/*
 * Nebula - simple drawable nebula at the level.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ProjectEarth.Core;
using ProjectEarth.Helpers;
#endregion

namespace ProjectEarth
{
  public class Nebula : DrawableGameComponent
  {
    protected const float YSPEED = 0.6f;
    protected Texture2D texture;
    protected Rectangle spriteRectangle;
    protected Vector2 position = new Vector2();
    protected int pWidth;
    protected int pHeight;
    protected int nebulaRandomX;
    protected int nebulaRandomY;
    protected Vector2 rotationOrigin;
    protected float rotationAngle;
    protected Rectangle screenBounds;
    protected float scaleNumber = 3f;

    //Constructor
    public Nebula(Game game, ref Texture2D theTexture)
        : base(game)
    {
      texture = theTexture;
      position = new Vector2();
      nebulaRandomX = RandomHelper.GetRandomInt(4);
      nebulaRandomY = RandomHelper.GetRandomInt(4);
		// Chooses one 512x512 cell from a 4x4 grid in the texture. For example, randoms 2 and 1
		// give a source rectangle at (1024,512).
		spriteRectangle = new Rectangle(nebulaRandomX * 512, nebulaRandomY * 512, 512, 512);
      pWidth = 512;
      pHeight = 512;
      position.X = RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH) - pWidth / 2 + 100;
      // Starts above the screen at -512-400 minus a random amount. For example, a random 100 gives
      // Y = -1012.
      position.Y = (-1 * pHeight) - 400 - RandomHelper.GetRandomInt(500);
      rotationOrigin.X = pWidth / 2;
      rotationOrigin.Y = pHeight / 2;
      // Picks a random whole number of degrees and converts it to radians; the sprite is rotated
      // about its cell center (256,256) and scaled 3x.
      rotationAngle = (float)(RandomHelper.GetRandomInt(360) * ((Math.PI) / 180));
    }

    //celestial body is on scene or has already gone
    public bool OnScene()
    {
      // Uses a fixed limit of 1720 rather than the screen height. At 0.6 per update, a nebula
      // starting at -1012 needs about 4554 updates to pass it.
      if (position.Y > 1720)
        return false;
      else
        return true;
    }

    public override void Draw(GameTime gameTime)
    {
      SpriteBatch spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
      // Drawn at layer depth 0.1, which differs from the 0.2 planets use.
      spriteBatch.Draw(texture, position, spriteRectangle, Color.White, rotationAngle, rotationOrigin, scaleNumber, SpriteEffects.None, 0.1f);
      base.Draw(gameTime);
    }

    public override void Initialize()
    {
      base.Initialize();
    }

    //celestial body is moving down
    public override void Update(GameTime gameTime)
    {
      // Moves a fixed amount per Update call, not scaled by elapsed time.
      position.Y += YSPEED;
      base.Update(gameTime);
    }
  }
}
