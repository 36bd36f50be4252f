/*
 * Runs the game. Initialize registers an audio component as both a component and a service.
 * LoadContent sets a full-screen 1280×720 back buffer, shares the SpriteBatch as a service, loads
 * textures and fonts, builds the about, start and action scenes as components, and makes the start
 * scene active. Each Update sends keyboard and first-gamepad input to the handler for the active
 * scene, and the handlers switch scenes through ShowScene. Fonts, some textures, level counters
 * and tuning values are public static fields, so code outside this class can read and change them.
 */
using ProjectEarth.Core;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ProjectEarth
{
    public class Game1 : Game
    {
        #region Scenes
        protected HelpScene helpScene;
        protected StartScene startScene;
        public static ActionScene actionScene;
        /// <summary>
        /// The scene now on screen. HandleScenesInput compares it by reference with each scene
        /// field to pick an input handler. ShowScene hides it before replacing it, so it must be
        /// set before the first scene switch.
        /// </summary>
        protected GameScene activeScene;
        protected AboutScene aboutScene;
        #endregion

        #region Fields


        protected Texture2D aboutTexture_rus;
        protected Texture2D aboutTexture_eng;
        protected Texture2D startBackgroundTexture;
        protected Texture2D startElementsTexture;
        protected Texture2D actionElementsTexture;
        protected Texture2D actionBackgroundTexture;
        protected Texture2D actionStarsTexture;
        protected Texture2D actionPlanetsTexture;
        protected Texture2D actionNebulasTexture;
        protected Texture2D actionBulletsTexture;
        protected Texture2D actionEnemyAnimationsTexture;
        protected Texture2D actionExplosionTexture;
        protected Texture2D actionPowerUpsTexture;
        public static Texture2D collTexture;
        public static Texture2D gameOverTexture;


        private SpriteBatch spriteBatch;


        private readonly GraphicsDeviceManager graphics;

        private AudioComponent audioComponent;

        #endregion


        // Фонты


        public static SpriteFont
            smallFont,
            largeFont,
            scoreFont,
            textFont,
            scoreBigFont,
            gameOverFont;

        // Нужно для корректного определения кнопки Enter
        protected KeyboardState oldKeyboardState;
        /// <summary>
        /// Button and key states from the last input check. A press counts only when the previous
        /// state is down and the current state is up.
        /// </summary>
        protected GamePadState oldGamePadState;

        // Нужно для проверки русского шрифта
        public static bool russian = false;


        public static int gameLevel = 0;
        public static bool levelStart = false;
        public static int levelEnemyKills = 0;
        public static int totalEnemyKills = 0;
        public static int phaseEnemyKills = 0;
        public static int levelPhase = 0;
        public static int needPhaseEnemyKills = 0;

        public static int MeteorRespaun= 1000;
        public static int weaponPower = 5;
        public static int addBulletTime = 300;
        public static int addSecondWeaponTime = 500;
        public static int bulletType = 1;
        public static bool addPlanet = true;
        public static bool addNebula = true;

        /// <summary>
        /// Defaults that LoadContent overwrites with the back buffer size once the graphics
        /// settings are applied.
        /// </summary>
        public static int gameWidth = 1280, gameHeight = 720;
        // The play field: the screen less the 256 px HUD panel on the right.
        public const int SCREEN_WIDTH = 1024, SCREEN_HEIGHT = 720;
        public static int gamepadSpeed = 5;
        public static int secondWeaponType = 0;
        public static bool rocketWayLeft = true;
        public static bool playerBulletWayLeft = true;
        public static int secondWeaponCol = 10;
        public static int showShield = 0;
        public static int showShieldTime = 10;

        public static TimeSpan survivalTimer = TimeSpan.Zero;
        public static bool survival = true;
        public static int hiScore = 500, hiMinutes = 2, hiSeconds = 34;

        public Game1()
        {
            
                    // The GraphicsDeviceManager is created in the constructor so that the graphics
                    // device is ready by the time Initialize and LoadContent run. The content root
                    // makes load paths such as "textures/GameOver" resolve under the Content
                    // folder.
                    graphics = new GraphicsDeviceManager(this);
                    Content.RootDirectory = "Content";
            
             
        }


        protected override void Initialize()
        {
            


            audioComponent = new AudioComponent(this);
            Components.Add(audioComponent);
            // The audio component is registered before base.Initialize. The base call initializes
            // the added components and then calls LoadContent, so the component and the service
            // already exist when content loading starts.
            Services.AddService(typeof(AudioComponent), audioComponent);

            base.Initialize();
        }

        protected override void LoadContent()
        {
           
            
            
            graphics.IsFullScreen = true;
            // Разбираемся с размерами игрового поля
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferredBackBufferFormat = Microsoft.Xna.Framework.Graphics.SurfaceFormat.Color;

            // The preferred size and format take effect only after ApplyChanges, and then the
            // static size fields are copied from the buffer size.
            graphics.ApplyChanges();
            Game1.gameWidth = graphics.PreferredBackBufferWidth;
            Game1.gameHeight = graphics.PreferredBackBufferHeight;

            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Shared as a service so that other components can get the same batch that Draw begins
            // and ends.
            Services.AddService(typeof(SpriteBatch), spriteBatch);

            // Загружем ресурсы        
            collTexture = Content.Load<Texture2D>("textures/CollTexture");
            gameOverTexture = Content.Load<Texture2D>("textures/GameOver");
            gameOverFont = Content.Load<SpriteFont>("fonts/gameOver");

            // О игре
            aboutTexture_rus = Content.Load<Texture2D>("textures/about_rus");
            aboutTexture_eng = Content.Load<Texture2D>("textures/about_eng");
            // The about scene receives both language textures.
            aboutScene = new AboutScene(this, ref aboutTexture_rus, ref aboutTexture_eng);
            Components.Add(aboutScene);

            // Стартовый экран
            smallFont = Content.Load<SpriteFont>("fonts/menuSmall");
            largeFont = Content.Load<SpriteFont>("fonts/menuLarge");
            startBackgroundTexture = Content.Load<Texture2D>("textures/startbackground");
            startElementsTexture = Content.Load<Texture2D>("textures/startSceneElements");
            startScene = new StartScene(this, smallFont, largeFont, startBackgroundTexture, startElementsTexture);
            Components.Add(startScene);

            // Игра
            actionElementsTexture = Content.Load<Texture2D>("textures/GameObjects");
            actionBackgroundTexture = Content.Load<Texture2D>("textures/ActionFon");
            actionStarsTexture = Content.Load<Texture2D>("textures/starsfon");
            actionPlanetsTexture = Content.Load<Texture2D>("textures/PlanetsTexture");
            actionNebulasTexture = Content.Load<Texture2D>("textures/NebulasTexture");
            actionBulletsTexture = Content.Load<Texture2D>("textures/BulletsTexture");
            actionEnemyAnimationsTexture = Content.Load<Texture2D>("textures/EnemyAnimations");
            actionExplosionTexture = Content.Load<Texture2D>("textures/ExplosionTexture");
            actionPowerUpsTexture = Content.Load<Texture2D>("textures/PowerUps");

            scoreFont = Content.Load<SpriteFont>("fonts/score");
            scoreBigFont = Content.Load<SpriteFont>("fonts/scoreBig");
            textFont = Content.Load<SpriteFont>("fonts/text");

            actionScene = new ActionScene(this, actionElementsTexture, actionBackgroundTexture, actionStarsTexture, actionPlanetsTexture,
                actionBulletsTexture, actionEnemyAnimationsTexture, actionExplosionTexture, actionNebulasTexture, actionPowerUpsTexture,
                scoreFont, textFont, scoreBigFont);
            Components.Add(actionScene);


            // Показываем экран startScene
            startScene.Show();
            // The start scene is shown and made active here, which gives ShowScene a scene to hide
            // on the first switch.
            activeScene = startScene;
        }

        protected override void UnloadContent()
        {
            aboutTexture_eng.Dispose();
            aboutTexture_rus.Dispose();
            startBackgroundTexture.Dispose();
            startElementsTexture.Dispose();
            actionElementsTexture.Dispose();
            actionBackgroundTexture.Dispose();
            actionStarsTexture.Dispose();
            actionPlanetsTexture.Dispose();
            actionBulletsTexture.Dispose();
            actionEnemyAnimationsTexture.Dispose();
            actionExplosionTexture.Dispose();
            actionPowerUpsTexture.Dispose();
            spriteBatch.Dispose();

            startScene.Dispose();
            actionScene.Dispose();
            activeScene.Dispose();
            aboutScene.Dispose();

            audioComponent.Dispose();
        }

        protected override void Update(GameTime gameTime)
        {
            // Если мы на экране старта или на экране инфы, то проверяем, нажат ли enter или Start
            HandleScenesInput();

            base.Update(gameTime);
        }


        // Если мы на экране старта или на экране инфы, то проверяем, нажат ли enter или Start
        private void HandleScenesInput()
        {
            if (activeScene == startScene)
                HandleStartSceneInput();
            else if (activeScene == aboutScene)
            {
                // Enter or Start on the about screen returns to the start menu.
                if (CheckEnterStart()) ShowScene(startScene); // Если мы на экране информации, то enter или Start вернет нас обратно
            }
            else if (activeScene == actionScene)
                HandleActionInput();
        }

        // Проверяем, нажат ли enter или Start
        private bool CheckEnterStart()
        {
            GamePadState theGamePadState = GamePad.GetState(PlayerIndex.One);
            KeyboardState theKeyboardState = Keyboard.GetState();

            // A key counts as pressed when it is released. If Enter is held down for frames 1 to 3
            // and let go on frame 4, only the check on frame 4 returns true. The stored states are
            // then updated, so each release is reported once.
            bool keyPressed = oldKeyboardState.IsKeyDown(Keys.Enter) && theKeyboardState.IsKeyUp(Keys.Enter);
            keyPressed |= oldGamePadState.Buttons.Start == ButtonState.Pressed && theGamePadState.Buttons.Start == ButtonState.Released;

            oldKeyboardState = theKeyboardState;
            oldGamePadState = theGamePadState;

            return keyPressed;
        }

        private void HandleStartSceneInput()
        {
            if (CheckEnterStart())
            {
                // The select sound plays before the menu index is checked, so an index outside 0
                // to 2 still plays the sound but changes no scene.
                audioComponent.PlayCue("menu_select3");

                switch (startScene.SelectedMenuIndex)
                {
                    case 0: // Играть
                        ShowScene(actionScene);
                        break;
                    case 1: // Об игре
                        ShowScene(aboutScene);
                        break;
                    case 2: // Выход
                        Exit();
                        break;
                }
            }
        }

        private void HandleActionInput()
        {
            GamePadState theGamePadState = GamePad.GetState(PlayerIndex.One);
            KeyboardState theKeyboardState = Keyboard.GetState();

            // This method keeps the same previous states that CheckEnterStart uses, so only one of
            // them may run per frame. Otherwise the second call would see no change and miss the
            // release.
            bool backPressed = oldKeyboardState.IsKeyDown(Keys.Escape) && theKeyboardState.IsKeyUp(Keys.Escape);
            backPressed |= oldGamePadState.Buttons.Back == ButtonState.Pressed && theGamePadState.Buttons.Back == ButtonState.Released;

            bool enterKeyPressed = oldKeyboardState.IsKeyDown(Keys.Enter) && theKeyboardState.IsKeyUp(Keys.Enter);
            enterKeyPressed |= oldGamePadState.Buttons.Start == ButtonState.Pressed && theGamePadState.Buttons.Start == ButtonState.Released;

            oldKeyboardState = theKeyboardState;
            oldGamePadState = theGamePadState;

            if (enterKeyPressed)
            {
                // After game over, Enter or Start goes back to the start menu. During play it
                // toggles pause and plays a sound instead.
                if (actionScene.GameOver) ShowScene(startScene);
                else
                {
                    audioComponent.PlayCue("menu_back");
                    actionScene.Paused = actionScene.Paused == true ? false : true;
                }
            }

            // This is checked after Enter, so if both are released in the same frame the pause
            // state toggles first and then the start scene is shown.
            if (backPressed)
            {
                ShowScene(startScene);
            }
        }

        protected void ShowScene(GameScene scene)
        {
            // The old scene is hidden before the new one is shown. Passing the scene that is
            // already active hides it and shows it again.
            activeScene.Hide();
            activeScene = scene;
            scene.Show();
        }

        /// <summary>
        /// Общая функция рисования
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // All components draw inside one Begin/End pair on the shared batch.
            spriteBatch.Begin();
            
            base.Draw(gameTime);

            spriteBatch.End();
        }
    }
}
