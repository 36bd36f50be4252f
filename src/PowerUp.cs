#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace ProjectEarth
{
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
}
