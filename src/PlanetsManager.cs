/*
 * PlanetsManager - manage planets in our game.
 * Description: Simple component that holds a graphic pictures and handles loading,
 * all other component updates the list with local coordinates.
 * Class automatically draws all planets on some level, so we don't need to bother much about this.
 */
#region Using Statements

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace ProjectEarth
{
	public class PlanetsManager : DrawableGameComponent
	{
		protected List<Planet> planets;
		protected Texture2D planetTexture;

		//Constructor
		public PlanetsManager (Game game, ref Texture2D theTexture) : base(game)
		{
      planetTexture = theTexture;
			planets = new List<Planet>();
		}

		public override void Initialize()
		{
			planets.Clear();
			base.Initialize();
		}

      public List<Planet> AllPlanets
      {
          get
          {
              return planets;
          }
      }

      public void AddNewPlanet()
      {
          Planet newPlanet = new Planet(Game, ref planetTexture);
          newPlanet.Initialize();
          planets.Add(newPlanet);
      }

		public override void Update (GameTime gameTime)
		{
      if (Game1.addPlanet == true)
      {
          // The request flag is cleared before use, so one request adds exactly one planet.
          Game1.addPlanet = false;
          AddNewPlanet();
      }

			//New planet is created when old have left screen.
			for (int i = 0; i < planets.Count; i++){
				planets[i].Update(gameTime);
				if (planets[i].OnScene()){
				} else{
					// A planet that leaves is replaced at once, keeping the count fixed; stepping
					// i back updates the one shifted into slot i this frame.
					planets.RemoveAt(i);
					i--;
					AddNewPlanet();
				}
			}
			base.Update(gameTime);
		}

		public override void Draw(GameTime gameTime)
		{
			for (int i = 0; i < planets.Count; i++){
				planets[i].Draw(gameTime);
			}
			base.Draw(gameTime);
		}
	}
}
