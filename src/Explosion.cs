using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ProjectEarth
{
    /// <summary>
    /// One explosion: plays its row of the explosion sheet once at its position and scale, then
    /// reports AnimationEnd so ExplosionsManager removes it.
    /// </summary>
    public class Explosion : DrawableGameComponent
    {
        private int activeFrame;
        private List<Rectangle> frames;
        protected long frameDelay;
        protected TimeSpan elapsedFrameTime = TimeSpan.Zero;
        protected Rectangle currentFrame;

        protected Texture2D texture;
        protected Vector2 position;
        protected float scale;
        protected bool animationEnd = false;

        /// <summary>
        /// eI picks the row of the sheet: 16 frames of 64 by 64 side by side, row eI - 1.
        /// </summary>
        public Explosion(Game game, ref Texture2D theTexture, int eX, int eY, int eI, float eS)
            : base(game)
        {
            texture = theTexture;
            position = new Vector2(eX, eY);
            scale = eS;
            frames = new List<Rectangle>();
            for (int i = 0; i < 16; i++)
            {
                frames.Add(new Rectangle(i * 64, (eI - 1) * 64, 64, 64));
            }
            activeFrame = 0;
            currentFrame = frames[activeFrame];
            frameDelay = 40;
        }

        public bool AnimationEnd
        {
            get { return animationEnd; }
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            elapsedFrameTime += gameTime.ElapsedGameTime;
            if (elapsedFrameTime > TimeSpan.FromMilliseconds(frameDelay))
            {
                elapsedFrameTime -= TimeSpan.FromMilliseconds(frameDelay);
                activeFrame++;
                // After the last frame the explosion is over and is not drawn again.
                if (activeFrame == frames.Count)
                {
                    activeFrame = frames.Count - 1;
                    animationEnd = true;
                }
                currentFrame = frames[activeFrame];
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sbBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
            sbBatch.Draw(texture, position, currentFrame, Color.White, 0, new Vector2(0, 0), scale, SpriteEffects.None, 1f);
            base.Draw(gameTime);
        }
    }
}
