using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ProjectEarth
{
    /// <summary>
    /// Enemy projectile with three behaviours chosen by type: 1 falls straight down, 2 follows the
    /// line from its start toward ePosition, 3 falls with an animated flame drawn beside it. Any
    /// other type gets no position or movement at all.
    /// </summary>
    public class EnemyBullet : Microsoft.Xna.Framework.DrawableGameComponent
    {
        private int activeFrame;	// Active frame in the frame container
        // A container that holds each frame of animation in a rectangle
        private List<Rectangle> frames;
        protected TimeSpan elapsedFrameTime = TimeSpan.Zero;
        protected long frameDelay;
        protected Rectangle currentFrame;
        protected int enemyBulletType = 1;
        protected Texture2D texture;
        protected Rectangle spriteRectangle;
        protected Vector2 position;
        protected Vector2 firePosition;
        protected int bWidth;
        protected int bHeight;

        protected int ySpeed;
        protected int xSpeed;
        protected int ebEndX;
        protected int ebEndY;

        protected float x1;
        protected float x2;
        protected float y1;
        protected float y2;
        private Vector2 endPosition;
        private int positionLength;
        private int vectorX;
        private int vectorY;
        private int vectorY2;


        protected Rectangle screenBounds;

        /// <summary>
        /// The texture is only stored, never replaced, so passing it by ref changes nothing here.
        /// The sign of each speed component is dropped by the int cast only as far as truncation
        /// goes; direction comes from vectorX and vectorY.
        /// </summary>
        public EnemyBullet(Game game, ref Texture2D theTexture, int enemyBulletX, int enemyBulletY, int eBulletType, Vector2 enemyBulletSpeed, Vector2 ePosition)
            : base(game)
        {
            Frames = new List<Rectangle>();
            Rectangle frame = new Rectangle();

            texture = theTexture;
            position = new Vector2();
            enemyBulletType = eBulletType;
            switch (enemyBulletType)
            {
                case 1:

                    position.X = enemyBulletX;
                    position.Y = enemyBulletY;
                    ySpeed = (int)enemyBulletSpeed.Y;
                    xSpeed = (int)enemyBulletSpeed.X;
                    endPosition = ePosition;
                    x1 = enemyBulletX;
                    y1 = enemyBulletY;
                    x2 = endPosition.X;
                    y2 = endPosition.Y;

                    // vectorX and vectorY record which way ePosition lies from the start, as -1, 0
                    // or 1, so later steps can add or subtract the unsigned speeds.
                    if (position.X < endPosition.X)
                        vectorX = 1;
                    else if (position.X > endPosition.X)
                        vectorX = -1;
                    else
                        vectorX = 0;

                    if (position.Y < endPosition.Y)
                    {
                        vectorY = 1;
                        vectorY2 = 1;
                    }
                    else if (position.Y > endPosition.Y)
                    {
                        vectorY = -1;
                        vectorY2 = -1;
                    }
                    else
                    {
                        vectorY = 0;
                        vectorY2 = 0;
                    }

                    // Horizontal distance to the target picks the tracking mode: over 100 pixels
                    // the bullet steps in X and derives Y from the line, otherwise it steps in Y
                    // and derives X. For example a start at x 200 with a target at x 500 gives
                    // 300, so X drives.
                    positionLength = Math.Abs((int)position.X - (int)endPosition.X);
                    spriteRectangle = new Rectangle(0, 24, 12, 11);
                    break;

                case 2:

                    position.X = enemyBulletX;
                    position.Y = enemyBulletY;
                    ySpeed = (int)enemyBulletSpeed.Y;
                    xSpeed = (int)enemyBulletSpeed.X;
                    endPosition = ePosition;
                    x1 = enemyBulletX;
                    y1 = enemyBulletY;
                    x2 = endPosition.X;
                    y2 = endPosition.Y;

                    if (position.X < endPosition.X)
                        vectorX = 1;
                    else if (position.X > endPosition.X)
                        vectorX = -1;
                    else
                        vectorX = 0;

                    if (position.Y < endPosition.Y)
                    {
                        vectorY = 1;
                        vectorY2 = 1;
                    }
                    else if (position.Y > endPosition.Y)
                    {
                        vectorY = -1;
                        vectorY2 = -1;
                    }
                    else
                    {
                        vectorY = 0;
                        vectorY2 = 0;
                    }

                    positionLength = Math.Abs((int)position.X - (int)endPosition.X);
                    spriteRectangle = new Rectangle(0, 24, 12, 11);
                    break;

                case 3:
                    position.X = enemyBulletX;
                    position.Y = enemyBulletY;
                    ySpeed = (int)enemyBulletSpeed.Y;
                    xSpeed = (int)enemyBulletSpeed.X;

                    spriteRectangle = new Rectangle(23, 0, 10, 33);

                    // Builds 32 frames of 30 by 30 laid side by side in one row, so frame i starts
                    // at x 1088 + 30 * i, and the last one starts at 2018.
                    for (int i = 0; i < 32; i++)
                    {
                        frame.X = 1088 + i * 30;    // X location of sprite
                        frame.Y = 134;		    // Y location of sprite
                        frame.Width = 30;	    // Width of sprite
                        frame.Height = 30;	    // Height of sprite
                        Frames.Add(frame);
                    }

                    // Start at the first frame
                    activeFrame = 0;

                    frameDelay = 100;   //Animation delay (changes frame update speed)
                    elapsedFrameTime = TimeSpan.Zero;
                    break;

                default:
                    break;
            }
        }

        #region Declarations

        public List<Rectangle> Frames
        {
            get { return frames; }
            set { frames = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public int EnemyBulletType
        {
            get { return enemyBulletType; }
        }
        #endregion

        //*********************************************************************
        /// <summary>
        /// Check if Enemy shot is on scene
        /// </summary>
        /// <returns>True if shot is on display</returns>
        public bool OnScene()
        {
            // Visible area is taken as 0 to 1024 across and -20 to 721 down; the 20 pixel
            // allowance at the top keeps a bullet that starts just above the screen from counting
            // as gone.
            if ((position.Y > 721)       //Check bottom of screen
                | (position.X > Game1.SCREEN_WIDTH)   //Check right side of screen
                | (position.X < 0)        //Check left side of screen
                | (position.Y < -20))      //Check top of screen
                return false;       //Sprite is offscreen
            else
                return true;    //Sprite is on scene
        }

        /// <summary>
        /// Place enemy shot off location after collision
        /// </summary>
        public void PutinDeathPosition()
        {
            // Moves the bullet off along the same axis NextVectorPoint derives from the line, so
            // the next step keeps it outside the screen instead of pulling it back.
            if (positionLength > 100)
                position.X = 2000;  // 2000 is not a visible area on the screen
            else
                position.Y = 2000;
       }

        //*********************************************************************
        // for complex track
        private void NextVectorPoint()
        {
            if (positionLength > 100)
            {
                if (vectorX != 0)
                {
                    if (vectorY != 0)
                    {
                        // Y is recomputed from X by the line equation. x2 differs from x1 here
                        // because vectorX is not 0. Example: from (100, 0) to (400, 300) with X at
                        // 250 gives Y = 0 + (150 / 300) * 300 = 150.
                        position.Y = (int)y1 + (int)(((position.X - x1) / (x2 - x1)) * (y2 - y1)); // the next point in the route
                    }
                    else
                    {
                        if (vectorY2 == 1) position.Y += ySpeed;
                        else if (vectorY2 == -1) position.Y -= ySpeed;
                        if (vectorX == 1) position.X += xSpeed;
                        else if (vectorX == -1) position.X -= xSpeed;
                    }
                }
            }
            else
            {
                if (vectorY != 0)
                {
                    // X is recomputed from Y; y2 differs from y1 because vectorY is not 0 in this
                    // branch. A shot straight up or down has x2 equal to x1 and keeps its X.
                    position.X = (int)x1 + (int)(((position.Y - y1) / (y2 - y1)) * (x2 - x1));
                    if (vectorY2 == 1) position.Y += ySpeed;
                    else if (vectorY2 == -1) position.Y -= ySpeed;
                }
                else if (vectorX == 1) position.X += xSpeed;
                else if (vectorX == -1) position.X -= xSpeed;
            }
            // This X step runs after the Y update in both modes, so in the long-track mode Y is
            // derived from the X value of the previous update.
            if (vectorY != 0)
            {
                if (vectorX == 1) position.X += xSpeed;
                else if (vectorX == -1) position.X -= xSpeed;
            }
        }

        //*********************************************************************
        //
        /// <summary>
        /// This is called when the EnemyBullet should draw itself.
        /// </summary>
        /// <param name="gameTime">Timing values passed to this method by the framework.</param>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));

            // The flame is drawn at firePosition with a rotation of 3 radians and layer depth 0.9,
            // before the bullet sprite itself.
            if (enemyBulletType == 3) spriteBatch.Draw(ActionScene.enemyAnimationsTexture, firePosition, currentFrame, Color.White,
                        3f, new Vector2(0, 0), 1f, SpriteEffects.None, 0.9f);
            spriteBatch.Draw(texture, position, spriteRectangle, Color.White);
            base.Draw(gameTime);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Allows the component to update itself.
        /// </summary>
        /// <param name="gameTime">Timing values passed to this method by the framework.</param>
        public override void Update(GameTime gameTime)
        {
            // Time is gathered for every type but only consumed by type 3.
            elapsedFrameTime += gameTime.ElapsedGameTime;
            switch (enemyBulletType)
            {
                case 1:
                    position.Y += ySpeed;
                    break;
                    
                case 2:
                    NextVectorPoint();
                    break;

                case 3:
                    position.Y += ySpeed;
                    firePosition.X = position.X + 22;
                    firePosition.Y = position.Y + 4;

                    if (elapsedFrameTime > TimeSpan.FromMilliseconds(frameDelay))
                    {
                        // Subtracting the delay, rather than resetting to zero, keeps the leftover
                        // time so frame changes stay in step with a 100 ms rhythm.
                        elapsedFrameTime -= TimeSpan.FromMilliseconds(frameDelay);
                        // increase the active frame
                        activeFrame++;
                        
                        // Are we at the end of the row? (last sprite in the sprite strip?)
                        if (activeFrame == frames.Count)
                        {
                            activeFrame = 0;
                        }
                        // Set the current frame
                        currentFrame = frames[activeFrame];
                    }
                    // Set the current frame
                    currentFrame = frames[activeFrame];
                    break;

                default:
                    break;
            }

            base.Update(gameTime);
        }

        //*********************************************************************
        /// <summary>
        /// Check for collisions between shot and rectangle (collision area)
        /// </summary>
        /// <param name="rect"></param>
        /// <returns>True if a collision has occured</returns>
        public bool CheckCollision(Rectangle rect)
        {
            // Hit box is a fixed 10 by 16 at the bullet position, not the size of the drawn
            // sprite.
            Rectangle shotRectangle = new Rectangle((int)position.X, (int)position.Y, 10, 16);

            return shotRectangle.Intersects(rect);
        }
    }
}
