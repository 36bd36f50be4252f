/*
 * Models one enemy of several kinds, chosen by an integer index. The constructor cuts sprite-sheet
 * rectangles and sets speeds, timers and hit points for that kind. Update then moves the enemy and
 * fires bullets or drops mines each frame, GetBounds gives a shrunken hitbox for collisions, and
 * Draw renders the sprite rotated about its center. Shots and new enemies go into static
 * collections on ActionScene, and player tracking reads Player.position directly. An index that no
 * case lists gets no frames, no movement and an empty hitbox, and a spent enemy is moved below the
 * screen so OnScene turns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ProjectEarth.Helpers;

namespace ProjectEarth
{
    /// <summary>
    /// Each instance is its own game component; enemyIndex is fixed at construction and picks the
    /// branch taken in the constructor, Update and GetBounds.
    /// </summary>
    public class Enemy : DrawableGameComponent
    {
        #region fields

        /// <summary>
        /// Index into Frames of the body frame being shown; kinds 1 and 4 wrap it back to 0 when it
        /// reaches Frames.Count.
        /// </summary>
        private int activeFrame;
        private List<Rectangle> frames;
 
        /// <summary>
        /// Center of the sprite, not its corner: every kind sets rotationOrigin to half the frame
        /// size, Draw pivots there, and GetBounds subtracts half the frame size from this point.
        /// </summary>
        protected Vector2 position = new Vector2(0, 0);

        /// <summary>
        /// Milliseconds between body animation steps; kinds 1 and 4 derive it from ySpeed, and
        /// kinds 2 and 5 never set it.
        /// </summary>
        protected long frameDelay;
        /// <summary>
        /// Kind selector taken from eI.
        /// </summary>
        protected int enemyIndex = 0;

        // textures and rects
        protected SpriteBatch sbBatch;
        /// <summary>
        /// Accumulators that Update advances by the elapsed game time for every kind; each kind
        /// reads only the ones it needs and subtracts or zeroes them when the matching action
        /// fires.
        /// </summary>
        protected TimeSpan elapsedFrameTime = TimeSpan.Zero;
        protected TimeSpan enemyDoTimer = TimeSpan.Zero;
        protected TimeSpan rocketLaunchTimer = TimeSpan.Zero;
        protected TimeSpan plazmaLaunchTimer = TimeSpan.Zero;
        protected TimeSpan mineLaunchTimer = TimeSpan.Zero;

        protected Rectangle currentFrame;
        protected Texture2D enemyTexture;

        /// <summary>
        /// Launch intervals in milliseconds; only kind 50 reads them, and its constructor case
        /// replaces them with 2000, 3000 and 5000.
        /// </summary>
        protected int rocketLaunchDelay = 3000;
        protected int plazmaLaunchDelay = 5000;
        protected int mineLaunchDelay = 7000;

        /// <summary>
        /// Read and written only through ShieldPower; nothing in this class changes it.
        /// </summary>
        protected int shieldPower = 10;

        // params

        protected int enemyMoveCourse=0;
        /// <summary>
        /// Last horizontal direction as -1, 0 or 1; kind 50's frame stepping reads it.
        /// </summary>
        protected int deltaX = 0;
        protected int deltaY = 0;

        /// <summary>
        /// Pixels moved per Update on each axis; kinds 3 and 50 step by these toward endX and endY,
        /// and kind 5 flips the sign of xSpeed to bounce.
        /// </summary>
        protected int xSpeed=1;
        protected int ySpeed=1;

        /// <summary>
        /// Starting hit points per kind, exposed through EnemyLive.
        /// </summary>
        protected int enemyLive=30;
        /// <summary>
        /// Limits for kind 50's frame stepping: activeFrame drifts toward mainFrame - 1 while idle
        /// and moves within 0..maxFrames while moving.
        /// </summary>
        protected int maxFrames = 1;
        protected int mainFrame = 4;

        protected int enemyNose;
        /// <summary>
        /// Current waypoint for kinds 3 and 50, replaced with a new random target once the enemy is
        /// within 5 pixels of it on that axis.
        /// </summary>
        protected int endX;
        protected int endY;
        protected int enemyOwnNumber;

        /// <summary>
        /// Rotation in radians passed to Draw; kind 2 aims it at the player, kind 6 spins it, and
        /// the other kinds keep it at 0.
        /// </summary>
        protected float angleRotation = 0;
        protected Vector2 rotationOrigin = new Vector2(0, 0);

        /// <summary>
        /// For kinds 2 and 50 this turns true once the enemy has come far enough down, and stays
        /// true; it unlocks player tracking for kind 2 and firing for kind 50.
        /// </summary>
        protected bool freeMove = false;
        /// <summary>
        /// Speeds that kind 2 copies into xSpeed and ySpeed while tracking; kind 2 raises them to 3
        /// and 10 when freeMove turns on.
        /// </summary>
        protected int xSpeedInc = 0;
        protected int ySpeedInc = 0;

        #region BOSS1

        protected int canShootRandom = 0;

        #endregion BOSS1

        /// <summary>
        /// Milliseconds enemyDoTimer must pass before the kind's timed action: a shot for kinds 3,
        /// 5 and 6, and the final burst for the mine, kind 4.
        /// </summary>
        protected int detonationTime = 2000;

        /// <summary>
        /// Flame animation state, cycled by Update for kinds 2 and 3 and painted by Draw for kind
        /// 3.
        /// </summary>
        private int activeFireFrame;
        private List<Rectangle> fireFrames;
        protected long fireFrameDelay;
        protected TimeSpan elapsedFireFrameTime = TimeSpan.Zero;
        protected Rectangle currentFireFrame;
        protected Vector2 firePosition;

        /// <summary>
        /// Layer depth of the body in Draw: 0 for kinds 1 to 3, 0.9 for kinds 4 to 6, and 1 for the
        /// boss.
        /// </summary>
        protected float enemyLayer = 0f;

        /// <summary>
        /// Spin angle of kind 6 in whole degrees, stepped by 5 and wrapped, so it runs 0, 5, ...
        /// 355, 0.
        /// </summary>
        protected int gradus = 0;

        #endregion fields

        #region constructor
        /// <summary>
        /// Fills the frame lists from fixed sprite-sheet coordinates for kind eI and sets its
        /// stats; theTexture is the sheet those rectangles index into. Each case fills Frames
        /// before reading Frames[activeFrame] for the pivot, so that order must be kept.
        /// </summary>
        public Enemy(Game game, ref Texture2D theTexture, int pX, int pY, int eI)
            : base(game)
        {
            // Kinds other than 2 and 3 leave FireFrames empty.
            Frames = new List<Rectangle>();
            // Rectangle is a struct, so each Add stores a copy of r; changing r afterwards does
            // not touch entries already in the list.
            Rectangle r = new Rectangle();


            FireFrames = new List<Rectangle>();
            Rectangle rF = new Rectangle();

            enemyIndex = eI; // тип инопланетянина
            switch(enemyIndex)
            {
                // Kind 1 gets 64 frames of 64x64: row y = 0, then row y = 64, 32 across each, and
                // Update loops over all 64.
                case 1: // calculator
                    // frame from table
                    for (int i = 0; i < 32; i++)
                    {
                        r.X = i * 64;
                        r.Y = 0;
                        r.Width = 64;
                        r.Height = 64;
                        Frames.Add(r);
                    }
                    for (int i = 0; i < 32; i++)
                    {
                        r.X = i * 64;
                        r.Y = 64;
                        r.Width = 64;
                        r.Height = 64;
                        Frames.Add(r);
                    }
                    enemyLayer = 0f;
                    enemyOwnNumber = 1;
                    enemyNose = 3; // nose often on below
                    activeFrame = 0;
                    enemyLive = 30;
                    mainFrame = 1;
                    maxFrames = 1;
                    ySpeedInc = 1;
                    xSpeedInc = 0;
                    freeMove = false;
                    // inits
                    position.X = RandomHelper.GetRandomInt(768) + 256-64;
                    position.Y = -64;
                    ySpeed = 1 + RandomHelper.GetRandomInt(9);
                    // If the draw returns 0, 1 or 2, the horizontal drift is -1, 0 or +1 pixel per
                    // Update.
                    xSpeed = RandomHelper.GetRandomInt(3)-1;
                    // Faster fallers animate faster; for ySpeed 4 the delay is 100 - 20 = 80 ms.
                    frameDelay = 100 - ySpeed * 5;
                    rotationOrigin.X = (Frames[activeFrame].Width) / 2;
                    rotationOrigin.Y = (Frames[activeFrame].Height) / 2;
                    break;
                // One 69x85 body frame plus 32 flame frames of 30x30, laid left to right from x =
                // 17 * 64 = 1088 at y = 134.
                case 2:// flying saucer
                    // fires frame from table for flying saucer
                    for (int i = 0; i < 32; i++ )
                    {
                        rF.X = (17 * 64) + i * 30;
                        rF.Y = 134;
                        rF.Width = 30;
                        rF.Height = 30;
                        FireFrames.Add(rF);
                    }
                    // 10 ms per flame step; Update advances at most one step per call.
                    fireFrameDelay = 10;
                    activeFireFrame = 0;
                    enemyLayer = 0f;
                    // frame from table
                    r.X = 0;
                    r.Y = 128;
                    r.Width = 69;
                    r.Height = 85;
                    Frames.Add(r);
                    enemyOwnNumber = 2;
                    enemyNose = 3;
                    activeFrame = 0;
                    enemyLive = 30;
                    mainFrame = 1;
                    maxFrames = 1;
                    xSpeed = 0;
                    ySpeed = 3;
                    ySpeedInc = 1;
                    xSpeedInc = 0;
                    freeMove = false;
                    // Integer division, so the 69x85 frame gets a pivot of (34, 42).
                    rotationOrigin.X = (Frames[activeFrame].Width)/2;
                    rotationOrigin.Y = (Frames[activeFrame].Height)/2;
                    enemyDoTimer = TimeSpan.Zero;
                    detonationTime = 1000;
                    break;
                // Kind 3 roams between random waypoints; its 32 flame frames of 56x88 start at x =
                // 256, y = 464.
                case 3:
                    // fires frame from table
                    for (int i = 0; i < 32; i++)
                    {
                        rF.X = (4 * 64) + i * 56;
                        rF.Y = (7 * 64) + 16;
                        rF.Width = 56;
                        rF.Height = 88;
                        FireFrames.Add(rF);
                    }
                    fireFrameDelay = 10;
                    activeFireFrame = 0;
                    enemyLayer = 0f;
                    // frame from table
                    r.X = 0;
                    r.Y = 216;
                    r.Width = 60;
                    r.Height = 75;
                    Frames.Add(r);
                    enemyOwnNumber = 3;
                    frameDelay = 100;
                    enemyNose = 3;
                    activeFrame = 0;
                    enemyLive = 50;
                    mainFrame = 1;
                    maxFrames = 1;
                    deltaX = 0;
                    xSpeed = 3;
                    ySpeed = 3;
                    ySpeedInc = 1;
                    xSpeedInc = 5;
                    freeMove = false;
                    // The first target x is shifted 128 to the left; targets picked later in
                    // Update are not.
                    endX = RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH) - 128;
                    endY = RandomHelper.GetRandomInt(500);
                    rotationOrigin.X = (Frames[activeFrame].Width) / 2;
                    rotationOrigin.Y = (Frames[activeFrame].Height) / 2;
                    // Kinds 3 and 50 set currentFrame here, so GetBounds has a real frame size
                    // before their first Update.
                    currentFrame = Frames[activeFrame];
                    elapsedFrameTime = TimeSpan.Zero;
                    elapsedFireFrameTime = TimeSpan.Zero;
                    enemyDoTimer = TimeSpan.Zero;
                    detonationTime = 1000;
                    break;
                // Mine: 17 frames of 40x40 in one row at y = 6 * 64 + 30 = 414, looped while it
                // falls; it bursts 2000 ms after creation.
                case 4:
                    // mine 17 frames
                    for (int i = 0; i < 17; i++ )
                    {
                        r.X = i * 40;
                        r.Y = (6 * 64) + 30;
                        r.Width = 40;
                        r.Height = 40;
                        Frames.Add(r);
                    }
                    enemyLayer = 0.9f;
                    enemyOwnNumber = 4;
                    activeFrame = 0;
                    enemyLive = 50;
                    position.X = pX;
                    position.Y = pY;
                    ySpeed = 1 + RandomHelper.GetRandomInt(5);
                    xSpeed = RandomHelper.GetRandomInt(3) - 1;
                    frameDelay = 100 - ySpeed * 5;
                    rotationOrigin.X = (Frames[activeFrame].Width) / 2;
                    rotationOrigin.Y = (Frames[activeFrame].Height) / 2;
                    angleRotation = 0;
                    enemyDoTimer = TimeSpan.Zero;
                    detonationTime = 2000;
                    break;

                // Bomb: one 80x80 frame; it slides sideways with no vertical speed.
                case 5:
                    // bomb in last points frames
                    r.X = (5 * 64) + 40;
                    r.Y = (3 * 64) + 23;
                    r.Width = 80;
                    r.Height = 80;
                    Frames.Add(r);
                    enemyLayer = 0.9f;
                    enemyOwnNumber = 5;
                    activeFrame = 0;
                    enemyLive = 100;
                    position.X = pX;
                    position.Y = pY;
                    ySpeed = 0;
                    rotationOrigin.X = (Frames[activeFrame].Width) / 2;
                    rotationOrigin.Y = (Frames[activeFrame].Height) / 2;
                    angleRotation = 0;
                    enemyDoTimer = TimeSpan.Zero;
                    detonationTime = 700;
                    // pX was just stored in position.X, so a bomb created to the right of x = 500
                    // starts moving right and any other bomb starts moving left.
                    if (position.X > 500)
                        xSpeed = RandomHelper.GetRandomInt(3) + 1;
                    else
                        xSpeed = -(RandomHelper.GetRandomInt(3) + 1);
                    break;
                    // nuclear blackhole
                case 6:
                    // One 60x60 frame that Update spins while the enemy drifts down 1 pixel per
                    // Update.
                    r.X = (5 * 64) + 40;
                    r.Y = (4 * 64) + 39;
                    r.Width = 60;
                    r.Height = 60;
                    Frames.Add(r);
                    enemyLayer = 0.9f;
                    enemyOwnNumber = 6;
                    activeFrame = 0;
                    enemyLive = 50;
                    position.X = pX;
                    position.Y = pY;
                    ySpeed = 1;
                    xSpeed = 0;
                    rotationOrigin.X = (Frames[activeFrame].Width) / 2;
                    rotationOrigin.Y = (Frames[activeFrame].Height) / 2;
                    angleRotation = 0;
                    gradus = 0;
                    enemyDoTimer = TimeSpan.Zero;
                    detonationTime = 500;
                    frameDelay = 50;
                    break;

                    // boss1 giant ufo class
                case 50:
                    // Boss: one 286x276 frame, 4000 hit points and layer 1; its plasma, rocket and
                    // mine timers restart from zero.
                    r.X = (1*64) + 8;
                    r.Y = (2*64) + 1;
                    r.Width = (286);
                    r.Height = (276);
                    Frames.Add(r);
                    enemyLayer = 1f;
                    enemyOwnNumber = 50;
                    frameDelay = (100);
                    enemyNose = 3;
                    activeFrame = 0;
                    enemyLive = 4000;
                    mainFrame = 4;
                    maxFrames = 8;
                    deltaX = 0;
                    xSpeed = 3;
                    ySpeed = 1;
                    ySpeedInc = 1;
                    xSpeedInc = 5;
                    freeMove = false; // enemy movement
                    endX = RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH) - 128;
                    endY = RandomHelper.GetRandomInt(500);
                    rotationOrigin.X = (Frames[activeFrame].Width) / 2;
                    rotationOrigin.Y = (Frames[activeFrame].Height) / 2;
                    currentFrame = Frames[activeFrame];
                    elapsedFrameTime = TimeSpan.Zero;
                    plazmaLaunchDelay = (2000);
                    rocketLaunchDelay = (3000);
                    mineLaunchDelay = (5000);
                    plazmaLaunchTimer = TimeSpan.Zero;
                    rocketLaunchTimer = TimeSpan.Zero;
                    mineLaunchTimer = TimeSpan.Zero;
                    break;
            }

            // Keeps the passed texture for Draw to use.
            enemyTexture = theTexture;
            // Runs after the switch for every kind, so each enemy starts at (pX, pY) whatever a
            // case assigned before.
            position.X = pX;
            position.Y = pY;
        }
        #endregion constructor

        #region properties
        /// <summary>
        /// Mutable lists: Update indexes them by activeFrame and activeFireFrame, so a replacement
        /// list must hold as many frames as those indices can reach.
        /// </summary>
        public List<Rectangle> FireFrames
        {
            get { return fireFrames; }
            set { fireFrames = value; }
        }
        /// <summary>
        /// Kind number set by each case; Draw checks it to add flames for kind 3.
        /// </summary>
        public int EnemyOwnNumber
        {
            get { return enemyOwnNumber; }
        }
        /// <summary>
        /// Returns a copy of the center point; Vector2 is a struct, so callers cannot move the
        /// enemy through it.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
        }
        public List<Rectangle> Frames
        {
            get { return frames; }
            set { frames = value; }
        }

        public int ShieldPower
        {
            get { return shieldPower; }
            set { shieldPower = value; }
        }

        public int EnemyIndex
        {
            get { return enemyIndex; }
        }


        #endregion properties

        #region Initialization

        public override void Initialize()
        {
            base.Initialize();
        }

        // определеяет показывается ли инопланетянин на сцене
        public bool OnScene()
        {
            // Only falling past the bottom counts as leaving: an enemy above the top edge or past
            // either side still reports true. The center has to pass the edge, so the upper half
            // of a tall sprite can still show.
            if(position.Y > Game1.SCREEN_HEIGHT+1)
                return false;

            return true;
        }

        /// <summary>
        /// При уничтожении ставим корабль за границу экрана.
        /// Потом в главной программе он будет убран из списка кораблей.
        /// </summary>
        public void PutinDeathPosition()
        {
            // 80 pixels below the bottom is past OnScene's limit of height + 1, so OnScene reports
            // false until Update moves the enemy back up.
            position.Y = Game1.SCREEN_HEIGHT + 80;
        }

        public int EnemyLive
        {
            get { return enemyLive; }
            set { enemyLive = value; }
        }

        #endregion Initialization
                
        #region Update and Draw

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            // All six timers advance for every kind, whether or not that kind reads them.
            elapsedFrameTime += gameTime.ElapsedGameTime;
            elapsedFireFrameTime += gameTime.ElapsedGameTime;
            enemyDoTimer += gameTime.ElapsedGameTime;
            rocketLaunchTimer += gameTime.ElapsedGameTime;
            plazmaLaunchTimer += gameTime.ElapsedGameTime;
            mineLaunchTimer += gameTime.ElapsedGameTime;
            // Scratch values for the mine, bomb and kind 6 branches.
            float secondAngle, firstAngle, er;
            int z, i;
            Vector2 v;
            int k;

            switch(enemyIndex)
            {
                // calculator enemy
                case 1:
                    // Straight fall with constant drift and no edge checks; the enemy keeps going
                    // until it passes the bottom.
                    position.X = position.X + xSpeed;
                    position.Y = position.Y + ySpeed;
                    // Subtracting the delay instead of zeroing keeps the leftover time, but only
                    // one step runs per call. With frameDelay 80 and 17 ms updates it steps about
                    // every fifth call; if updates take longer than the delay, the surplus builds
                    // up and it steps on every call.
                    if (elapsedFrameTime > TimeSpan.FromMilliseconds(frameDelay))
                    {
                        elapsedFrameTime -= TimeSpan.FromMilliseconds(frameDelay);
                        activeFrame++;
                        if (activeFrame == Frames.Count)
                        {
                            activeFrame = 0;
                        }
                        currentFrame = Frames[activeFrame];
                    }

                    currentFrame = Frames[activeFrame];

                    break;

                    // flying saucer
                case 2:
                    // Above y = 150 the saucer only descends. Once past that line, tracking turns
                    // on for good, with a vertical speed of 10 and a horizontal speed of 3.
                    if(position.Y > 150 && !freeMove)
                    {
                        freeMove=true;
                        ySpeedInc = 10;
                        xSpeedInc = 3;
                    }
                    // Vertical speed is refreshed only while the saucer is above the player; below
                    // that, the last ySpeed is kept.
                    if(position.Y < Player.position.Y)
                    {
                        ySpeed = ySpeedInc;
                        deltaY = 1;
                    }
                    // Horizontal chase runs only when the saucer is more than 50 pixels from
                    // Player.position.X + 32; inside that band xSpeed keeps its last value, so the
                    // saucer drifts through.
                    if (Math.Abs(position.X - (Player.position.X+32)) > 50 && freeMove)
                    {
                        if (position.X > Player.position.X+32)
                        {
                            xSpeed = -xSpeedInc;
                            deltaX = -1;
                        }
                        else
                        {
                            if(freeMove)
                            {
                                xSpeed = xSpeedInc;
                                deltaX = 1;
                            }
                        }
                    }
                    position.X = position.X + xSpeed;
                    position.Y = position.Y + ySpeed;
                    currentFrame = Frames[activeFrame];
                    // Flame frames cycle like body frames and wrap at FireFrames.Count, which is
                    // 32.
                    if(elapsedFireFrameTime > TimeSpan.FromMilliseconds(fireFrameDelay))
                    {
                        elapsedFireFrameTime -= TimeSpan.FromMilliseconds(fireFrameDelay);
                        activeFireFrame++;
                        if (activeFireFrame == FireFrames.Count)
                        {
                            activeFireFrame = 0;
                        }
                        currentFireFrame = FireFrames[activeFireFrame];
                    }
                    currentFireFrame = FireFrames[activeFireFrame];
                    // Aims only while more than 40 pixels above the player. Atan2(dx, dy), with dx
                    // = own x - player x, gives 0 when directly above; a player 100 to the left
                    // and 100 below gives pi/4.
                    if(position.Y < Player.position.Y - 40)
                        angleRotation = (float)Math.Atan2(position.X - Player.position.X, Player.position.Y - position.Y );
                    break;
                    // burning enemy
                case 3:
                    // firing with random
                    canShootRandom = RandomHelper.GetRandomInt(100);

                    // Fires one type-1 bullet with velocity (2, 4) every 1000 ms, from just left
                    // of center and 30 pixels below it.
                    if (enemyDoTimer > TimeSpan.FromMilliseconds(detonationTime))
                    {
                        enemyDoTimer = TimeSpan.Zero;
                        ActionScene.enemyBullets.AddNewBullet((int)position.X - 6, (int)position.Y + 30, 1, new Vector2(2, 4));
                    }

                    // Steps by xSpeed toward endX and picks a new random target once within 5
                    // pixels. A step of 3 cannot jump over that 11-pixel window; for example, x =
                    // 100 with endX = 300 moves to 103.
                    if (position.X - endX <= 0)
                    {
                        if (Math.Abs(position.X - endX) > 5)
                        {
                            position.X = position.X + xSpeed;
                            deltaX = 1;
                        }
                        else
                        {
                            endX = RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH);
                        }
                    }
                    else
                    {
                        if (Math.Abs(position.X - endX) > 5)
                        {
                            position.X = position.X - xSpeed;
                            deltaX = -1;
                        }
                        else
                        {
                            endX = RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH);

                        }
                    }
                    // Same rule on y, with new targets from GetRandomInt(500).
                    if (position.Y - endY <= 0)
                    {
                        if (Math.Abs(position.Y - endY) > 5)
                        {
                            position.Y = position.Y + ySpeed;
                        }
                        else
                        {
                            endY = RandomHelper.GetRandomInt(500);
                        }
                    }
                    else
                    {
                        if (Math.Abs(position.Y - endY) > 5)
                        {
                            position.Y = position.Y - ySpeed;
                        }
                        else
                        {
                            endY = RandomHelper.GetRandomInt(500);
                        }
                    }
                    currentFrame = Frames[activeFrame];
                    if (elapsedFireFrameTime > TimeSpan.FromMilliseconds(fireFrameDelay))
                    {
                        elapsedFireFrameTime -= TimeSpan.FromMilliseconds(fireFrameDelay);
                        activeFireFrame++;
                        if (activeFireFrame == FireFrames.Count)
                        {
                            activeFireFrame = 0;
                        }
                        currentFireFrame = FireFrames[activeFireFrame];
                    }
                    currentFireFrame = FireFrames[activeFireFrame];
                    angleRotation = 0;
                    break;
                    // mine
                case 4:
                    // Falls at ySpeed until the detonation timer passes 2000 ms.
                    position.Y = position.Y + ySpeed;
                    if (enemyDoTimer > TimeSpan.FromMilliseconds(detonationTime))
                    {
                            enemyDoTimer = TimeSpan.Zero;
                            Game1.actionScene.createExplosion((int)position.X - 33, (int)position.Y - 30, 1, 0.5f);
                            // Aims eight shots at points 300 pixels out, in 45-degree steps. Angle
                            // 0 targets (x + 300, y) and pi/2 targets (x, y + 300), which is
                            // straight down because screen y grows downward.
                            secondAngle = (float)(Math.PI/4);
                            firstAngle = 0;
                            er = 300f;
                            z = 1;
                            for (int n = 0; n < 8; n++)
                            {
                                 v = new Vector2(1000f, 10f);
                                 v = ActionScene.player1.Position;
                                 // The target for this shot is set from the current angle on the
                                 // circle around the mine.
                                 v.X = (int)(position.X + er * Math.Cos(firstAngle));
                                 v.Y = (int)(position.Y + er * Math.Sin(firstAngle));
                                 firstAngle = firstAngle + secondAngle;
                                 // z flips after every shot, so speeds alternate between (3, 3)
                                 // and (2, 2), four shots each.
                                 if (z == 1)
                                 {
                                     ActionScene.enemyBullets.AddNewBullet((int)position.X - 6, (int)position.Y, 2, new Vector2(3, 3), v);
                                     z = -z;
                                 }
                                     
                                 else
                                 {
                                     ActionScene.enemyBullets.AddNewBullet((int)position.X - 6, (int)position.Y, 2, new Vector2(2, 2), v);
                                     z = -z;
                                 }
                                     
                                
                            }
                            // Moves the mine below the screen so the main program drops it; the
                            // animation code below still runs during this call.
                            PutinDeathPosition();
                    }
 
                    if (elapsedFrameTime > TimeSpan.FromMilliseconds(frameDelay))
                    {
                        elapsedFrameTime -= TimeSpan.FromMilliseconds(frameDelay);
                        activeFrame++;
                        if (activeFrame == Frames.Count)
                        {
                            activeFrame = 0;
                        }
                        currentFrame = Frames[activeFrame];
                    }

                    currentFrame = Frames[activeFrame];
                    break;
                    // bomb
                case 5:
                    // Bounces between x = 0 and SCREEN_WIDTH by flipping xSpeed when the center
                    // passes an edge while heading outward; the direction test keeps it from
                    // flipping back and forth while it is still outside.
                    position.X = position.X + xSpeed;
                    if (position.X < 0 & xSpeed < 0)
                        xSpeed = -xSpeed;
                    if (position.X > Game1.SCREEN_WIDTH & xSpeed > 0)
                        xSpeed = -xSpeed;
                    // Every 700 ms fires two type-2 shots aimed 300 pixels out at 1.9 and 1.3
                    // radians, both below the bomb: about 97 left and 284 down, then about 80
                    // right and 289 down.
                    if (enemyDoTimer > TimeSpan.FromMilliseconds(detonationTime))
                    {
                        enemyDoTimer = TimeSpan.Zero;
                        er = 300f;
                        v = new Vector2(1000f, 10f);
                        v = ActionScene.player1.Position;
                        v.X = (int)(position.X + er * Math.Cos(1.9));
                        v.Y = (int)(position.Y + er * Math.Sin(1.9));
                        
                        ActionScene.enemyBullets.AddNewBullet((int)position.X -26, (int)position.Y + 30, 2, new Vector2(4, 4),v);
                        v.X = (int)(position.X + er * Math.Cos(1.3f));
                        v.Y = (int)(position.Y + er * Math.Sin(1.3f));
                        ActionScene.enemyBullets.AddNewBullet((int)position.X + 18, (int)position.Y + 30, 2, new Vector2(4, 4),v);
                    }
 
                    currentFrame = Frames[activeFrame];
                    break;
                    // nuclear
                case 6:
                    position.Y = position.Y + ySpeed;
                    // Every 50 ms the spin advances 5 degrees, so a full turn takes 72 steps, or
                    // 3600 ms.
                    if (elapsedFrameTime > TimeSpan.FromMilliseconds(frameDelay))
                    {
                        elapsedFrameTime -= TimeSpan.FromMilliseconds(frameDelay);
                        gradus = gradus + 5;
                        if (gradus > 355) gradus = 0;
                        angleRotation = (float)(gradus * (Math.PI / 180));
                    }
                    // k is gradus mod 90, so shots can happen only while the angle sits at 0, 90,
                    // 180 or 270 degrees, a 50 ms window every 900 ms.
                    Math.DivRem(gradus, 90, out k);
                    if (k == 0)
                    {
                       // The 500 ms wait is longer than one window and shorter than the 900 ms gap
                       // between windows. Each right-angle window therefore fires once when
                       // reached and never twice, except the very first at 0 degrees, when the
                       // timer has not yet reached 500 ms.
                       if (enemyDoTimer > TimeSpan.FromMilliseconds(detonationTime))
                        {
                            enemyDoTimer = TimeSpan.Zero;
                            // Four shots to the left, right, up and down, each aimed at a point
                            // past the matching screen edge on the enemy's own row or column.
                            ActionScene.enemyBullets.AddNewBullet((int)position.X - 35, (int)position.Y - 6, 2, new Vector2(4, 4), new Vector2(-100, position.Y));
                            ActionScene.enemyBullets.AddNewBullet((int)position.X + 30, (int)position.Y - 6, 2, new Vector2(4, 4), new Vector2(Game1.SCREEN_WIDTH, position.Y));
                            ActionScene.enemyBullets.AddNewBullet((int)position.X - 8, (int)position.Y - 35, 2, new Vector2(4, 4), new Vector2(position.X, -100));
                            ActionScene.enemyBullets.AddNewBullet((int)position.X - 8, (int)position.Y + 35, 2, new Vector2(4, 4), new Vector2(position.X, Game1.SCREEN_HEIGHT));

                        }
                    }
                    currentFrame = Frames[activeFrame];
                    break;
                    // bosses class
                case 50:
                    // Activates once the center moves below y = 0. The plasma and rocket timers
                    // restart, so their first volleys come a full interval later; the mine timer
                    // is not reset.
                    if (position.Y > 0 && !freeMove)
                    {
                        freeMove = true;
                        plazmaLaunchTimer = TimeSpan.Zero;
                        rocketLaunchTimer = TimeSpan.Zero;
                    }
                    // The timers are drained even before activation, so no shots queue up while
                    // the boss is still entering.
                    if (plazmaLaunchTimer > TimeSpan.FromMilliseconds(plazmaLaunchDelay))
                    {
                        plazmaLaunchTimer -= TimeSpan.FromMilliseconds(plazmaLaunchDelay);
                        if(freeMove)
                        {
                            // fire plazma 4 pieces
                            
                            i = (int)position.X - 100;
                            for (int n = 0; n < 4; n++)
                            {
                                  ActionScene.enemyBullets.AddNewBullet((int)position.X - 6, (int)position.Y + 50, 2, new Vector2(6, 6), new Vector2(i, Game1.SCREEN_HEIGHT+30 ));
                                  i = i + 50;
                            }
                        }
                    }
                    if (rocketLaunchTimer > TimeSpan.FromMilliseconds(rocketLaunchDelay))
                    {
                        rocketLaunchTimer -= TimeSpan.FromMilliseconds(rocketLaunchDelay);
                        if(freeMove)
                        {
                            // Two type-3 rockets, 115 pixels left and 103 pixels right of center
                            // and 65 above it; no target point is passed.
                            ActionScene.enemyBullets.AddNewBullet((int)position.X - 115, (int)position.Y - 65, 3, new Vector2(6, 6));
                            ActionScene.enemyBullets.AddNewBullet((int)position.X + 103, (int)position.Y - 65, 3, new Vector2(6, 6));
                        }
                    }
                    if (mineLaunchTimer > TimeSpan.FromMilliseconds(mineLaunchDelay))
                    {
                        mineLaunchTimer -= TimeSpan.FromMilliseconds(mineLaunchDelay);
                        if(freeMove)
                        {
                           // Adds two kind-4 mines to the enemy list, 118 below center; each runs
                           // its own 2000 ms fuse.
                           ActionScene.enemys.AddNewEnemy((int)position.X - 64, (int)position.Y + 118, 4);
                           ActionScene.enemys.AddNewEnemy((int)position.X + 60, (int)position.Y + 118, 4);
                        }
                    }

                    // фиксированное движение по координатам


                    if (position.X - endX <= 0)
                    {
                        // Same waypoint roaming as kind 3, using the boss's xSpeed 3 and ySpeed 1.
                        if (Math.Abs(position.X - endX) > 5)
                        {
                            position.X = position.X + xSpeed;
                            deltaX = 1;
                        }
                        else
                        {
                            endX = RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH);
                        }
                    }
                    else
                    {
                        if (Math.Abs(position.X - endX) > 5)
                        {
                            position.X = position.X - xSpeed;
                            deltaX = -1;
                        }
                        else
                        {
                            endX = RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH);

                        }
                    }
                    if (position.Y - endY <= 0)
                    {
                        if (Math.Abs(position.Y - endY) > 5)
                        {
                            position.Y = position.Y + ySpeed;
                        }
                        else
                        {
                            endY = RandomHelper.GetRandomInt(500);
                        }
                    }
                    else
                    {
                        if (Math.Abs(position.Y - endY) > 5)
                        {
                            position.Y = position.Y - ySpeed;
                        }
                        else
                        {
                            endY = RandomHelper.GetRandomInt(500);
                        }
                    }

                    // activeFrame steps toward mainFrame - 1 when deltaX is 0, down toward 0 after
                    // moving left, and up toward maxFrames after moving right; the drawn frame
                    // stays Frames[0], the only entry in this kind's list.
                    if (elapsedFrameTime > TimeSpan.FromMilliseconds(frameDelay))
                    {
                        elapsedFrameTime -= TimeSpan.FromMilliseconds(frameDelay);

                        if (activeFrame > (mainFrame - 1) && deltaX == 0)
                        {
                            activeFrame = activeFrame - 1;
                        }
                        else
                        {
                            if (activeFrame < (mainFrame - 1) && deltaX == 0)
                            {
                                activeFrame = activeFrame + 1;
                            }
                        }

                        if (activeFrame > 0 && deltaX < 0)
                        {
                            activeFrame = activeFrame - 1;
                        }
                        else
                        {
                            if (activeFrame < maxFrames && deltaX > 0)
                            {
                                activeFrame = activeFrame + 1;
                            }
                        }
                        // фиксированный кадр
                        currentFrame = Frames[0];
                    }
                    angleRotation = 0;
                    break;

            }

                // and update
                base.Update(gameTime);
            }
        #endregion Update and Draw

        #region Collision Detection and Response

        /// <summary>
        /// Determines if a rectangle intersects with this sprite's bounding rectangle
        /// </summary>
        /// <param name="rect">The rectangle to test</param>
        /// <returns>Result of the intersection</returns>
        public bool CheckCollision(Rectangle rect)
        {
            // Tests against the inset per-kind hitbox, so touching only the frame's outer margin
            // does not count.
            return GetBounds().Intersects(rect);
        }

        /// <summary>
        /// Gets the bounding rectangle of this sprite
        /// </summary>
        /// <returns>Bounding rectangle</returns>
        public Rectangle GetBounds()
        {
            // The hitbox is centered on position and inset per kind; kind 1 at (300, 200) with a
            // 64x64 frame gives (283, 183, 34, 34). Kinds 1, 2, 4, 5 and 6 set currentFrame only
            // in Update, so before their first Update the sizes come from an empty rectangle.
            switch(enemyIndex)
            {
                case 1:
                    return new Rectangle(
                    (int)position.X - (currentFrame.Width / 2) + 15,
                    (int)position.Y - (currentFrame.Height / 2) + 15,
                    currentFrame.Width - 30,
                    currentFrame.Height - 30);
                    // flying saucer
                case 2:
                    return new Rectangle(
                    (int)position.X - (currentFrame.Width / 2) + 15,
                    (int)position.Y - (currentFrame.Height / 2) + 15,
                    currentFrame.Width - 30,
                    currentFrame.Height - 40);

                    // burning enemy
                case 3:
                    return new Rectangle(
                    (int)position.X - (currentFrame.Width / 2) + 15,
                    (int)position.Y - (currentFrame.Height / 2) + 15,
                    currentFrame.Width - 30,
                    currentFrame.Height - 20);

                    // mine
                case 4:
                    return new Rectangle(
                    (int)position.X - (currentFrame.Width / 2) + 5,
                    (int)position.Y - (currentFrame.Height / 2) + 5,
                    currentFrame.Width - 10,
                    currentFrame.Height - 10);

                    // bomb
                case 5:
                    return new Rectangle(
                    (int)position.X - (currentFrame.Width / 2) + 20,
                    (int)position.Y - (currentFrame.Height / 2) + 5,
                    currentFrame.Width - 35,
                    currentFrame.Height - 20);
                    // nuclear mean
                case 6:
                    return new Rectangle(
                    (int)position.X - (currentFrame.Width / 2) + 10,
                    (int)position.Y - (currentFrame.Height / 2) + 5,
                    currentFrame.Width - 25,
                    currentFrame.Height - 10);
                    // boss class
                case 50:
                    return new Rectangle(
                    (int)position.X - (currentFrame.Width / 2) + 40,
                    (int)position.Y - (currentFrame.Height / 2) + 5,
                    currentFrame.Width - 85,
                    currentFrame.Height - 25);
            }
            // Kinds with no case get an empty rectangle at the origin.
            return new Rectangle(0,0,0,0);
        }

        #endregion Collision Detection and Response

        public override void Draw(GameTime gameTime)
        {
            // Fetched from the game services on each call; this local hides the sbBatch field.
            // SpriteBatch.Draw needs Begin to have been called already, and this method calls
            // neither Begin nor End.
            SpriteBatch sbBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
            // Kind 3 gets three flame sprites from the shared animation sheet at layer 0.9.
            // Rotating by 3.14 about origin (0, 0) flips each flame around its top-left corner, so
            // it extends up and to the left of the given point.
            if (enemyOwnNumber == 3)
            {
                sbBatch.Draw(ActionScene.enemyAnimationsTexture, new Vector2(position.X + 31, position.Y - 10), currentFireFrame,
                                 Color.White, 3.14f, new Vector2(0, 0), 1f, SpriteEffects.None, 0.9f);
                sbBatch.Draw(ActionScene.enemyAnimationsTexture, new Vector2(position.X + 14, position.Y), currentFireFrame,
                                 Color.White, 3.14f, new Vector2(0, 0), 1f, SpriteEffects.None, 0.9f);
                sbBatch.Draw(ActionScene.enemyAnimationsTexture, new Vector2(position.X + 49, position.Y), currentFireFrame,
                                 Color.White, 3.14f, new Vector2(0, 0), 1f, SpriteEffects.None, 0.9f);
            }
            // Draws the body with the kind's rotation about its center pivot, at the enemyLayer
            // depth.
            sbBatch.Draw(enemyTexture, position, currentFrame, 
                                Color.White, angleRotation, rotationOrigin , 1f, SpriteEffects.None, enemyLayer);
            base.Draw(gameTime);
        }


    }
}
