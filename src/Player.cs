/*
 * Drives the player's ship. Each Update reads the mouse as an offset from the screen centre and
 * then moves the cursor back, adds gamepad stick and arrow-key movement, steps the tilt and
 * engine-fire animations, and clamps the ship to a play area that leaves a 256-pixel strip free on
 * the right. The primary weapon only sets the static canShoot flag once its interval has passed;
 * the secondary weapon adds bullets straight to ActionScene.bullets and spends
 * Game1.secondWeaponCol. Position, score, canShoot and several other fields are static, so every
 * Player instance shares one value. Reset should run before the first Draw, because until it runs
 * (or the first 100 ms tilt step passes) currentFrame is an empty rectangle.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace ProjectEarth
{
    /*=============================================
* Class:  Player
* 
* Used to create the player's robot
*============================================*/

    public class Player : DrawableGameComponent
    {
        /// <summary>
        /// Starting values that Reset gives to Power and shields.
        /// </summary>
        private const int INITIALPOWER = 99;
        private const int INITIALSHIELDS = 99;


        //Framelist to organize our frames
        private int activeFrame;
        /// <summary>
        /// Tilt frames 0 to 10. Frame 5 is level; lower indices are reached while moving left and
        /// higher ones while moving right.
        /// </summary>
        private List<Rectangle> frames;
        protected long frameDelay;

        //Framelist to organize our frames
        private int activeFireFrame;
        /// <summary>
        /// Engine-fire frames, looped without end. Draw cuts them from
        /// ActionScene.enemyAnimationsTexture, not from the player's own texture.
        /// </summary>
        private List<Rectangle> fireFrames;
        /// <summary>
        /// Nothing in this class assigns this, so it stays 0 and the fire animation advances one
        /// frame on every Update whose elapsed time is positive.
        /// </summary>
        protected long fireFrameDelay;
		

        //Spritebatch to draw with, and our frame variables
        protected SpriteBatch sbBatch;
        protected Rectangle currentFrame,currentFireFrame;
        public static int playerMoveCourse;

        protected Texture2D texture;
        protected Rectangle spriteRectangle;
        /// <summary>
        /// Static, so every Player and every other reader share the same position.
        /// </summary>
        public static Vector2 position;
        protected PlayerIndex playerIndex;

        /// <summary>
        /// Update sets this to true each time the primary fire interval has passed. In this class
        /// only Reset sets it back to false.
        /// </summary>
        public static bool canShoot;
        /// <summary>
        /// Divides the mouse offset with integer division: an offset of 7 moves 3 pixels, and an
        /// offset of 1 or -1 moves 0.
        /// </summary>
        public static int speedDelta;

        /// <summary>
        /// Time since the last permitted primary shot; Reset sets it back to zero.
        /// </summary>
        protected TimeSpan elapsedBulletTime = TimeSpan.Zero;
        protected TimeSpan elapsedFrameTime = TimeSpan.Zero;
        protected TimeSpan elapsedFireFrameTime = TimeSpan.Zero;
        /// <summary>
        /// Time since the last secondary-weapon attempt. Reset does not clear it.
        /// </summary>
        protected TimeSpan elapsedSecondWeaponTime = TimeSpan.Zero;

        /// <summary>
        /// Captured once from Game1's size at construction, so KeepInBound and Reset use the
        /// dimensions from that moment.
        /// </summary>
        protected Rectangle screenBounds;


        /// <summary>
        /// Static store behind Score, shared by all instances.
        /// </summary>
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

            // Eleven 60 by 89 frames in one row at y 391. Frame i starts at x = i * 60, so frame
            // 10 spans x 600 to 659.
            for (int i = 0; i < 11; i++)
            {
                aFrame.X = i * 60;
                aFrame.Y = 391;
                aFrame.Width = 60;
                aFrame.Height = 89;
                Frames.Add(aFrame);


            }

            // Thirty-two 56 by 88 frames at y 464 starting at x 256. Frame 31 starts at 256 + 31 *
            // 56 = 1992 and ends at 2048.
            for (int i = 0; i < 32; i++)
            {
                bFrame.X = 256 + i * 56;
                bFrame.Y = 464;
                bFrame.Width = 56;
                bFrame.Height = 88;
                FireFrames.Add(bFrame);


            }

            texture = theTexture;
            position = new Vector2();
            playerIndex = playerID;
            // Starts at 3, while Reset uses 5. With no horizontal input, Update eases the tilt one
            // step toward 5 every 100 ms.
            activeFrame = 3;
            frameDelay = 100;
            speedDelta = 2;
            playerMoveCourse = 0;
            // Only this rectangle's Width and Height are used, by KeepInBound, Reset and
            // GetBounds.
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
            // Rejects the whole horizontal step rather than clamping it, and assumes a ship 60
            // wide. With a width of 1280, X + dx must stay below 1280 - 256 - 60 = 964.
            if (position.X + dx > 0 &&
                position.X + dx + 60 < Game1.gameWidth - 256)
            {
                position.X += dx;
            }

            // The vertical test also uses a fixed 60, while KeepInBound uses the sprite
            // rectangle's height.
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
            // Only player one is moved horizontally; any other index keeps its current X.
            if (playerIndex == PlayerIndex.One)
            {
                position.X = (screenBounds.Width/3);
            }
            // Sets the ship's bottom edge on the bottom of the screen.
            position.Y = screenBounds.Height - spriteRectangle.Height;

            Score = 0;
            Power = INITIALPOWER;
            shields = INITIALSHIELDS;
            // Clears any pending shot so nothing fires right after the reset.
            canShoot = false;
            Visible = true;
            activeFrame = 5;
            // Sets the frame at once so Draw has a valid source rectangle.
            currentFrame = frames[activeFrame];
            playerMoveCourse = 0;
            elapsedBulletTime = TimeSpan.Zero;
        }




        public int Score
        {
            get { return score; }
            set 
            {
                // Negative values are stored as 0: setting -10 leaves score at 0.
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
            // The timer is reset before the ammo check, so a press with no charges left still
            // restarts the waiting interval.
            if (elapsedSecondWeaponTime > TimeSpan.FromMilliseconds(Game1.addSecondWeaponTime))
            {
                elapsedSecondWeaponTime = TimeSpan.Zero;

                if (Game1.secondWeaponCol <= 0)
                    return;
                Game1.secondWeaponCol--;

                // Clamps the count at 0 after the decrement.
                if (Game1.secondWeaponCol < 0)
                    Game1.secondWeaponCol = 0;

                // Type 1 adds one bullet; type 2 adds two, flipping Game1.rocketWayLeft after
                // each, so the pair is made with opposite flag values and the flag ends where it
                // started. Other type values add no bullet.
                switch (Game1.secondWeaponType)
                {
                    case 1:
                        ActionScene.bullets.AddNewBullet((int)position.X + 25,
                                                         (int)position.Y, -5, 2);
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
            // Because the cursor is moved back to the centre at the end of every Update, this
            // offset is the mouse movement since the last frame.
            int mouseX = mouse.X - Game1.gameWidth / 2,
                mouseY = mouse.Y - Game1.gameHeight / 2;
            // Computed from the raw mouse offset, before the gamepad code below overwrites mouseX
            // and mouseY.
            playerDelta = (mouseX == 0 && mouseY == 0) ? 0 : 1;

            GamePadState gamepad;

            
            gamepad = GamePad.GetState(PlayerIndex.One);

            // The stick moves position directly by its value plus gamepadSpeed, bypassing Move.
            // Setting mouseX to 1 or -1 only drives the tilt, because Move(1 / 2) moves 0. With
            // Left.X at 0.5 and a gamepadSpeed of s, X grows by 0.5 + s.
            if (gamepad.ThumbSticks.Left.X < 0)
            {
                position.X += (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X -
                            Game1.gamepadSpeed);

                mouseX = -1;
            }
            else if (gamepad.ThumbSticks.Left.X > 0)
            {
                position.X += (GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X +
                            Game1.gamepadSpeed);
                mouseX = 1;

            }
            // Stick Y is positive for up, so it is subtracted. With Left.Y at -0.5, Y grows by 0.5
            // + s and the ship moves down.
            if (gamepad.ThumbSticks.Left.Y < 0)
            {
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


            // At most one tilt step is taken per Update, and any leftover time is kept for the
            // next step.
            if (elapsedFrameTime > TimeSpan.FromMilliseconds(frameDelay))
            {
                elapsedFrameTime -= TimeSpan.FromMilliseconds(frameDelay);
                // From frame 5, holding right for five steps (about 500 ms) reaches frame 10.
                // Releasing the input eases the tilt back one frame per step.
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

            // Wraps from frame 31 back to 0, so the fire animation loops.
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
                // Left mouse and gamepad A share elapsedBulletTime, so using both cannot fire
                // faster than Game1.addBulletTime.
                if (elapsedBulletTime > TimeSpan.FromMilliseconds(Game1.addBulletTime))
                {
                    elapsedBulletTime = TimeSpan.Zero;
                    canShoot = true;
                }
            }

            // The right mouse button tries the secondary weapon whatever its type; gamepad X below
            // does so only when the type is not 0.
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
            // Runs last because the stick and keyboard moves bypass Move's checks.
            KeepInBound();
            //Be sure to call the default Update() method
            base.Update(gameTime);

        }
        /// <summary>
        /// Clamps rather than rejects. With a width of 1280 and a sprite 60 wide, X is held within
        /// 0 to 964; Y is held within 0 to the height minus the sprite height.
        /// </summary>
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
            // Arrow keys move gamepadSpeed pixels each Update. They do not change mouseX, so the
            // ship does not tilt.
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
            // Three copies of the current fire frame sit under the ship. They are drawn before the
            // ship, so in drawing order the ship lies on top.
            sbBatch.Draw(ActionScene.enemyAnimationsTexture, new Vector2(position.X-5,
                         position.Y+56), currentFireFrame, Color.White);
            sbBatch.Draw(ActionScene.enemyAnimationsTexture, new Vector2(position.X+6,
                         position.Y+56), currentFireFrame, Color.White);

            sbBatch.Draw(texture, position, currentFrame, Color.White);


            // Counts down once per Draw while the counter is 0 or more: a value of 3 shows the
            // shield for 4 drawn frames, then stops at -1.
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
            // Insets the hit box 10 pixels on each side and 30 from the top. For a 60 by 89 sprite
            // at (100, 200) this gives (110, 230, 40, 59).
            return new Rectangle((int)position.X + 10, (int)position.Y + 30,
                                               spriteRectangle.Width - 20, spriteRectangle.Height - 30);
        }

        /// <summary>
        /// Set by every Update: 0 when the mouse did not move since the last frame, 1 otherwise.
        /// </summary>
        public static int playerDelta = 0;

    }
}
