/*
 * Shows a vertical text menu and moves its selection with the keyboard or the first gamepad. The
 * constructor takes the shared SpriteBatch and AudioComponent from the game services. SetMenuItems
 * replaces the item list and recomputes Width and Height. Draw stacks the items downward from
 * Position, using the selected font and color for the current item. Update turns Up/Down key
 * releases or left-thumbstick tilts into selection steps, and each step plays the "menu_scroll"
 * cue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace ProjectEarth.Core
{
    public class TextMenuComponent : Microsoft.Xna.Framework.DrawableGameComponent
    {
        protected readonly SpriteFont regularFont;
        protected readonly SpriteFont selectedFont;
        private readonly List<string> menuItems;

        /// <summary>
        /// Pixel size of the menu, set only by CalculateBounds; both stay 0 until SetMenuItems
        /// runs.
        /// </summary>
        protected int width, height;

        protected SpriteBatch spriteBatch = null;

        protected Color regularColor = Color.Goldenrod;
        protected Color selectedColor = Color.LightSteelBlue;
        protected Vector2 position = new Vector2();
        protected int selectedIndex = 0;

        /// <summary>
        /// Input from the previous Update; comparing it with the current state turns a held key
        /// into a single step.
        /// </summary>
        protected KeyboardState oldKeyboardState;
        protected GamePadState oldGamePadState;

        /// <summary>
        /// Time since the last thumbstick step; it grows on every Update and resets only when the
        /// stick moves the selection.
        /// </summary>
        protected TimeSpan menuSelectTime = TimeSpan.Zero;

        protected AudioComponent audioComponent;

        //*********************************************************************
        /// <summary>
        /// Constructor for this DrawableGameComponent.
        /// </summary>
        /// <param name="game">The Game to which this component belongs.</param>
        /// 
        public TextMenuComponent(Microsoft.Xna.Framework.Game game, SpriteFont normalFont, SpriteFont selectedFont)
            : base(game)
        {
            regularFont = normalFont;
            this.selectedFont = selectedFont;

            menuItems = new List<string>();
            // Both services are read once here, so they must be registered before the menu is
            // built; Update calls PlayCue on the audio component directly.
            spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
            audioComponent = (AudioComponent)Game.Services.GetService(typeof(AudioComponent));

            // Seeding with the current state means a key already held during construction counts
            // as one step when it is released.
            oldKeyboardState = Keyboard.GetState();
            oldGamePadState = GamePad.GetState(PlayerIndex.One);
            menuSelectTime = TimeSpan.Zero;
        }

        public void SetMenuItems(String[] items)
        {
            // Items are replaced, not appended, and selectedIndex keeps its old value.
            menuItems.Clear();
            menuItems.AddRange(items);

            CalculateBounds();
        }

        //*********************************************************************
        /// <summary>
        /// Gets the width (in pixels) of the menu
        /// </summary>
        public int Width
        {
            get { return width; }
        }

        /// <summary>
        /// Gets the height (in pixels) of the menu.
        /// </summary>
        public int Height
        {
            get { return height; }
        }

        /// <summary>
        /// Gets or sets which menu item is selected.
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; }
        }

        //*********************************************************************
        /// <summary>
        /// Gets or sets the color for unselected menu items
        /// </summary>
        public Color RegularColor
        {
            get { return regularColor; }
            set { regularColor = value; }
        }

        /// <summary>
        /// Gets or sets the color for the selected menu item.
        /// </summary>
        public Color SelectedColor
        {
            get { return selectedColor; }
            set { selectedColor = value; }
        }

        /// <summary>
        /// Gets the Vector2 position of the text menu.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Width is the widest item measured in the selected font, and height adds one
        /// selected-font LineSpacing per item, so three items at 20 px spacing give 60.
        /// </summary>
        protected void CalculateBounds()
        {
            width = 0;
            height = 0;

            foreach (string menuItem in menuItems)
            {
                Vector2 size = selectedFont.MeasureString(menuItem);

                if (size.X > width)
                    width = (int)size.X;

                height += selectedFont.LineSpacing;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            float menuYpos = position.Y; //Starting Y position

            for (int i = 0; i < menuItems.Count; i++)
            {
                SpriteFont sFont;
                Color fontColor;
                // An index outside 0..Count-1 matches no row, so no item is highlighted.
                if (i == SelectedIndex)
                {
                    sFont = selectedFont;
                    fontColor = selectedColor;
                }
                else
                {
                    sFont = regularFont;
                    fontColor = regularColor;
                }
                // DrawString is called without Begin, so the caller must have begun the shared
                // batch before this Draw runs.
                spriteBatch.DrawString(sFont, menuItems[i], new Vector2(position.X, menuYpos),
                    fontColor, 0f, new Vector2(0,0), 1f, SpriteEffects.None, 1f);
                // Each row advances by its own font's LineSpacing plus 15. With regular spacing 20
                // and selected spacing 24 and the second row selected, the second row starts 35 px
                // below the first and the third row starts 39 px below the second.
                menuYpos += sFont.LineSpacing+15; //distance between text items
            }
            base.Draw(gameTime);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState newKeyboardState = Keyboard.GetState();
            GamePadState newGamePadState = GamePad.GetState(PlayerIndex.One);
            menuSelectTime = menuSelectTime + gameTime.ElapsedGameTime;

            // A step fires on release: the key was down in the previous state and is up now.
            bool downPressed = (oldKeyboardState.IsKeyDown(Keys.Down) && newKeyboardState.IsKeyUp(Keys.Down));
            bool upPressed = (oldKeyboardState.IsKeyDown(Keys.Up) && newKeyboardState.IsKeyUp(Keys.Up));

            // The stick is read from the previous frame's state. Because the timer keeps running,
            // the first tilt after 300 ms at rest moves at once, and a held stick repeats about
            // every 300 ms.
            if ((oldGamePadState.ThumbSticks.Left.Y > 0 & menuSelectTime > TimeSpan.FromMilliseconds(300)))
            {
                menuSelectTime = TimeSpan.Zero;  //restart timer
                upPressed = true;
            }

            if ((oldGamePadState.ThumbSticks.Left.Y < 0) & (menuSelectTime > TimeSpan.FromMilliseconds(300)))
            {
                menuSelectTime = TimeSpan.Zero;  //restart timer
                downPressed = true;
            }

            // Only one cue plays even if both directions fire in the same frame. In that case down
            // then up leave the index unchanged: index 2 of 3 goes to 0 and back to 2.
            if (downPressed || upPressed)
            {
                audioComponent.PlayCue("menu_scroll");
            }

            if (downPressed)
            {
                selectedIndex++;
                // Selection wraps around at both ends. With an empty list, the up step sets the
                // index to -1, and after that the down step lands on 0.
                if (selectedIndex == menuItems.Count) selectedIndex = 0;
            }

            if (upPressed)
            {
                selectedIndex--;
                if (selectedIndex == -1) selectedIndex = menuItems.Count - 1;
            }

            // States are saved after the checks so the next frame compares against this one.
            oldKeyboardState = newKeyboardState;
            oldGamePadState = newGamePadState;

            base.Update(gameTime);
        }
    }
} //namespace ProjectEarth.Core
