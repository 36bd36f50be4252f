/*
 * NebulasManager - manage nebulas in our game.
 * Description: Simple component that holds a graphic pictures and handles loading,
 * all other component updates the list with local coordinates.
 * Class automatically draws all nebulas on some level, so we don't need to bother much about this.
 */
#region Using Statements

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace ProjectEarth
{
  public class NebulasManager : DrawableGameComponent
  {
    protected List<Nebula> nebulas;
    protected Texture2D nebulaTexture;

    //Constructor
    public NebulasManager(Game game, ref Texture2D theTexture)
        : base(game)
    {
      // All nebulas share this one texture sheet.
      nebulaTexture = theTexture;
      nebulas = new List<Nebula>();
    }

    public override void Initialize()
    {
      nebulas.Clear();
      base.Initialize();
    }

    public List<Nebula> AllNebulas
    {
      get
      {
        return nebulas;
      }
    }

    public void AddNewNebula()
    {
      Nebula newNebula = new Nebula(Game, ref nebulaTexture);
      newNebula.Initialize();
      nebulas.Add(newNebula);
    }

    public override void Update(GameTime gameTime)
    {
      // A single request flag is consumed here, so setting it twice before one update still adds
      // only one nebula.
      if (Game1.addNebula == true)
      {
        Game1.addNebula = false;
        AddNewNebula();
      }

      //New nebula is created when old have left screen.
      for (int i = 0; i < nebulas.Count; i++)
      {
        nebulas[i].Update(gameTime);
        if (nebulas[i].OnScene())
        {
        }
        else
        {
          // Every nebula that leaves is replaced at once, so the count stays as it was. After
          // RemoveAt the next nebula shifts into slot i, and stepping i back updates it too.
          nebulas.RemoveAt(i);
          i--;
          AddNewNebula();
        }
      }
      base.Update(gameTime);
    }
    public override void Draw(GameTime gameTime)
    {
      for (int i = 0; i < nebulas.Count; i++)
      {
        nebulas[i].Draw(gameTime);
      }
      base.Draw(gameTime);
    }
  }
}
