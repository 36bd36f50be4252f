/*
 * Keeps one static list of bullets, adds player shots at the start of each Update, then moves
 * every bullet and drops those whose OnScene returns false, and draws them in list order. How many
 * shots are added depends on Game1.bulletType: 1 adds a center shot, 2 adds a center shot plus a
 * side shot that alternates between left and right, and 3 adds a center shot plus both side shots.
 * Each volley clears Player.canShoot, so one volley is fired each time that flag is set.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace ProjectEarth
{
    /// <summary>
    /// A component to manage a list of gameplay objects in world space.
    /// Handles updating, drawing, and removal of expired objects.
    /// </summary>
    public class BulletsManager : DrawableGameComponent
    {
        private const int ADDBULLET = 1000;

		/// <summary>
		/// Static and shared by every instance; each constructor call assigns a new list, so the
		/// static field always points at the list of the most recently built manager.
		/// </summary>
		public static List<Bullet> bullets;
        protected Texture2D bulletTexture;
        protected TimeSpan elapsedTime = TimeSpan.Zero;

        //Constructor
        public BulletsManager(Game game, ref Texture2D theTexture)
            : base(game)
        {
            bulletTexture = theTexture;
            bullets = new List<Bullet>();
        }

        /// <summary>
        /// Starts the manager.
        /// </summary>
        public void Start()
        {
            elapsedTime = TimeSpan.Zero;
        }

        public override void Initialize()
        {
            // Re-initialising empties the shared list before resetting the timer, so no bullets
            // carry over.
            bullets.Clear();
            Start();
            base.Initialize();
        }

        public List<Bullet> AllBullets
        {
            get
            {
                return bullets;
            }
        }

        /// <summary>
        /// Each bullet is initialised before it joins the list, so it is ready for the update loop.
        /// This overload passes (0,0) as the end position.
        /// </summary>
        public void AddNewBullet(int bulletX, int bulletY, int bulletSpeed, int bType)
        {
            Bullet newBullet = new Bullet(Game, ref bulletTexture, bulletX, bulletY, bulletSpeed, new Vector2(0, 0), bType);
            newBullet.Initialize();
            bullets.Add(newBullet);
        }

        /// <summary>
        /// Same as the overload above, but the caller supplies the end position.
        /// </summary>
        public void AddNewBullet(int bulletX, int bulletY, int bulletSpeed, Vector2 endPosition, int bType)
        {
            Bullet newBullet = new Bullet(Game, ref bulletTexture, bulletX, bulletY, bulletSpeed, endPosition, bType);
            newBullet.Initialize();
            bullets.Add(newBullet);
        }

        /// <summary>
        /// Updates the state of the bullets, and adds new ones.
        /// </summary>
        /// <param name="gameTime">Time passed since the last call to Update.</param>
        public override void Update(GameTime gameTime)
        {

            // Shots are added before the update loop, so new bullets already move on the frame
            // they are fired.
            if (Player.canShoot == true)
            {
                // Any other bulletType value adds nothing and leaves canShoot set.
                switch (Game1.bulletType)
                {
                    case 1:
                        // Center shot at player X+25 and player Y, with speed -8 and type 1. For
                        // example, a player at (100,300) fires from (125,300).
                        AddNewBullet((int)Player.position.X + 25, (int)Player.position.Y, -8, 1);
                        Player.canShoot = false;
                        break;

                    case 2:
                        AddNewBullet((int)Player.position.X + 25, (int)Player.position.Y, -8, 1);
                        // Game1.playerBulletWayLeft is static, so the alternation carries from
                        // shot to shot. When the flag is false the side shot comes from X+4,Y+40
                        // and the flag flips to true; the next volley uses X+45,Y+40.
                        if (!Game1.playerBulletWayLeft)
                        {
                            AddNewBullet((int)Player.position.X + 4, (int)Player.position.Y + 40, -8, 1);
                            Game1.playerBulletWayLeft = !Game1.playerBulletWayLeft;
                        }
                        else
                        {
                            AddNewBullet((int)Player.position.X + 45, (int)Player.position.Y + 40, -8, 1);
                            Game1.playerBulletWayLeft = !Game1.playerBulletWayLeft;
                        }
                        Player.canShoot = false;
                        break;

                    case 3:
                        // For a player at (100,300), the three shots start at (125,300), (104,340)
                        // and (145,340).
                        AddNewBullet((int)Player.position.X + 25, (int)Player.position.Y, -8, 1);
                        AddNewBullet((int)Player.position.X + 4, (int)Player.position.Y + 40, -8, 1);
                        AddNewBullet((int)Player.position.X + 45, (int)Player.position.Y + 40, -8, 1);
                        Player.canShoot = false;
                        break;
                }
            }


            //bullets are updated

            for (int i = 0; i < bullets.Count; i++)
            {
                bullets[i].Update(gameTime);
                if (bullets[i].OnScene())
                {
                }
                else
                {
                    // Stepping i back updates the successor that moves into slot i this frame.
                    bullets.RemoveAt(i);
                    i--;
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Draws all bullets.
        /// </summary>
        /// <param name="gameTime">Time passed since the last call to Draw.</param>
        public override void Draw(GameTime gameTime)
        {
            // Later entries are drawn after earlier ones.
            for (int i = 0; i < bullets.Count; i++)
            {
                bullets[i].Draw(gameTime);
            }
            base.Draw(gameTime);
        }


    }
}
