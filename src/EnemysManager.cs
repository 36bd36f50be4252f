#region Using Statements
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ProjectEarth.Core;
#endregion

namespace ProjectEarth
{
    public class EnemysManager : DrawableGameComponent
    {

        //List of Enemy objects, so each enemy can be 
        //kept track of
        public static List<Enemy> enemys;

        //Texture interface
        protected Texture2D enemyTexture;

        protected AudioComponent audioComponent;
		
		
        /*---------------------------------------------------------
         * Constructor
         *-------------------------------------------------------*/
        /// <summary>Constructor; instantiates a new 
        /// EnemysManager object</summary>
        /// <param name="game">The game to attach this instance to</param>
        public EnemysManager(Game game, ref Texture2D theTexture)
            : base(game)
        {
            enemyTexture = theTexture;
            // Static like the bullet list: a new manager swaps in a fresh list for every holder of
            // the static field, and Initialize empties it.
            enemys = new List<Enemy>();
        }


        /*---------------------------------------------------------
         * AllEnemys accessor
         *-------------------------------------------------------*/
        /// <summary>Retrieves a list of all of the enemies
        /// on the screen.</summary>
        public List<Enemy> AllEnemys
        {
            get { return enemys; }
        }

        /*---------------------------------------------------------
         * Initialize
         *-------------------------------------------------------*/
        /// <summary>
        /// Allows the game component to perform any
        /// initialization it needs to before starting
        /// to run.  This is where it can query for any
        /// required services and load content.
        /// </summary>
        public override void Initialize()
        {
            //Start with no enemies
            audioComponent = (AudioComponent)Game.Services.GetService(typeof(AudioComponent));
			
            enemys.Clear();
            base.Initialize();
        }

        /*---------------------------------------------------------
         * AddNewEnemy
         *-------------------------------------------------------*/
		 
        public void AddNewEnemy(int eX,int eY,int eI)
        {
            Enemy newEnemy = new Enemy(Game, ref enemyTexture, eX, eY,eI);
            newEnemy.Initialize();
            enemys.Add(newEnemy);
        }

        /*---------------------------------------------------------
         * Update
         *-------------------------------------------------------*/
        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of 
        /// timing values.</param>
        public override void Update(GameTime gameTime)
        {
            //For every enemy, update it and see if it is 
            //offscreen.  If it is, remove it.
            for (int i = 0; i < enemys.Count; i++)
            {
                enemys[i].Update(gameTime);
                if (!enemys[i].OnScene())
                {
                    enemys.RemoveAt(i);
                    i--;
                }

            }
            base.Update(gameTime);
        }

        /*---------------------------------------------------------
         * Draw
         *-------------------------------------------------------*/
        /// <summary>
        /// Allows the game component to draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of 
        /// timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            //For every enemy, call the draw method of its class

            for (int i = 0; i < enemys.Count; i++)
            {
                enemys[i].Draw(gameTime);
            }
            
            base.Draw(gameTime);
        }

        /*---------------------------------------------------------
         * CheckForCollisions
         *-------------------------------------------------------*/
        /// <summary>Checks each enemy to see if it has collided with
        /// a particular object</summary>
        /// <param name="rect">The rectangle to collide enemies against</param>
        /// <returns>Returns true if a collision has occurred</returns>
        public bool CheckForCollisions(Rectangle rect)
        {

            for (int i = 0; i < enemys.Count(); i++)
            {
                if (enemys[i].CheckCollision(rect))
                {
                    // audioComponent is fetched in Initialize, so this method is only usable after
                    // Initialize has run.
                    audioComponent.PlayCue("explosion");
                    switch (enemys[i].EnemyIndex)
                    {
                        case 4:
                            // Enemy index 4 gets its own explosion offsets and passes 0.5 as the
                            // last argument, where every other index passes 1.
                            Game1.actionScene.createExplosion((int)enemys[i].Position.X - 33, (int)enemys[i].Position.Y - 30, 1, 0.5f);
                            break;
                        default:
                            Game1.actionScene.createExplosion((int)enemys[i].Position.X - 32, (int)enemys[i].Position.Y - 40, 1, 1f);
                            break;
                    }
                    // The hit enemy's position is read for the explosion before it is removed. The
                    // method returns on the first hit, so one call destroys at most one enemy even
                    // if several overlap rect.
                    enemys.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

    }
}
