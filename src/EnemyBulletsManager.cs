#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace ProjectEarth
{
    /*==================================================================
     * Class:  EnemyBulletsManager
     * 
     * Used to create enemy bullet objects, keep track of them, update
     * them, and remove them when they are no longer visible.
     *================================================================*/

    public class EnemyBulletsManager : DrawableGameComponent
    {
        private const int ADDENEMYBULLET = 1000;  //(1 Second)=1000 ms

        //List of Bullet objects, so each bullet can be kept track of
        public static List<EnemyBullet> enemyBullets;

        //Texture interface
        protected Texture2D enemyBulletTexture;

        protected TimeSpan elapsedTime = TimeSpan.Zero;

        /*---------------------------------------------------------
         * Constructor
         *-------------------------------------------------------*/
        /// <summary>Constructor; instantiates a new 
        /// EnemyBulletsManager object</summary>
        /// <param name="game">The game to attach this instance to</param>
        public EnemyBulletsManager(Game game,ref Texture2D theTexture)
            : base(game)
        {
            enemyBulletTexture = theTexture;
            // The list is static, so constructing another manager replaces it for every user of
            // the static field. A list obtained earlier through AllEnemyBullets still points at
            // the old one.
            enemyBullets = new List<EnemyBullet>();
        }

        public void Start()
        {
            elapsedTime = TimeSpan.Zero;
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
            //Start with no bullets
            enemyBullets.Clear();
            Start();
            base.Initialize();
        }

        /*---------------------------------------------------------
         * AllEnemyBullets accessor
         *-------------------------------------------------------*/
        /// <summary>Retrieves a list of all of the enemy bullets
        /// visible on the screen.</summary>
        public List<EnemyBullet> AllEnemyBullets
        {
            get { return enemyBullets; }
        }


        public void AddNewBullet(int enemyBulletX, int enemyBulletY, int enemyBulletType, Vector2 enemyBulletSpeed )
        {
            // Same as the overload below with the end position fixed at (0, 0). Each bullet is
            // initialised before it enters the list.
            EnemyBullet newEnemyBullet = new EnemyBullet(Game, ref enemyBulletTexture,
                                                         enemyBulletX, enemyBulletY, enemyBulletType, enemyBulletSpeed,
                                                         new Vector2(0,0));

            newEnemyBullet.Initialize();
            enemyBullets.Add(newEnemyBullet);
        }

        public void AddNewBullet(int enemyBulletX, int enemyBulletY, int enemyBulletType, Vector2 enemyBulletSpeed ,Vector2 endPosition)
        {
            EnemyBullet newEnemyBullet = new EnemyBullet(Game, ref enemyBulletTexture,
                                                         enemyBulletX, enemyBulletY, enemyBulletType, enemyBulletSpeed,endPosition);

            newEnemyBullet.Initialize();
            enemyBullets.Add(newEnemyBullet);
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
            //For every bullet, update it and see if it is 
            //offscreen.  If it is, remove it.
            for (int i = 0; i < enemyBullets.Count; i++)
            {
                enemyBullets[i].Update(gameTime);
                if (!enemyBullets[i].OnScene())
                {
                    enemyBullets.RemoveAt(i);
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
            //For every bullet, call the draw method of its class
            for (int i = 0; i < enemyBullets.Count; i++)
            {
                enemyBullets[i].Draw(gameTime);
            }

            base.Draw(gameTime);
        }

    }
}
