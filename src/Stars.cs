#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace ProjectEarth
{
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
}
