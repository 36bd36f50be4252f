/*
 * Planet - simple drawable planet at the level.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ProjectEarth.Core;
using ProjectEarth.Helpers;
#endregion

namespace ProjectEarth
{
  public class Planet : DrawableGameComponent
  {
    protected const float YSPEED = 1f;
    protected Texture2D texture;
    protected Rectangle spriteRectangle;
    protected Vector2 position = new Vector2();
    protected int pWidth;
    protected int pHeight;

    protected int planetRandomI = 0;
    protected int planetRandomJ = 0;
    protected float planetScale = 0.5f;

    protected Vector2 center = new Vector2(0, 0);

    //Constructor
    public Planet(Game game, ref Texture2D theTexture)
        : base(game)
    {
      texture = theTexture;
      position = new Vector2();

      //planet parameters
      planetRandomI = RandomHelper.GetRandomInt(9);
      planetRandomJ = RandomHelper.GetRandomInt(2);
      // Chooses one 256x256 cell from a 9-column by 2-row grid. For example, I=3 and J=1 select
      // the cell at (768,256).
      spriteRectangle = new Rectangle(planetRandomI * 256, planetRandomJ * 256, 256, 256);
      pWidth = 256;
      pHeight = 256;
      //celestial body has quite detached position
      position.X = RandomHelper.GetRandomInt(756) + 256 - pWidth / 2;
      // Starts above the screen at -256-200 minus a random amount. For example, a random 100 gives
      // Y = -556.
      position.Y = (-1 * pHeight) - RandomHelper.GetRandomInt(500) - 200;
      // Scale runs from 0.5 up, adding a random float drawn between 0 and 1.
      planetScale = 0.5f + (RandomHelper.GetRandomFloat(0.0f, 1.0f));
    }

    //celestial body is on scene or has already gone
    public bool OnScene()
    {
      // The origin passed to Draw is (0,0), so position is the top-left corner and the planet is
      // dropped once that corner passes the bottom edge.
      if (position.Y > Game1.SCREEN_HEIGHT)
        return false;
      else
        return true;
    }

    public override void Draw(GameTime gameTime)
    {
      SpriteBatch spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
      // No rotation; layer depth is 0.2.
      spriteBatch.Draw(texture, position, spriteRectangle, Color.White, 0, center, planetScale, SpriteEffects.None, 0.2f);
      base.Draw(gameTime);
    }

    public override void Initialize()
    {
      base.Initialize();
    }

    //celestial body is moving down
    public override void Update(GameTime gameTime)
    {
      // Moves one pixel per Update call, not scaled by elapsed time.
      position.Y += YSPEED;
      base.Update(gameTime);
    }
  }
}
