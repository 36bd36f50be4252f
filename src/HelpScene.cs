/*
 * HelpScene - a scene that shows a help table while gameplay
 * Description: HelpScene is derived from GameScene, hence it isn't hard to grasp it.
 * A scene holds all components, that are important for it, for example:
 * you don't need to update player class while help scene is shown, because it needed for gameplay.
 * Also components could be visible or hidden.
 * hence in HelpScene we have only two custom components, which are ImageComponent, which could be
 * images, texture, pictures, whatever you want.
 */
#region Using Statements

using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using ProjectEarth.Core;

#endregion

namespace ProjectEarth
{
  public class HelpScene : GameScene
  {
    public HelpScene(Game game, Texture2D textureBack, Texture2D textureFront)
        : base(game)
    {
      // The background is added first so it draws beneath the centred front image.
      Components.Add(new ImageComponent(game, textureBack, ImageComponent.DrawMode.Stretch));
      Components.Add(new ImageComponent(game, textureFront, ImageComponent.DrawMode.Center));
    }

    public override void Initialize()
    {
      base.Initialize();
    }

    public override void Update(GameTime gameTime)
    {
      base.Update(gameTime);
    }
  }
}
