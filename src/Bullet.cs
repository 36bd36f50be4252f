/*
 * Moves and draws one projectile whose behaviour is chosen by its type code at construction. Types
 * 1 and 3 move straight along Y by their speed on each update. Type 2 first slides sideways 3
 * pixels per update and only then moves along Y, with an animated flame sprite following it.
 * Callers test CheckCollision and OnScene, and retire a bullet with PutinDeathPosition, which
 * moves it to Y = -100, the same line OnScene treats as off the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace ProjectEarth
{
    public class Bullet : DrawableGameComponent
    {
        #region Fields

        protected long frameDelay;
        protected Rectangle currentFrame;
        private int activeFrame;
        private List<Rectangle> frames;
        protected TimeSpan elapsedFrameTime = TimeSpan.Zero;

        protected Texture2D texture;
        protected Rectangle spriteRectangle;
        protected Vector2 position;
        /// <summary>
        /// Where the type 2 flame is drawn: 11 pixels left of and 26 pixels below position,
        /// recomputed after each move.
        /// </summary>
        protected Vector2 firePosition;

        /// <summary>
        /// Sideways phase of type 2: canMove turns true once distance, the signed sideways travel,
        /// leaves the open range -50 to 50, and rocketWayLeft picks the sign of each 3 pixel step.
        /// </summary>
        protected bool canMove = false;
        protected int distance = 0;
        protected int bWidth;
        protected int bHeight;
        protected int ySpeed;
        protected int bulletType;
        protected bool rocketWayLeft = true;

        protected Rectangle screenBounds;
        #endregion

        #region Native methods

        /// <summary>
        /// Sets up the bullet for bType 1, 2 or 3; any other value leaves position at the origin,
        /// speed at 0 and an empty source rectangle. Frames is created empty for every type and
        /// filled only for type 2.
        /// </summary>
        public Bullet(Game game,ref Texture2D theTexture, int bulletX,int bulletY, int bulletSpeed,Vector2 endPosition, int bType)
            : base(game)
        {
            texture = theTexture;

            position = new Vector2();
            bulletType = bType;
            Frames = new List<Rectangle>();
            Rectangle temp = new Rectangle();
            switch (bulletType)
            {
                case 1:
                    position.X = bulletX;
                    position.Y = bulletY;
                    ySpeed = bulletSpeed;
                    spriteRectangle = new Rectangle(61, 0, 10,24);
                    break;
                case 2:
                    position.X = bulletX;
                    position.Y = bulletY;
                    firePosition.X = position.X - 11;
                    firePosition.Y = position.Y + 26;
                    ySpeed = bulletSpeed;
                    canMove = false;
                    distance = 0;
                    // The side is copied from the shared flag at creation, so later changes to
                    // that flag do not steer rockets already in flight.
                    rocketWayLeft = Game1.rocketWayLeft;
                    spriteRectangle = new Rectangle(14,0,9,33);

                    // Builds a strip of 32 rectangles of 30 by 30 in one row starting at X 1088, Y
                    // 134; cell 1 begins at X 1118 and cell 31 at X 2018.
                    for (int i = 0; i < 32; i++)
                    {
                        temp.X = 1088 + i * 30;
                        temp.Y = 134;
                        temp.Width = 30;
                        temp.Height = 30;
                        this.Frames.Add( temp);
                    }
                    activeFrame = 0;
                    frameDelay = 100;
                    elapsedFrameTime = TimeSpan.Zero;
                    break;
                case 3:
                    position.X = bulletX;
                    position.Y = bulletY;
                    ySpeed = bulletSpeed; 
                    spriteRectangle = new Rectangle(38,3,19,19);
                    break;
                default:
                    break;
            }
        }

        //Bullet textures properties
        public List<Rectangle> Frames
        {
            get
            {
                return frames;
            }

            set
            {
                frames = value;
            }
        }

        public Vector2 Position //Bullet textures position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Only Y is checked, so a bullet leaves the scene only at Y -100 or above the top,
        /// whatever its X.
        /// </summary>
        public bool OnScene() // Checks if bullet is on the visible game area
        {
            if (position.Y <= -100)
                return false;
            return true;
        }

        public void PutinDeathPosition() // Puts bullet out of the visible game area
        {
            position.Y = -100;
        }

        public int BulletType
        {
            get { return bulletType; }
        }

        public override void Draw(GameTime gameTime)
        {
            // The SpriteBatch is looked up from the game services on every draw; for type 2 the
            // flame frame is drawn at layer depth 0.9 and the bullet at depth 1.
            SpriteBatch spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));

            if (bulletType == 2)
                spriteBatch.Draw(ActionScene.enemyAnimationsTexture, firePosition,currentFrame, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.9f);

            spriteBatch.Draw(texture, position, spriteRectangle, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
            base.Draw(gameTime);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            elapsedFrameTime += gameTime.ElapsedGameTime;
            switch (bulletType)
            {
                case 1:
                    position.Y += ySpeed;
                    break;
                case 2:
                    if (!canMove)
                    {
                        // Trace for a left rocket: distance goes 0, -3, ... -48, -51 over 17
                        // updates, moving X 51 pixels; the next update fails the range test and
                        // only sets canMove, so vertical motion starts on the update after that.
                        if (distance < 50 && distance > -50)
                        {
                            if (rocketWayLeft)
                            {
                                position.X -= 3;
                                distance -= 3;
                            }
                            else
                            {
                                position.X += 3;
                                distance += 3;
                            }
                        }
                        else
                            canMove = true;
                    }
                    else {  position.Y += ySpeed; }

                      firePosition.X = position.X - 11;
                    firePosition.Y = position.Y + 26;
                    // At most one frame advances per update even when more than one delay has
                    // passed, and the leftover time is kept; the index wraps from 32 back to 0.
                    if (elapsedFrameTime > TimeSpan.FromMilliseconds(frameDelay))
                    {
                        elapsedFrameTime -= TimeSpan.FromMilliseconds(frameDelay);
                        ++activeFrame;
                        if (activeFrame == frames.Count)
                        {
                            activeFrame = 0;
                            
                        }
                        currentFrame = frames[activeFrame];
                    }
                    currentFrame = frames[activeFrame];
                    break;
                case 3:
                    position.Y += ySpeed;
                    break;
            }
            base.Update(gameTime);

        }

        public bool CheckCollision(Rectangle rect) // Checks if bullet have been collided with enemy
        {
            // The hit box is a fixed 10 by 16 rectangle at position, truncated to integers,
            // whatever the type or sprite size.
            Rectangle temp = new Rectangle((int)position.X, (int)position.Y, 10, 16);  
            return temp.Intersects(rect);
        }

        #endregion
    }
}
