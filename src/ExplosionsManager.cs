/*
 * Keeps a list of running explosion animations. AddNewExplosion builds one from the manager's
 * texture and initializes it before adding it, Update advances each one and drops those whose
 * animation has ended, and Draw renders the ones left. The list is static, so all instances share
 * it, and each constructor call replaces it with a new empty list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Graphics;

namespace ProjectEarth
{
    /// <summary>
    /// Класс обрабатывающий и отображающий взрывы
    /// </summary>
    public class ExplosionsManager : DrawableGameComponent
    {
        public static List<Explosion> explosions;
        protected Texture2D explosionTexture;

        public ExplosionsManager(Game game, ref Texture2D theTexture)
            : base(game)
        {
            explosionTexture = theTexture;
            explosions = new List<Explosion>();
        }

        public override void Initialize()
        {
            explosions.Clear();
            base.Initialize();
        }

        public List<Explosion> AllExplosions
        {
            get { return explosions; }
        }

        public void AddNewExplosion(int eX, int eY, int eI, float eS)
        {
            // The explosion is initialized before it joins the list, so Update and Draw only ever
            // see initialized explosions.
            Explosion oneExplosion = new Explosion(Game, ref explosionTexture, eX, eY, eI, eS);
            oneExplosion.Initialize();
            explosions.Add(oneExplosion);
        }

        public override void Update(GameTime gameTime)
        {

            for (int i = 0; i < explosions.Count; i++)
            {
                explosions[i].Update(gameTime);
                if (explosions[i].AnimationEnd)
                {
                    // RemoveAt shifts later items down one place, so i is stepped back to visit
                    // that index again. With three explosions where the second has ended, the
                    // third moves to index 1 and is updated in the same pass.
                    explosions.RemoveAt(i);
                    i--;
                }
            }


            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {

            for (int i = 0; i < explosions.Count; i++)
            {
                explosions[i].Draw(gameTime);
            }
            base.Draw(gameTime);
        }

    }
}
