/*
 * GameScene - it's a core class for all other game scenes.
 * Description: It's an abstract class, that is manager and holds all DrawableGameComponents,
 * also it takes care of updaing and drawing them.
 * Also, it manages Visibility property of all components, that comes in handy when we swith scenes,
 * sometimes we need to draw only one scene, and not all together, thus we have Visible property.
 */
#region Using Statements

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace ProjectEarth.Core
{
  /// A collection of components (screens) drawn in z order
  public class GameScene : DrawableGameComponent
  {
    //Create list collection
    private readonly List<GameComponent> components;

    /// Gets the components collection
    public List<GameComponent> Components
    {
      get { return components; }
    }


    /// Class constructor
    public GameScene(Game game)
        : base(game)
    {
      // Components held here are updated and drawn only by this scene, in list order, so later
      // entries draw over earlier ones.
      components = new List<GameComponent>();

      //Disable by default scene
      Visible = false;
      Enabled = false;
    }

    //this method we could implement any other stuff, that we want during every class derived.
    /// Sets the scene as visible
    public virtual void Show()
    {
      Visible = true;
      Enabled = true;
    }


    /// Hides the scene
    public virtual void Hide()
    {
      Visible = false;
      Enabled = false;
    }

    //Basic methods
    /// Initializes the scene
    public override void Initialize()
    {
      base.Initialize();
    }

    //We update all our enabled components and itself
    /// Updates scene state
    public override void Update(GameTime gameTime)
    {
      for (int i = 0; i < components.Count; i++)
      {
        // Enabled is checked per component, so a part can be paused while the scene still runs.
        if (components[i].Enabled)
        {
          components[i].Update(gameTime);
        }
      }
      base.Update(gameTime);
    }

    //We draw all our visible components and itself
    /// Draws the scene
    public override void Draw(GameTime gameTime)
    {
      for (int i = 0; i < components.Count; i++)
      {
        GameComponent component = components[i];
        // Plain GameComponents are only updated; only visible drawable ones are drawn.
        if (component is DrawableGameComponent && ((DrawableGameComponent)component).Visible)
        {
          ((DrawableGameComponent)component).Draw(gameTime);
        }
      }
      base.Draw(gameTime);
    }
  }
}
