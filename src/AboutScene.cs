#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ProjectEarth.Core;
#endregion

namespace ProjectEarth
{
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
}
