/*
 * Draws the heads-up panel: icons for the main and second weapon cut from the bonus texture, the
 * zero-padded score, the second weapon count, shield and power counts, and the survival time with
 * an English or Russian label. The numbers come from the Value, Shields and Power properties set
 * by other code and from static fields on Game1 read at draw time; Update adds nothing. The
 * SpriteBatch is fetched once in the constructor, so it must already be registered as a service by
 * then, and Draw calls it without beginning or ending a batch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ProjectEarth
{
   public class Score:DrawableGameComponent
    {
        #region Fields
        protected int value;
        protected int power;
        protected int shields;

        protected SpriteBatch spriteBatch=null;
        protected readonly SpriteFont scoreFont;
        protected readonly SpriteFont textFont;
        protected readonly SpriteFont scoreBigFont;
        protected readonly Color fontColor;
        protected Texture2D bonusTexture;
        protected Rectangle mainWeaponRec;
        protected Rectangle secondWeaponRec;

        protected Vector2 position = new Vector2();
        #endregion

        #region Native methods

        public Score(Game game,SpriteFont sFont,SpriteFont tFont,SpriteFont sbFont,Color fontColor, ref Texture2D bTexture)
            : base(game)
        {
            scoreFont = sFont;
            textFont = tFont;
            this.fontColor=fontColor;
            scoreBigFont = sbFont;
            bonusTexture = bTexture;
            spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
        }

        public int Value //Gets and sets score
        {
            get { return value; }
            set { this.value=value; }
        }

        public int Power //Gets and sets power bonus
        {
            get { return power; }
            set { power = value; }
        }

        public int Shields //Gets and sets shield bonus
        {
            get { return shields; }
            set { shields = value; }
        }

       public Vector2 Position //Bonuses position
        {
            get { return position; }
            set { position = value; }
        }

       /// <summary>
       /// Picks the icon cells for the current weapons on each draw. Main weapon types 1 to 6 map
       /// to column (type - 1) * 86 of the top row of 86 by 66 cells, so type 3 starts at X 172;
       /// other values fall back to the first cell. Second weapon types 1 and 2 share the cell at Y
       /// 66, and any other type, including 0, gets a zero-size rectangle so no icon shows.
       /// </summary>
       private void GetBonusRectangle()  //Gets bonus rectangle
        {
            switch (Game1.bulletType)
            {
                case 1:
                    mainWeaponRec = new Rectangle(0,0,86, 66);
                    break;
                case 2:
                    mainWeaponRec = new Rectangle((Game1.bulletType-1)*86, 0, 86, 66);
                    break;
                case 3:
                    mainWeaponRec = new Rectangle((Game1.bulletType-1)*86, 0, 86, 66);
                    break;
                case 4:
                    mainWeaponRec = new Rectangle((Game1.bulletType-1)*86, 0, 86, 66);
                    break;
                case 5:
                    mainWeaponRec = new Rectangle((Game1.bulletType-1)*86, 0, 86, 66);
                    break;
                case 6:
                    mainWeaponRec = new Rectangle((Game1.bulletType-1)*86, 0, 86, 66);
                    break;
                default:
                    mainWeaponRec = new Rectangle(0, 0, 86, 66);
                    break;
            }
            switch (Game1.secondWeaponType)
            {
                case 1:
                    secondWeaponRec = new Rectangle(0, 66, 86, 66);
                    break;
                case 2:
                    secondWeaponRec = new Rectangle(0, 66, 86, 66);
                    break;
                default:
                    secondWeaponRec = new Rectangle(0, 0, 0, 0);
                    break;
            }

        }

        public override void Draw(GameTime gameTime)
        {
            GetBonusRectangle();
            spriteBatch.Draw(bonusTexture, new Vector2(1049, 259), mainWeaponRec, Color.White,
              0, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            spriteBatch.Draw(bonusTexture, new Vector2(1153, 259), secondWeaponRec,
              Color.White, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);

            // Alignment 1 with pattern 0000000 pads to at least seven digits: 42 becomes 0000042,
            // while longer values print in full.
            string scoretText = string.Format("{0, 1:0000000}", value); ;
            spriteBatch.DrawString(scoreFont, scoretText, new Vector2(1085, 42), Color.White,
                0, new Vector2(0, 0), 1f, SpriteEffects.None, 0f);

            // The second weapon count is drawn only while a second weapon is held, padded to two
            // digits so 5 shows as 05.
            if (Game1.secondWeaponType!=0)
            {
            scoretText =string.Format("{0:00}",Game1.secondWeaponCol);
            spriteBatch.DrawString(scoreBigFont,scoretText, new Vector2(1184, 332), Color.White,
                0, new Vector2(0, 0),0.8f, SpriteEffects.None, 1f);
            }

            scoretText=string.Format("{0:00}",shields);
            spriteBatch.DrawString(scoreBigFont,scoretText, new Vector2(1073, 143), Color.White,
                0, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            scoretText=string.Format("{0:00}",power);
            spriteBatch.DrawString(scoreBigFont, scoretText, new Vector2(1178, 143), Color.White,
                0, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);

            int remainder;
            // The remainder of Seconds divided by 60 becomes the shown seconds; with Minutes both
            // are padded to two digits, so 3 minutes 7 seconds reads 03:07.
            Math.DivRem(Game1.survivalTimer.Seconds, 60, out remainder);
            scoretText = string.Format("{0:00}:{1:00}", Game1.survivalTimer.Minutes , remainder);
            if (!Game1.russian)
            spriteBatch.DrawString(scoreBigFont,"SURVIVAL",new Vector2(1072, 400), Color.White,
                0, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            else
                spriteBatch.DrawString(scoreBigFont, "ВЫЖИВАНИЕ", new Vector2(1072, 400), Color.White,
                    0, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            // The time uses the game-wide font on Game1 rather than one of the fonts passed to
            // this component.
            spriteBatch.DrawString(Game1.gameOverFont, scoretText, new Vector2(1085, 495), Color.White,
                0, new Vector2(0, 0), 1f, SpriteEffects.None, 1f);
            base.Draw(gameTime);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
      
            base.Update(gameTime);
        }

        #endregion
    }
}
