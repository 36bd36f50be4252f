#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ProjectEarth.Core;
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




    /*=============================================
* Class:  Star
* 
* Used to create the scrollbar starfield effect
*============================================*/

    public class Stars : DrawableGameComponent
    {
        //The rate at which to fall down the screen
        protected const float YSPEED = 0.5f;

        //A reference to the Texture2D object we will use for 
        //the star image
        protected Texture2D texture;

        //The source rectangle of the star's image
        protected Rectangle spriteRectangle;

        //The vector to indicate the on-screen position of our star
        protected Vector2 position;

        //This is used for the bounds of our game environment
        protected Rectangle screenBounds;

        /*-----------------------------------------------------
         * Constructor
         *---------------------------------------------------*/
        /// <summary>Constructor; Instantiates a new Star object.</summary>
        /// <param name="game">The Game instance this GameComponent belongs to.</param>
        public Stars(Game game, ref Texture2D theTexture, int xPosition, int yPosition)
            : base(game)
        {
            texture = theTexture;
            position = new Vector2();
            // The source rectangle is a fixed 1280 by 768 region of the texture, whatever the
            // texture's actual size.
            spriteRectangle = new Rectangle(0, 0, 1280, 768);
            position.Y = yPosition;
        }


        /*-----------------------------------------------------
         * Draw
         *---------------------------------------------------*/
        /// <summary>
        /// Allows the game component to draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            //Create our SpriteBatch object, which will actually draw
            SpriteBatch sbBatch = (SpriteBatch)Game.Services.GetService
                (typeof(SpriteBatch));

            //Draw the star image with no color mask at the star's screen position
            sbBatch.Draw(texture, position, spriteRectangle, Color.White, 0,
                new Vector2(0, 0), 1f, SpriteEffects.None, 1);

            base.Draw(gameTime);
        }

        /*-----------------------------------------------------
         * Initialize
         *---------------------------------------------------*/
        /// <summary>
        /// Allows the game component to perform any initialization 
        /// it needs to before starting to run.  This is where it 
        /// can query for any required services and load content.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /*-----------------------------------------------------
         * Update
         *---------------------------------------------------*/
        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            //Increase the star's Y position by our constant
            position.Y += YSPEED;

            //If the y position has exceeded the bounds of the screen,
            //set it back to the top of the screen
            if (position.Y > 768)
            {
                // The star image moves down 0.5 pixels per update. After passing 768 it jumps up
                // by about 1535 pixels, so one full pass from -767 takes about 3070 updates.
                position.Y = -767;
            }

            base.Update(gameTime);
        }


    }

    public class PowerUp : DrawableGameComponent
    {

        protected Texture2D texture;  //Texture that holds all of the power-up images
        protected Rectangle spriteRectangle;  //The power-up rectangle within the texture to be drawn
        protected Vector2 position;  //Position of this power-up
        protected int bWidth; //Width of the screen
        protected int bHeight; //Height of the screen
        protected long frameDelay;  //How long to show each frame before moving to the next


        /*------------------------------------------------
         * Constructor
         *----------------------------------------------*/
        public PowerUp(Game game, ref Texture2D theTexture,Vector2 pPosition,int pType)
            : base(game)
        {
            texture = theTexture;
            position = pPosition;
            powerUpType = pType;
            switch (powerUpType)
            {
                case PowerUpShield:
           
                  spriteRectangle = new Rectangle(POWERUPSHIELDX, POWERUPSHIELDY, POWERUPWIDTH, POWERUPHEIGHT);
                    break;
                case PowerUpLife:
                    spriteRectangle = new Rectangle(POWERUPLIFEX, POWERUPLIFEY, POWERUPWIDTH, POWERUPHEIGHT);
                    break;
                case PowerUpBullet1:
                    spriteRectangle = new Rectangle(POWERUPB1X, POWERUPB1Y, POWERUPWIDTH, POWERUPHEIGHT);
                    break;
                case PowerUpBullet2:
                    spriteRectangle = new Rectangle(POWERUPB2X, POWERUPB2Y, POWERUPWIDTH, POWERUPHEIGHT);
                    break;
                // Unknown types get the shield image, but powerUpType keeps the value passed in,
                // so PowerUpType still reports it.
                default:
                    spriteRectangle = new Rectangle(POWERUPSHIELDX, POWERUPSHIELDY, POWERUPWIDTH, POWERUPHEIGHT);
                    break;


            }
        }

        /*------------------------------------------------
         * Initialize
         *---------------------------------------------*/
        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.  This is where it can query for any required services and load content.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        protected SpriteBatch sbBatch;

        protected Rectangle currentFrame;

        //Position of the power-up's collision bounds
        protected Vector2 boundsPosition;

        protected int ySpeed = 2;

        protected int powerUpType = PowerUpShield;


        /// <summary>
        /// All four power-up images sit in one 50 by 38 row at Y 317 of the shared texture.
        /// </summary>
        private const int POWERUPWIDTH=50,POWERUPHEIGHT=38,
                          POWERUPSHIELDX=0,POWERUPSHIELDY = 317,POWERUPLIFEX=50,POWERUPLIFEY = 317,
                          POWERUPB1X=200,POWERUPB1Y=317,POWERUPB2X=250,POWERUPB2Y=317;

        public const int PowerUpShield = 1,PowerUpLife=2,PowerUpBullet1=3,PowerUpBullet2=4;

        /*---------------------------------------------------------
         * GetBounds
         *-------------------------------------------------------*/
        /// <summary>
        /// Returns the power-up's collision rectangle, slightly
        /// smaller than its image.
        /// </summary>
        public Rectangle GetBounds()
        {
            boundsPosition = new Vector2((int)position.X + 10, (int)position.Y);
            return new Rectangle((int)position.X + 10, (int)position.Y,
                spriteRectangle.Width - 10, spriteRectangle.Height - 10);
        }

        public void PutinDeathPosition()
        {
            // 800 is past the 721 limit of OnScene, so after this call the next visibility check
            // reports the power-up as gone.
            position.Y = 800;
        }
        public int PowerUpType
        {
            get { return powerUpType; }
        }

        /*---------------------------------------------------------
         * Update
         *-------------------------------------------------------*/
        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            //Move the power-up down the screen
            position.Y += ySpeed;
            base.Update(gameTime);
        }

        /*---------------------------------------------------------
         * IsOnScreen
         *-------------------------------------------------------*/
        /// <summary>Returns a boolean indicating whether the power-up is presently visible on the screen.</summary>
        public bool OnScene()
        {
            // At 2 pixels per update, a power-up dropped at Y = 0 leaves after 361 updates.
            if (position.Y > 721)
                return false;
            return true;
        }

        /*---------------------------------------------------------
         * CheckCollision
         *-------------------------------------------------------*/
        /// <summary>Checks to see if this power-up has collided with a rectangle</summary>
        public bool CheckCollision(Rectangle rect)
        {
            return (GetBounds().Intersects(rect));
        }


        /*---------------------------------------------------------
         * Draw
         *-------------------------------------------------------*/
        /// <summary>
        /// Allows the game component to draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            //Create our SpriteBatch object, which will actually draw
            SpriteBatch sbBatch = (SpriteBatch)Game.Services.GetService
                (typeof(SpriteBatch));

            //Draw the power-up's image at its current position,
            //full-color, no effects
            sbBatch.Draw(texture, position, spriteRectangle, Color.White, 0,
                new Vector2(0, 0), 1f, SpriteEffects.None, 0.5f);

            base.Draw(gameTime);
        }

    }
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

    public class AboutScene : GameScene
    {

        private Texture2D aboutRus,aboutEng;
        protected SpriteBatch spriteBatch = null;

        /*---------------------------------------------
         * Constructor
         *-------------------------------------------*/
        /// <summary>Constructor; instantiates a new
        /// AboutScene.</summary>
        /// <param name="game">Game instance to associate 
        /// this GameScene with.</param>
        public AboutScene(Game game, ref Texture2D a_rus,ref Texture2D a_eng)
            : base(game)
        {
            aboutEng = a_eng;
            aboutRus = a_rus;
            // The SpriteBatch service must be registered before this scene is constructed, because
            // it is looked up here once and not again in Draw.
            spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
        }


        /*---------------------------------------------
         * Initialize
         *-------------------------------------------*/
        /// <summary>
        /// Allows the game component to perform any
        /// initialization it needs to before starting
        /// to run.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }


        /*---------------------------------------------
         * Update
         *-------------------------------------------*/
        /// <summary>Handle game logic and updates.
        /// Must be executed by DrawableGameComponents
        /// explicitly, as they are not inserted in the
        /// GameComponents collection.</summary>
        /// <param name="gameTime">Time passed since the
        /// last call to Update.</param>
        public override void Update(GameTime gameTime)
        {

            base.Update(gameTime);
        }

        /*---------------------------------------------
         * Draw
         *-------------------------------------------*/
        /// <summary>Draw any and all graphics.</summary>
        /// <param name="gameTime">Time passed since the
        /// last call to Draw.</param>

        public override void Draw(GameTime gameTime)
        {
            // Only the English screen adds the prompt text. The Russian image is drawn alone.
            if(Game1.russian)
                spriteBatch.Draw(aboutRus, new Vector2(0, 0), Color.White);
            else
            {
                spriteBatch.Draw(aboutEng, new Vector2(0, 0), Color.White);
                spriteBatch.DrawString(Game1.scoreFont, "PRESS ENTER or START BUTTON", new Vector2(400, 680), Color.LightSteelBlue);
            }

            base.Draw(gameTime);
        }
    }
    /*=============================================
* Class:  Player
* 
* Used to create the player's robot
*============================================*/

    public class Player : DrawableGameComponent
    {
        private const int INITIALPOWER = 99;
        private const int INITIALSHIELDS = 99;


        //Framelist to organize our frames
        private int activeFrame;
        private List<Rectangle> frames;
        protected long frameDelay;

        //Framelist to organize our frames
        private int activeFireFrame;
        private List<Rectangle> fireFrames;
        protected long fireFrameDelay;
		

        //Spritebatch to draw with, and our frame variables
        protected SpriteBatch sbBatch;
        protected Rectangle currentFrame,currentFireFrame;
        public static int playerMoveCourse;

        protected Texture2D texture;
        protected Rectangle spriteRectangle;
        public static Vector2 position;
        protected PlayerIndex playerIndex;

        public static bool canShoot;
        public static int speedDelta;

        protected TimeSpan elapsedBulletTime = TimeSpan.Zero;
        protected TimeSpan elapsedFrameTime = TimeSpan.Zero;
        protected TimeSpan elapsedFireFrameTime = TimeSpan.Zero;
        protected TimeSpan elapsedSecondWeaponTime = TimeSpan.Zero;

        protected Rectangle screenBounds;


        public static int score;

        protected int power;
        protected int shields;

        /*---------------------------------------------
         * Constructor
         *-------------------------------------------*/
        public Player(Game game, ref Texture2D theTexture, PlayerIndex playerID, 
            Rectangle rectangle)
            : base(game)
        {

            Frames = new List<Rectangle>();
            Rectangle aFrame = new Rectangle();

            FireFrames = new List<Rectangle>();
            Rectangle bFrame = new Rectangle();

            for (int i = 0; i < 11; i++)
            {
                // Rectangle is a struct, so each Add stores a copy and reusing aFrame does not
                // change frames already in the list. This builds 11 frames of 60 by 89 at Y 391,
                // covering X 0 to 660.
                aFrame.X = i * 60;
                aFrame.Y = 391;
                aFrame.Width = 60;
                aFrame.Height = 89;
                Frames.Add(aFrame);


            }

            for (int i = 0; i < 32; i++)
            {
                // Builds 32 fire frames of 56 by 88 at Y 464. The first starts at X 256 and the
                // last at 256 + 31 * 56 = 1992, so the strip ends at X 2048.
                bFrame.X = 256 + i * 56;
                bFrame.Y = 464;
                bFrame.Width = 56;
                bFrame.Height = 88;
                FireFrames.Add(bFrame);


            }

            texture = theTexture;
            // position is static, so every Player shares one position, and constructing a Player
            // moves it back to the origin.
            position = new Vector2();
            playerIndex = playerID;
            // The constructor starts on frame 3, while Reset puts the ship on the level frame 5.
            activeFrame = 3;
            frameDelay = 100;
            speedDelta = 2;
            playerMoveCourse = 0;
            spriteRectangle = rectangle;
            screenBounds = new Rectangle(0, 0, Game1.gameWidth, Game1.gameHeight);

        }

        /*---------------------------------------------
         * Move
         *-------------------------------------------*/
        /// <summary>Moves the robot the given amount, 
        /// as long as it will stay within the game bounds.</summary>
        /// <param name="dx">Distance to move horizontally</param>
        /// <param name="dy">Distance to move vertically</param>
        public void Move(int dx, int dy)
        {
            // Both tests are strict, and the right limit keeps a 256-pixel strip free on the right
            // of the game width. For example, with a width of 1280 the ship's left edge must stay
            // below 964, since 964 + 60 must be less than 1024. A step that would cross a limit is
            // dropped entirely, not shortened.
            if (position.X + dx > 0 &&
                position.X + dx + 60 < Game1.gameWidth - 256)
            {
                position.X += dx;
            }

            if (position.Y + dy > 0 &&
                position.Y + dy + 60 < Game1.gameHeight )
            {
                position.Y += dy;
            }
        }

        /*---------------------------------------------
         * Place
         *-------------------------------------------*/
        /// <summary>Places the robot at a given location.</summary>
        /// <param name="x">The horizontal placement position</param>
        /// <param name="y">The vertical placement position</param>
        public void Place(int x, int y)
        {
            position.X = x;
            position.Y = y;
        }

        public List<Rectangle> Frames
        {
            get { return frames; }
            set { frames = value; }
        }

        public List<Rectangle> FireFrames
        {
            get { return fireFrames; }
            set { fireFrames = value; }
        }

        /*---------------------------------------------
         * Reset
         *-------------------------------------------*/
        /// <summary>
        /// Puts the player in the right position, and resets all
        /// other relevent game play elements</summary>
        public void Reset()
        {
            // Only player one gets a horizontal start at a third of the width. The vertical start
            // puts the sprite's bottom edge on the screen's bottom edge.
            if (playerIndex == PlayerIndex.One)
            {
                position.X = (screenBounds.Width/3);
            }
            position.Y = screenBounds.Height - spriteRectangle.Height;

            Score = 0;
            Power = INITIALPOWER;
            shields = INITIALSHIELDS;
            canShoot = false;
            Visible = true;
            activeFrame = 5;
            currentFrame = frames[activeFrame];
            playerMoveCourse = 0;
            elapsedBulletTime = TimeSpan.Zero;
        }




        public int Score
        {
            get { return score; }
            set 
            {
                // Negative scores are stored as zero. Like position, score is static and shared by
                // all players.
                if (value < 0)
                {
                        score = 0;
                }
                else
                   score = value;
            }
        }
        public int Shields
        {
            get { return shields; }
            set { shields = value; }
        }

        public int Power
        {
            get { return power; }
            set { power = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }


        public void GetSecondWeapon()
        {
            // The timer restarts before the stock check, so a press with an empty stock still uses
            // up the interval. While the button is held, at most one shot burst happens per
            // addSecondWeaponTime milliseconds.
            if (elapsedSecondWeaponTime > TimeSpan.FromMilliseconds(Game1.addSecondWeaponTime))
            {
                elapsedSecondWeaponTime = TimeSpan.Zero;

                if (Game1.secondWeaponCol <= 0)
                    return;
                Game1.secondWeaponCol--;

                if (Game1.secondWeaponCol < 0)
                    Game1.secondWeaponCol = 0;

                switch (Game1.secondWeaponType)
                {
                    case 1:
                        ActionScene.bullets.AddNewBullet((int)position.X + 25,
                                                         (int)position.Y, -5, 2);
                        // The flag flips after every secondary shot, so consecutive shots see
                        // opposite values. Type 2 fires twice in one call, so a single burst uses
                        // both values and leaves the flag as it was.
                        Game1.rocketWayLeft = (Game1.rocketWayLeft) ? false : true;
                        break;
                   case 2:
                        ActionScene.bullets.AddNewBullet((int)position.X + 25,
                                                         (int)position.Y, -5, 2);
                        Game1.rocketWayLeft = (Game1.rocketWayLeft) ? false : true;
                        ActionScene.bullets.AddNewBullet((int)position.X + 25,
                                                         (int)position.Y, -5, 2);
                        Game1.rocketWayLeft = (Game1.rocketWayLeft) ? false : true;
                       break;


                }

            }

        }

        /*---------------------------------------------
         * Update
         *-------------------------------------------*/
        /// <summary>Moves the player based on input, ensuring that
        /// the player does not go past the game boundaries</summary>
        public override void Update(GameTime gameTime)
        {
            elapsedFrameTime += gameTime.ElapsedGameTime;
            elapsedFireFrameTime += gameTime.ElapsedGameTime;
            MouseState mouse = Mouse.GetState();
            // The mouse works as a relative device: its offset from the screen centre is the
            // movement since the last update, because the cursor is put back at the centre later
            // in this method. Reading the offset must come before that recentring, or it would
            // always be zero.
            int mouseX = mouse.X - Game1.gameWidth / 2,
                mouseY = mouse.Y - Game1.gameHeight / 2;
            // playerDelta is 0 only when the mouse has not moved since the last recentring. It is
            // computed before the gamepad branches, so stick input does not change it.
            playerDelta = (mouseX == 0 && mouseY == 0) ? 0 : 1;

            GamePadState gamepad;

            
            gamepad = GamePad.GetState(PlayerIndex.One);

            if (gamepad.ThumbSticks.Left.X < 0)
            {
                // Thumbstick X is in [-1, 1]. Subtracting gamepadSpeed on the negative side and
                // adding it on the positive side widens the step in the pushed direction. For
                // example, a stick at -0.5 with a gamepadSpeed of 3 moves the ship 3.5 pixels
                // left.
                position.X += (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X -
                            Game1.gamepadSpeed);

                // From here mouseX and mouseY carry only the stick's direction (-1 or 1). The tilt
                // animation uses the sign, and Move receives ±1 / speedDelta. With speedDelta at 2
                // that is 0, so stick movement comes only from the direct position change above.
                mouseX = -1;
            }
            else if (gamepad.ThumbSticks.Left.X > 0)
            {
                position.X += (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X +
                            Game1.gamepadSpeed);
                mouseX = 1;

            }
            if (gamepad.ThumbSticks.Left.Y < 0)
            {
                // Thumbstick Y is positive when pushed up, but screen Y grows downward, so the
                // value is subtracted. Pushing up therefore lowers position.Y.
                position.Y -= (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y -
                             Game1.gamepadSpeed);
                mouseY = -1;
            }
            else if (gamepad.ThumbSticks.Left.Y > 0)
            {
                position.Y -= (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y +
                               Game1.gamepadSpeed);
                mouseY = 1;
            }


            if (elapsedFrameTime > TimeSpan.FromMilliseconds(frameDelay))
            {
                // The delay is subtracted rather than the timer being zeroed, so leftover time
                // carries into the next frame and the animation rate does not drift with uneven
                // update lengths.
                elapsedFrameTime -= TimeSpan.FromMilliseconds(frameDelay);
                // Frame 5 is the level ship. With no horizontal input the frame steps one place
                // back toward 5 per tick. Input to the left banks toward 0 and input to the right
                // toward 10, so a full bank from level takes five ticks (500 ms at a frameDelay of
                // 100). The two pairs of tests exclude each other through mouseX, so at most one
                // step happens per tick.
                if (activeFrame > 5 && mouseX == 0)
                {
                    activeFrame--;
                }
                else if (activeFrame < 5 && mouseX == 0)
                {
                    activeFrame++;
                }

                if (activeFrame > 0 && mouseX < 0)
                {
                    activeFrame--;
                }
                else if (activeFrame < 10 && mouseX > 0)
                {
                    activeFrame++;
                }
                //Set the animation frame
                currentFrame = frames[activeFrame];

            }

            if (elapsedFireFrameTime > TimeSpan.FromMilliseconds(fireFrameDelay))
            {
                //Subtract Frame delay from elapsedtime and
                //increment the active frame
                elapsedFireFrameTime -= TimeSpan.FromMilliseconds(fireFrameDelay);
                activeFireFrame++;

                if (activeFireFrame == fireFrames.Count)
                {
                    //Wrap around to the first frame
                    activeFireFrame = 0;
                }

                //Set the animation frame
                currentFireFrame = fireFrames[activeFireFrame];

            }
            //Set the animation frame
            currentFireFrame = fireFrames[activeFireFrame];

            //Move the player by the given amounts
            Move(mouseX / speedDelta, mouseY / speedDelta);

            //return the mouse position to the center
            
            Mouse.SetPosition(Game1.gameWidth / 2, Game1.gameHeight / 2);


            elapsedBulletTime += gameTime.ElapsedGameTime;
            elapsedSecondWeaponTime += gameTime.ElapsedGameTime;

            //Player has the option to fire the weapon if the left mouse 
            //button was pressed
            if (Mouse.GetState().LeftButton == ButtonState.Pressed)
            {
                // Mouse and gamepad A share elapsedBulletTime, so holding both does not raise the
                // fire rate above one shot per addBulletTime. The timer is reset only when a shot
                // is granted.
                if (elapsedBulletTime > TimeSpan.FromMilliseconds(Game1.addBulletTime))
                {
                    elapsedBulletTime = TimeSpan.Zero;
                    canShoot = true;
                }
            }

            if (Mouse.GetState().RightButton == ButtonState.Pressed)
            {
                GetSecondWeapon();
            }

            if (gamepad.Buttons.A == ButtonState.Pressed)
            {
                if (elapsedBulletTime > TimeSpan.FromMilliseconds(Game1.addBulletTime))
                {
                    elapsedBulletTime = TimeSpan.Zero;
                    canShoot = true;
                }
            }
            if (gamepad.Buttons.X == ButtonState.Pressed && Game1.secondWeaponType != 0)
            {
                GetSecondWeapon();

            }



            //Keep the player within bounds
            HandlePlayer1KeyBoard();
            // Stick and keyboard changes go straight to position and skip Move's range check. They
            // are kept on screen only because this clamp runs after HandlePlayer1KeyBoard.
            // Reordering the two calls would let keyboard input leave the bounds for a frame.
            KeepInBound();
            //Be sure to call the default Update() method
            base.Update(gameTime);

        }
        private void KeepInBound()
        {
            if (position.X < screenBounds.Left)
            {
                position.X = screenBounds.Left;

            }
            if (position.X > screenBounds.Width - spriteRectangle.Width - 256)
            {
                position.X = screenBounds.Width - spriteRectangle.Width - 256;
            }

            if (position.Y < screenBounds.Top)
            {
                position.Y = screenBounds.Top;

            }
            if (position.Y > screenBounds.Height - spriteRectangle.Height )
            {
                position.Y = screenBounds.Height - spriteRectangle.Height ;
            }
        }


        /*---------------------------------------------
         * HandlePlayer1KeyBoard
         *-------------------------------------------*/
        /// <summary>Moves the robot based on
        /// keyboard input</summary>
        private void HandlePlayer1KeyBoard()
        {
            KeyboardState keyboard = Keyboard.GetState();
            if (keyboard.IsKeyDown(Keys.Left))
            {
                position.X -= Game1.gamepadSpeed;

            }

            if (keyboard.IsKeyDown(Keys.Right))
            {
                position.X += Game1.gamepadSpeed;
            }
        }



        /*---------------------------------------------
         * Draw
         *-------------------------------------------*/
        /// <summary>Draws the robot with its engine fire
        /// and, while active, its shield</summary>


        public override void Draw(GameTime gameTime)
        {
            //Create our spritebatch instance
            SpriteBatch sbBatch = (SpriteBatch)Game.Services.GetService
                (typeof(SpriteBatch));

            //Draw the engine fire, then the player on top of it
            sbBatch.Draw(ActionScene.enemyAnimationsTexture, new Vector2(position.X+1, 
                          position.Y+66), currentFireFrame, Color.White);
            // The engine flame frame is drawn three times at fixed offsets around the ship's lower
            // edge. All three are drawn before the ship itself.
            sbBatch.Draw(ActionScene.enemyAnimationsTexture, new Vector2(position.X-5,
                         position.Y+56), currentFireFrame, Color.White);
            sbBatch.Draw(ActionScene.enemyAnimationsTexture, new Vector2(position.X+6,
                         position.Y+56), currentFireFrame, Color.White);

            sbBatch.Draw(texture, position, currentFrame, Color.White);


            // showShield counts draws, not time. Every Draw while it is zero or above shows the
            // shield and lowers it by one, so a value of n shows the shield for n + 1 draws.
            if (Game1.showShield >= 0)
            {
                Game1.showShield--;
                sbBatch.Draw(texture,
                             new Vector2(position.X - 5, position.Y),
                             new Rectangle(590, 281, 69, 102), Color.WhiteSmoke);
            }


            base.Draw(gameTime);
        }





        //Acccessors to provide rectangles specific to the player's needs
        //An attempt to overcome transparency issues

        /*---------------------------------------------
         * GetBounds
         *-------------------------------------------*/
        /// <summary>Acessor method to retrieve the area within the 
        /// spriteRectangle that needs to be available as a rectangle 
        /// for checking bullet hits</summary>
        public Rectangle GetBounds()
        {
            // The hit box is inset 10 pixels on each side and 30 from the top. For example, a 60
            // by 89 rectangle gives a 40 by 59 box starting 10 right and 30 down from the sprite.
            return new Rectangle((int)position.X + 10, (int)position.Y + 30,
                                               spriteRectangle.Width - 20, spriteRectangle.Height - 30);
        }

        public static int playerDelta = 0;

    }
}
