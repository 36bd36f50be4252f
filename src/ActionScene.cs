/*
 * Runs the gameplay screen: it builds the scrolling backdrop, the player, the enemies, the
 * bullets, the power-ups, the explosions and the score display as child components, then drives
 * the play session frame by frame. Show seeds the session by starting a music cue, calling
 * LevelReset and then LevelManager. LevelManager is a state machine keyed on Game1.gameLevel and
 * Game1.levelPhase that sets spawn, bomb, title and kill-target fields. Update advances phases
 * from three sources: title timers, kill counts reaching Game1.needPhaseEnemyKills, and in
 * survival the elapsed survival time. Update also resolves collisions and ends the game when the
 * player's power reaches zero. Much of the state is shared through static fields here and on
 * Game1, so other classes read and change it too.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ProjectEarth.Core;
using ProjectEarth.Helpers;



namespace ProjectEarth
{
    /// <summary>
    /// Gameplay scene whose child components are updated by base.Update only while the scene is
    /// neither paused nor over. Its static fields are reassigned by every constructed instance, so
    /// they always refer to the most recently built scene's objects.
    /// </summary>
    public class ActionScene : GameScene
    {
        protected SpriteBatch spriteBatch = null;
        protected Texture2D actionTexture, starsTexture, planetsTexture, bulletsTexture, explosionTexture, nebulasTexture, powerUpsTexture;
        /// <summary>
        /// Static and assigned in the constructor, so building another ActionScene replaces the
        /// texture every reader of this field sees.
        /// </summary>
        public static Texture2D enemyAnimationsTexture;
        private AudioComponent audioComponent;


        /// <summary>
        /// Stays null until Show assigns a cue. Show must therefore run before the Paused setter is
        /// used, and before LevelManager reaches level 1 phases 20 or 23, because each of these
        /// calls methods on the cue.
        /// </summary>
        protected Cue backMusic;

        /// <summary>
        /// Static so that other classes can reach the player and the bullet and enemy managers
        /// without holding a scene reference.
        /// </summary>
        public static Player player1;
        protected PowerUpsManager powerUps;
        protected NebulasManager nebulas;
        public static BulletsManager bullets;
        protected PlanetsManager planets;
        public static EnemyBulletsManager enemyBullets;
        protected ExplosionsManager explosions;
        public static EnemysManager enemys;
        protected Stars stars;
        protected ImageComponent background;
        protected Score scorePlayer1;

        protected Vector2 pausePosition, gameoverPosition;
        /// <summary>
        /// pauseRect is the source rectangle of the pause image in actionTexture; Show moves its Y
        /// to 148 for the Russian image. gameoverRect is set to 1280x720 by LevelReset.
        /// </summary>
        protected Rectangle pauseRect = new Rectangle(0, 0, 293, 73), gameoverRect;
        protected SpriteFont textFont, scoreFont, scoreBigFont;
        protected bool paused, gameOver;

        protected TimeSpan gameOverTimer = TimeSpan.Zero;
        protected int tempInt;
       
        /// <summary>
        /// One-shot gate for CheckSurvivalTimer. It is armed by LevelReset and by the survival
        /// clock, and it is cleared after each timed phase change, so a change fires only once even
        /// though its whole second spans many frames.
        /// </summary>
        protected bool switchPhase = false;

         /// <summary>
         /// Set by each title phase to X = 500 - 10 * text length and Y = 350, a rough horizontal
         /// centring of the title text.
         /// </summary>
         protected Vector2 levelTextPosition = new Vector2(0, 0);
        protected bool showLevelTitle = false;
        protected TimeSpan elapsedTime = TimeSpan.Zero, levelTitleTime = TimeSpan.Zero, bombCreateTime = TimeSpan.Zero;
        protected string tempString = "temp";
        /// <summary>
        /// Milliseconds the current title stays on screen before CheckLevelTime advances the phase.
        /// </summary>
        protected int showTextTime = 5000;

        /// <summary>
        /// enemyMustShow turns on CheckEnemyTime and startBombRain turns on CheckBombTime. Once
        /// set, each stays on until a phase or LevelReset clears it, so it carries across later
        /// phases.
        /// </summary>
        protected bool enemyMustShow = false, startBombRain = false;
        protected TimeSpan enemyMustShowTime = TimeSpan.Zero;
        /// <summary>
        /// enemyMustShowDelay is the live spawn interval in milliseconds. Phases set it to 10 as a
        /// marker; after the first spawn CheckEnemyTime replaces it with enemyShowDelay.
        /// bombMustCreateDelay works the same way with 1000 as its marker.
        /// </summary>
        protected int enemyMustShowDelay = 500, enemyShowDelay = 500, tempSec, bombCreateDelay = 500, bombMustCreateDelay = 1000;
        /// <summary>
        /// In the campaign this is the exact enemy type to spawn. In survival it is the upper bound
        /// of a random pick from 1 to this value.
        /// </summary>
        protected int enemyType = 1;
        /// <summary>
        /// True only in the campaign boss phase. While it is true, touching any enemy sets power to
        /// 0, and killing an enemy whose EnemyOwnNumber is 50 ends the battle.
        /// </summary>
        protected bool bossbattle = false;
        

        //---------------------------------------
        #region Main Methods

        public ActionScene(Game game, Texture2D theTexture, Texture2D backgroundTexture, Texture2D sTexture, Texture2D pTexture, Texture2D bTexture, Texture2D eTexture, Texture2D exTexture, Texture2D neTexture, Texture2D poTexture, SpriteFont sFont, SpriteFont tFont, SpriteFont sbFont)
            : base(game)
        {
            // Both the AudioComponent and the SpriteBatch are fetched from game.Services, so they
            // must be registered there before this scene is constructed.
            audioComponent = (AudioComponent)game.Services.GetService(typeof(AudioComponent));
            scoreFont = sFont;
            textFont = tFont;
            scoreBigFont = sbFont;
            actionTexture = theTexture;
            planetsTexture = pTexture;
            starsTexture = sTexture;
            bulletsTexture = bTexture;
            enemyAnimationsTexture = eTexture;
            nebulasTexture = neTexture;
            explosionTexture = exTexture;
            powerUpsTexture = poTexture;
            spriteBatch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));
            RandomHelper.GenerateNewRandomGenerator();

            //Hintergrundsterne
            stars = new Stars(game, ref starsTexture, 0, 0);
            // The first of two star layers; the second is built below with a -768 vertical offset.
            // Both stay in Components even though the stars field keeps only the second.
            this.Components.Add(stars);
            // The second star layer starts one star image height (768) above the first.
            stars = new Stars(game, ref starsTexture, 0, -768);
            this.Components.Add(stars);

            // The nebula added here, like the enemy and the explosion added below, sits in a list
            // that LevelReset clears, and Show calls LevelReset before play.
            nebulas = new NebulasManager(game, ref nebulasTexture);
            this.Components.Add(nebulas);
            nebulas.AddNewNebula();

            planets = new PlanetsManager(game, ref planetsTexture);
            this.Components.Add(planets);

            bullets = new BulletsManager(game, ref bulletsTexture);
            this.Components.Add(bullets);

            enemyBullets = new EnemyBulletsManager(game, ref bulletsTexture);
            this.Components.Add(enemyBullets);

            powerUps = new PowerUpsManager(game, ref powerUpsTexture);
            powerUps.Initialize();
            this.Components.Add(powerUps);

            // Initialize is called by hand on the player, the power-ups, the enemies and the
            // explosions before they are added, so each manager is ready before the scene's own
            // Initialize runs.
            player1 = new Player(game, ref actionTexture, PlayerIndex.One, new Rectangle(192, 391, 60, 89));
            player1.Initialize();
            this.Components.Add(player1);

            enemys = new EnemysManager(game, ref enemyAnimationsTexture);
            enemys.Initialize();
            this.Components.Add(enemys);

            enemys.AddNewEnemy(0, 0, 1);

            explosions = new ExplosionsManager(game, ref explosionTexture);
            explosions.Initialize();
            this.Components.Add(explosions);
            explosions.AddNewExplosion(0, 0, 1, 1f);

            background = new ImageComponent(
            game, backgroundTexture, ImageComponent.DrawMode.Stretch);
            this.Components.Add(background);

            // The score display receives the power-up texture and all three fonts. Update copies
            // score, power and shields into it every running frame.
            scorePlayer1 = new Score(game, sFont, tFont, sbFont, Color.Blue, ref poTexture);
            scorePlayer1.Position = new Vector2(0, 0);
            this.Components.Add(scorePlayer1);
        }
        /// <summary>
        /// Public entry used by HandleBulletDamages through Game1.actionScene for the half-scale
        /// (0.5) explosions drawn at bullet hits.
        /// </summary>
        public void createExplosion(int eX, int eY, int eI, float eS)
        {
            explosions.AddNewExplosion(eX, eY, eI, eS);
        }
        public bool GameOver
        {
            get { return gameOver; }
        }

        /// <summary>
        /// Setting this also pauses or resumes backMusic, which must already have been assigned by
        /// Show. While paused, Update skips everything and Draw overlays the pause image.
        /// </summary>
        public bool Paused
        {
            get { return paused; }
            set
            {
                paused = value;

                if (paused)
                {
                    backMusic.Pause();
                }
                else
                {
                    backMusic.Resume();
                }
            }
        }
        /// <summary>
        /// Applies the settings for the current Game1.gameLevel and Game1.levelPhase. Phases that
        /// only change state increment levelPhase and call LevelManager again, so one call can run
        /// through several phases at once. The outer switch has cases only for 0, 1 and 51; any
        /// other level number leaves every field as it is.
        /// </summary>
        public void LevelManager()
        {

            switch (Game1.gameLevel)
            {
                //-----------------------------------
                #region главный уровень переход на уровень кампании или на уровень выживания
                case 0:
                    // Level 0 is only a router: it picks the campaign (1) or survival (51) from
                    // Game1.survival, resets the phase, and recurses to set up phase 0 of that
                    // level.
                    if (!Game1.survival)
                        Game1.gameLevel = 1;
                    else
                        Game1.gameLevel = 51;
                    Game1.levelPhase = 0;
                    LevelManager();
                    break;
                #endregion
                //-----------------------------------


                //---------------------------------
                #region уровень 1
                case 1:



                    // Level 1 runs a title, then waves of types 1, 2 and 3 that each end on a kill
                    // count, then a boss, then the move to the next level number.
                    switch (Game1.levelPhase)
                    {
                        //---------------
                        #region вывод названия уровея
                        case 0:
                            showLevelTitle = true;

                            if (Game1.russian)
                            {
                                tempString = "Уровень 1";
                                // For example, "Level 1" has 7 characters, so X = 500 - 70 = 430.
                                levelTextPosition.X = 500 - tempString.Length * 10;
                                levelTextPosition.Y = 350;
                            }
                            else
                            {
                                tempString = "Level 1";
                                levelTextPosition.X = 500 - tempString.Length * 10;
                                levelTextPosition.Y = 350;
                            }

                            // The title clock restarts here, and CheckLevelTime moves to phase 1
                            // once 4000 ms have passed.
                            levelTitleTime = TimeSpan.Zero;
                            showTextTime = 4000;

                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region простые корабли
                        case 1:

                            // The wave ends when Update sees phaseEnemyKills reach 20. With the
                            // marker delay of 10, the first type-1 enemy appears after about 10 ms
                            // and the rest every 500 ms.
                            enemyMustShow = true;
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = 20;
                            enemyType = 1;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 500;

                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region заглушка
                        case 2:
                            // A bridge phase: it stops spawning, disables the kill target and
                            // falls straight through to phase 3 in the same call.
                            enemyMustShow = false;
                            Game1.phaseEnemyKills = 0;
                            // Update only checks the kill target while it is greater than zero, so
                            // -100 means this phase never ends on kills.
                            Game1.needPhaseEnemyKills = -100;
                            Game1.levelPhase++;
                            LevelManager();
                            break;
                        #endregion
                        //----------------

                        //---------------
                        #region бомбы
                        case 3:

                            enemyMustShow = true;
                            bombCreateTime = TimeSpan.Zero;
                            // Turns on bomb rain together with type-2 spawns. startBombRain is not
                            // cleared by phases 4 to 21, so bombs keep falling through the torpedo
                            // wave and the boss fight.
                            startBombRain = true;
                            enemyType = 2;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 1000;
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = 20;

                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region заглушка
                        case 4:
                            enemyMustShow = false;
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            Game1.levelPhase++;
                            LevelManager();
                            break;
                        #endregion
                        //----------------

                        //---------------
                        #region торпеды
                        case 5:

                            // Type-3 wave: after the first spawn, one enemy every 2000 ms until 30
                            // kills.
                            enemyMustShow = true;
                            enemyType = 3;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 2000;
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = 30;

                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region заглушка
                        case 6:
                            enemyMustShow = false;
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            Game1.levelPhase++;
                            LevelManager();
                            break;
                        #endregion
                        //----------------

                        //---------------
                        #region заглушка
                        case 7:
                            // Phase 7 jumps straight to phase 20, the boss setup.
                            Game1.levelPhase = 20;
                            LevelManager();
                            break;
                        #endregion
                        //----------------

                        //---------------
                        #region смешанный полет
                        case 8:

                            enemyMustShow = true;
                            enemyType = 2;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            // A 200000 ms interval, so after the first spawn the next comes only
                            // after 200 seconds.
                            enemyShowDelay = 200000;
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = 30;


                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region босс
                        case 20:
                            enemyMustShow = false;
                            // Setting both values to 1500 replaces the 1000 marker, so
                            // CheckBombTime keeps a steady 1500 ms bomb interval for the rest of
                            // the level.
                            bombCreateDelay = 1500;
                            bombMustCreateDelay = bombCreateDelay;
                            backMusic.Stop(AudioStopOptions.AsAuthored);
                            // The current cue is stopped before the boss cue replaces it, so the
                            // two tracks do not play at once.
                            backMusic = audioComponent.GetCue("bosstrack001");
                            backMusic.Play();
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            Game1.levelPhase++;
                            LevelManager();
                            break;
                        #endregion
                        //----------------

                        //---------------
                        #region заставка босса
                        case 21:
                            showLevelTitle = true;

                            if (Game1.russian)
                            {
                                tempString = "ОПАСНОСТЬ!!!";
                                levelTextPosition.X = 500 - tempString.Length * 10;
                                levelTextPosition.Y = 350;
                            }
                            else
                            {
                                tempString = "DANGER!!!";
                                levelTextPosition.X = 500 - tempString.Length * 10;
                                levelTextPosition.Y = 350;
                            }

                            levelTitleTime = TimeSpan.Zero;
                            // The warning stays for 10000 ms, then CheckLevelTime moves the phase
                            // to 22.
                            showTextTime = 10000;
                            bossbattle = true;
                            // Spawns the type-50 enemy above the screen, at Y -700. With
                            // bossbattle set, killing it advances the phase in
                            // HandleBulletDamages.
                            enemys.AddNewEnemy(412, -700, 50);
                            break;
                        #endregion
                        //----------------

                        //----------------
                        #region заглушка
                        case 22:
                            // A holding phase. It advances the counter only when the boss is
                            // already dead and does not call LevelManager, so the next phase's
                            // settings run on the next LevelManager call from elsewhere.
                            if (!bossbattle)
                            {
                                Game1.levelPhase++;
                            }
                            break;
                        #endregion
                        //-----------------

                        //----------------
                        #region конец игры
                        case 23:
                            enemyMustShow = false;
                            // Swaps the boss cue back to a random action cue and falls through to
                            // phase 24.
                            backMusic.Stop(AudioStopOptions.AsAuthored);
                            backMusic = audioComponent.GetRandomActionCue();
                            backMusic.Play();
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            Game1.levelPhase++;
                            LevelManager();

                            break;
                        #endregion
                        //---------------

                        case 24:
                            // Moves to the next level number and reenters LevelManager at phase 0.
                            // A number without a case, such as 2, changes nothing.
                            Game1.gameLevel++;
                            Game1.levelPhase = 0;
                            LevelManager();
                            break;


                    }
                    break;

                #endregion
                //--------------------------------


                //---------------------------------
                #region уровень выживания
                case 51:



                    // Survival phases are selected by CheckSurvivalTimer from elapsed time, except
                    // phase 1, which CheckLevelTime reaches after the 4000 ms title. Every phase
                    // disables the kill target.
                    switch (Game1.levelPhase)
                    {
                        //---------------
                        #region вывод названия уровея
                        case 0:
                            showLevelTitle = true;

                            if (Game1.russian)
                            {
                                tempString = "ВЫЖИВАНИЕ";
                                levelTextPosition.X = 500 - tempString.Length * 10;
                                levelTextPosition.Y = 350;
                            }
                            else
                            {
                                tempString = "SURVIVAL";
                                levelTextPosition.X = 500 - tempString.Length * 10;
                                levelTextPosition.Y = 350;
                            }

                            levelTitleTime = TimeSpan.Zero;
                            showTextTime = 4000;

                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region простые корабли
                        case 1:

                            // The only survival phase that turns spawning on. Later phases leave
                            // enemyMustShow true and change only the type bound and the delays.
                            enemyMustShow = true;
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            enemyType = 1;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 500;

                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region бомбы
                        case 2:

                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            // Widens the random pick in EnemyShow to types 1 or 2; phases 3 to 6
                            // widen it in the same way up to type 6.
                            enemyType = 2;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 1000;
                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region торпеды
                        case 3:

                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            enemyType = 3;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 1000;

                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region лазер
                        case 4:

                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            enemyType = 4;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 1000;
                            break;

                        #endregion
                        //---------------

                        //---------------
                        #region куб
                        case 5:

                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            enemyType = 5;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 1000;

                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region крест
                        case 6:

                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            enemyType = 6;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 1000;
                            break;
                        #endregion
                        //----------------

                        //---------------
                        #region смешанный полет и босс
                        case 7:

                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            enemyType = 6;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 1000;
                            // Adds a type-50 enemy without setting bossbattle. In survival it is
                            // therefore scored and counted by the ordinary kill branch (500
                            // points), and touching it costs 30 power rather than all power.
                            enemys.AddNewEnemy(412, -700, 50);


                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region бомбы
                        case 8:

                            // Starts bomb rain. bombMustCreateDelay still holds 1000 from
                            // LevelReset, so the first bomb comes after 1000 ms and the rest every
                            // 500 ms.
                            bombCreateTime = TimeSpan.Zero;
                            startBombRain = true;
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            // Narrows the random pick back to type 1, so only type-1 enemies and
                            // bombs spawn during this phase.
                            enemyType = 1;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 1000;


                            break;
                        #endregion
                        //---------------

                        //---------------
                        #region полет
                        case 9:
                            // Stops the bomb rain that phase 8 started and reopens the pick to all
                            // six types.
                            startBombRain = false;
                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            enemyType = 6;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 1000;
                            break;
                        #endregion
                        //----------------

                        //---------------
                        #region смешанный полет с боссом
                        case 10:

                            Game1.phaseEnemyKills = 0;
                            Game1.needPhaseEnemyKills = -100;
                            enemyType = 6;
                            enemyMustShowTime = TimeSpan.Zero;
                            enemyMustShowDelay = 10;
                            enemyShowDelay = 1000;
                            enemys.AddNewEnemy(412, -700, 50);


                            break;
                            #endregion
                            //---------------

                    }
                    break;

                #endregion
                //--------------------------------

            }
        }
        /// <summary>
        /// Starts a new session. The cue is assigned before LevelManager runs, because later phases
        /// stop and replace backMusic.
        /// </summary>
        public override void Show()
        {
            backMusic = audioComponent.GetRandomActionCue();
            backMusic.Play();
            LevelReset();
            paused = false;
            if (!Game1.russian)
            {
                // The pause image is centred and then shifted by -128 and -35. On a 1280x720
                // screen, for example, X = (1280 - 293) / 2 - 128 = 365 and Y = (720 - 73) / 2 -
                // 35 = 288, using integer division.
                pausePosition.X = (Game1.gameWidth - pauseRect.Width) / 2-128;
                pausePosition.Y = (Game1.gameHeight - pauseRect.Height) / 2-35;
                gameOver = false;
            }else
            {
                pausePosition.X = (Game1.gameWidth - pauseRect.Width) / 2-128;
                pausePosition.Y = (Game1.gameHeight - pauseRect.Height) / 2-35;
                gameOver = false;
            }

            if (!Game1.russian)
            {
                // Picks the English or Russian pause image from the same texture. Both rectangles
                // are 293x73, so the position computed above suits either one.
                pauseRect = new Rectangle(0, 0, 293, 73);
            }
            else
            {
                pauseRect = new Rectangle(0, 148, 293, 73);
            }

            // The player is reset after LevelReset and before LevelManager, so phase 0 starts with
            // fresh player state.
            player1.Reset();
            LevelManager();
            base.Show();
        }
        /// <summary>
        /// Returns the session to its starting state: it empties every manager list, zeroes the
        /// Game1 counters and timers, restores the default weapon values, and sets gameLevel 0 so
        /// the next LevelManager call routes by Game1.survival. Show calls it before LevelManager,
        /// and Hide calls it on leaving the scene.
        /// </summary>
        public void LevelReset()
        {
            bullets.AllBullets.Clear();
            enemyBullets.AllEnemyBullets.Clear();
            explosions.AllExplosions.Clear();
            nebulas.AllNebulas.Clear();
            enemys.AllEnemys.Clear();
            planets.AllPlanets.Clear();
            powerUps.AllPowerUps.Clear();
            Game1.gameLevel = 0;
            Game1.levelStart = false;
            Game1.levelEnemyKills = 0;
            Game1.totalEnemyKills = 0;
            Game1.phaseEnemyKills = 0;
            Game1.levelPhase = 0;
            // -1 disables the kill-count check in Update until a phase sets a positive target.
            Game1.needPhaseEnemyKills = -1;
            Game1.weaponPower = 10;
            Game1.addBulletTime = 300;
            Game1.addSecondWeaponTime = 1000;
            Game1.bulletType = 1;
            Game1.addPlanet = true;
            Game1.addNebula = true;
            Game1.secondWeaponType = 0;
            Game1.rocketWayLeft = true;
            Game1.playerBulletWayLeft = true;
            Game1.secondWeaponCol = 0;
            // Update only adds to this clock in survival, so in the campaign the game-over TIME
            // line reads 00:00.
            Game1.survivalTimer = TimeSpan.FromMinutes(0);
            gameoverRect = new Rectangle(0, 0, 1280, 720);
            startBombRain = false;
            bombCreateDelay = 500;
            bombMustCreateDelay = 1000;
            bossbattle = false;


            levelTitleTime = TimeSpan.Zero;
            elapsedTime = TimeSpan.Zero;
            showLevelTitle = false;
            tempString = "temp";
            showTextTime = 5000;
            enemyMustShow = false;
            enemyMustShowDelay = 100;
            enemyMustShowTime = TimeSpan.Zero;
            bombCreateTime = TimeSpan.Zero;
            enemyType = 1;
            // Arms the survival gate, so the first timed change at 30 seconds can fire without
            // waiting for the arming window.
            switchPhase = true;
        }
        /// <summary>
        /// Stops the music and resets the level state, so nothing from this session carries into
        /// the next Show.
        /// </summary>
        public override void Hide()
        {
            backMusic.Stop(AudioStopOptions.AsAuthored);
            LevelReset();
            base.Hide();
        }
        public override void Initialize()
        {
            base.Initialize();
        }
        #endregion



        public void MovePlayer(int dx, int dy)
        {
            player1.Move(dx, dy);


        }

        /// <summary>
        /// Spawns at most one enemy per call. CheckEnemyTime calls it each time the spawn interval
        /// elapses.
        /// </summary>
        public void EnemyShow()
        {
            int newEnemyType = 0;
            if (Game1.survival)
            {
                // In survival nothing spawns while 8 or more enemies are alive. newEnemyType stays
                // 0, which matches no case, so the tick is skipped. GetRandomInt(enemyType)+1 picks
                // any type from 1 to the current enemyType, assuming the helper returns a value
                // from 0 to max-1.
                if (enemys.AllEnemys.Count<8)
                    newEnemyType = RandomHelper.GetRandomInt(enemyType) + 1;
            }
            else
            {
                // In the campaign the phase's enemyType is used as is, with no cap on how many
                // enemies are alive.
                newEnemyType = enemyType;
            }

            switch (newEnemyType)
            {
                case 1:
                    enemys.AddNewEnemy(RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH), -80, 1);
                    // These assignments run after CheckEnemyTime has already copied enemyShowDelay
                    // into the live interval, so the interval a phase runs at is the
                    // enemyShowDelay value that phase set.
                    enemyShowDelay = 500;
                    break;
                case 2:
                    enemys.AddNewEnemy(RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH), -99, 2);
                    enemyShowDelay = 500;
                    break;
                case 3:
                    enemys.AddNewEnemy(RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH), -69, 3);
                    enemyShowDelay = 2000;
                    break;
                case 4:
                    enemys.AddNewEnemy(RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH), -40, 4);
                    enemyShowDelay = 500;
                    break;
                case 5:
                    // Type 5 enters from the side: from the right edge at Game1.gameWidth or from
                    // X -90 on the left, at a random height below 300.
                    int tNum = RandomHelper.GetRandomInt(50);
                    if (tNum <= 25)
                        enemys.AddNewEnemy(Game1.gameWidth, RandomHelper.GetRandomInt(300), 5);
                    else
                        enemys.AddNewEnemy(-90, RandomHelper.GetRandomInt(300), 5);
                    enemyShowDelay = 2000;
                    break;
                case 6:
                    // Adding 50 to GetRandomInt(900) keeps the spawn X at 50 or more.
                    enemys.AddNewEnemy(RandomHelper.GetRandomInt(900) + 50, -60, 6);
                    enemyShowDelay = 2000;
                    break;
            }
        }
        /// <summary>
        /// Moves survival to fixed phases at set elapsed times: phase 2 at 30 s, 3 at 61 s, 4 at
        /// 121 s, 5 at 181 s, 6 at 241 s, 7 at 601 s, 8 at 1201 s, 9 at 1261 s and 10 at 1501 s.
        /// </summary>
        private void CheckSurvivalTimer()
        {
            // tempSec is the seconds component (0 to 59) modulo 20. It falls in 6 to 9 during
            // seconds 6-9, 26-29 and 46-49 of each minute, which rearms the gate before every
            // listed time.
            Math.DivRem(Game1.survivalTimer.Seconds, 20, out  tempSec);
            if (tempSec > 5 & tempSec < 10)
                switchPhase = true;
            // TotalSeconds is cut to a whole number, so each case matches on every frame of that
            // second. Clearing the gate after the first match keeps the change from repeating; for
            // example 61 s has a seconds component of 1, which is outside the arming window.
            switch ((int)(Game1.survivalTimer.TotalSeconds))
            {
                case 30:
                    if (switchPhase)
                    {
                        Game1.levelPhase = 2;
                        LevelManager();
                        switchPhase = false;
                    }
                    break;

                case 61:
                    if (switchPhase)
                    {
                        Game1.levelPhase = 3;
                        LevelManager();
                        switchPhase = false;
                    }
                    break;
                case 121:
                    if (switchPhase)
                    {
                        Game1.levelPhase = 4;
                        LevelManager();
                        switchPhase = false;
                    }
                    break;
                case 181:
                    if (switchPhase)
                    {
                        Game1.levelPhase = 5;
                        LevelManager();
                        switchPhase = false;
                    }
                    break;
                case 241:
                    if (switchPhase)
                    {
                        Game1.levelPhase = 6;
                        LevelManager();
                        switchPhase = false;
                    }
                    break;
                case 601:
                    if (switchPhase)
                    {
                        Game1.levelPhase = 7;
                        LevelManager();
                        switchPhase = false;
                    }
                    break;
                case 1201:
                    if (switchPhase)
                    {
                        Game1.levelPhase = 8;
                        LevelManager();
                        switchPhase = false;
                    }
                    break;
                case 1261:
                    if (switchPhase)
                    {
                        Game1.levelPhase = 9;
                        LevelManager();
                        switchPhase = false;
                    }
                    break;
                case 1501:
                    if (switchPhase)
                    {
                        Game1.levelPhase = 10;
                        LevelManager();
                        switchPhase = false;
                    }
                    break;
            }
        }
        /// <summary>
        /// One frame of play, run only while the scene is neither paused nor over. The timers and
        /// phase checks run first, then collisions, then the HUD copy and the death check, and
        /// finally the child components.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (!paused && !gameOver)
            {

                if (Game1.survival)
                {
                    // The survival clock counts only unpaused, live frames, because the whole
                    // block is skipped otherwise.
                    Game1.survivalTimer += gameTime.ElapsedGameTime;
                    CheckSurvivalTimer();
                }


                if (enemyMustShow == true)
                {
                    CheckEnemyTime(gameTime);
                }
                if (startBombRain == true)
                {
                    CheckBombTime(gameTime);
                }
                if (showLevelTitle)
                {
                    CheckLevelTime(gameTime);
                }
                // For example, with a target of 20, the frame after the 20th kill raises
                // levelPhase and reenters LevelManager. Kills made by HandleBulletDamages in this
                // frame are counted on the next one.
                if (Game1.needPhaseEnemyKills > 0)
                {
                    if (Game1.needPhaseEnemyKills == Game1.phaseEnemyKills || Game1.phaseEnemyKills > Game1.needPhaseEnemyKills)
                    {
                        Game1.levelPhase++;
                        LevelManager();
                    }
                }
                // Contact damage is applied before enemy bullets and before power-ups, and the
                // death check below sees the total of all three.
                HandleDamages();
                HandleBulletDamages();
                HandlePowerUpCollision();
                //Score
                scorePlayer1.Value = player1.Score;
                //Power
                scorePlayer1.Power = player1.Power;
                //Shields
                scorePlayer1.Shields = player1.Shields;

                //Check if the player is dead
                gameOver = player1.Power <= 0;
                // Once gameOver is set, the whole block is skipped on later frames, so the scene
                // stays frozen until Show clears the flag. Visible becomes false here because
                // power is at or below 0.
                if (gameOver)
                {
                    player1.Visible = player1.Power > 0;
                    backMusic.Stop(AudioStopOptions.AsAuthored);
                    gameOverTimer = TimeSpan.Zero;
                }

                // Child components are updated only inside this guard, so a pause or a game over
                // freezes all of them.
                base.Update(gameTime);
            }
        }

        /// <summary>
        /// Applies contact with any enemy. In the boss fight any contact is fatal. Otherwise it
        /// costs 30 power and 50 score, and it drops the weapon one level.
        /// </summary>
        private void HandleDamages()
        {
            if (enemys.CheckForCollisions(player1.GetBounds()))
            {
                if (bossbattle)
                {
                    player1.Power = 0;
                }
                else
                {
                    player1.Power -= 30;
                    player1.Score -= 50;

                    // The primary weapon steps down one level and never goes below 1; for example
                    // 3 becomes 2, while 1 becomes 0 and is set back to 1. The secondary weapon is
                    // removed outright.
                    Game1.bulletType--;
                    Game1.secondWeaponType = 0;
                    if (Game1.bulletType < 1) Game1.bulletType = 1;
                }
            }
            
        }
        /// <summary>
        /// Each frame in which the power-up manager reports a collision with the player's bounds
        /// adds 100 points.
        /// </summary>
        private void HandlePowerUpCollision()
        {
            if (powerUps.CheckForCollisions(player1.GetBounds()))
            {
                player1.Score += 100;
            }
        }
        /// <summary>
        /// Resolves enemy bullets against the player, then every player bullet against every enemy.
        /// It applies damage, scoring, drops, explosions and kill counting, and it advances the
        /// phase when the boss dies.
        /// </summary>
        private void HandleBulletDamages()
        {
            // This iterates the static EnemyBulletsManager.enemyBullets list, the same list that
            // LevelReset clears through AllEnemyBullets. The same applies to the player bullet and
            // enemy loops below.
            foreach (EnemyBullet enemyBullet in EnemyBulletsManager.enemyBullets)
            {
                if (enemyBullet.CheckCollision(player1.GetBounds()))
                {
                    switch (enemyBullet.EnemyBulletType)
                    {
                        case 1:
                            // Shields absorb a 10-point hit first, and any shortfall comes from
                            // power. For example, with 4 shields left, shields become -6, power
                            // loses 6, and shields are set to 0. Bullet types 1 and 2 are handled
                            // the same way.
                            if (player1.Shields > 0)
                            {

                                Game1.showShield = Game1.showShieldTime;

                                player1.Shields -= 10;
                                if (player1.Shields < 0)
                                {
                                    player1.Power -= Math.Abs(player1.Shields);
                                    player1.Shields = 0;
                                }
                            }
                            else
                            {
                                player1.Power -= 10;

                            }
                            enemyBullet.PutinDeathPosition();
                            audioComponent.PlayCue("powerget");
                            break;
                        case 2:
                            if (player1.Shields > 0)
                            {

                                Game1.showShield = Game1.showShieldTime;

                                player1.Shields -= 10;
                                if (player1.Shields < 0)
                                {
                                    player1.Power -= Math.Abs(player1.Shields);
                                    player1.Shields = 0;
                                }
                            }
                            else
                            {
                                player1.Power -= 10;

                            }
                            enemyBullet.PutinDeathPosition();
                            audioComponent.PlayCue("powerget");
                            break;
                        case 3:

                            // Type 3 ignores shields: it costs a flat 20 power and shows a
                            // half-scale explosion at the bullet.
                            player1.Power -= 20;
                            Game1.actionScene.createExplosion((int)(enemyBullet.Position.X - 33), (int)(enemyBullet.Position.Y - 30), 1, 0.50f);
                            enemyBullet.PutinDeathPosition();
                            audioComponent.PlayCue("explosion");

                            break;
                    }
                }
            }
            // Each player bullet is checked against every enemy in turn, and a hit damages the
            // enemy and then sends the bullet to its death position.
            foreach (Bullet playerBullet in BulletsManager.bullets)
            {
                foreach (Enemy enemy in EnemysManager.enemys)
                {
                    if (playerBullet.CheckCollision(enemy.GetBounds()))
                    {
                        switch (playerBullet.BulletType)
                        {
                            case 1:
                                // With the default weaponPower of 10 set by LevelReset, a type-1
                                // bullet removes 10 life and a type-2 bullet removes 30.
                                enemy.EnemyLive = enemy.EnemyLive - Game1.weaponPower;
                                break;
                            case 2:
                                enemy.EnemyLive = enemy.EnemyLive - (Game1.weaponPower + 20);
                                break;
                        }
                        if (enemy.EnemyLive <= 0)
                        {
                            // The boss path runs only while bossbattle is set, so the type-50
                            // enemies spawned in survival take the ordinary branch below.
                            if (bossbattle & enemy.EnemyOwnNumber == 50)
                            {
                                // boss explosion
                                explosions.AddNewExplosion((int)enemy.Position.X - 32, (int)enemy.Position.Y - 40, 1, 1f);
                                explosions.AddNewExplosion((int)enemy.Position.X - 16, (int)enemy.Position.Y - 20, 1, 1f);
                                explosions.AddNewExplosion((int)enemy.Position.X - 32, (int)enemy.Position.Y-0, 1, 1f);
                                explosions.AddNewExplosion((int)enemy.Position.X - 16, (int)enemy.Position.Y - 40, 1, 1f);
                                enemy.PutinDeathPosition();
                                audioComponent.PlayCue("explosion");

                                // The boss gives a flat 1000 points and does not add to
                                // phaseEnemyKills. It ends the battle and advances the phase at
                                // once.
                                player1.Score += 1000;
                                bossbattle = false;
                                Game1.levelPhase++;
                                LevelManager();
                            
                            }
                            else
                            {
                                explosions.AddNewExplosion((int)enemy.Position.X - 32, (int)enemy.Position.Y - 40, 1, 1f);
                                // About a one-in-five chance of dropping a power-up of type 1 to 4
                                // at the enemy's position.
                                if (RandomHelper.GetRandomInt(100) < 20)
                                {
                                    switch (RandomHelper.GetRandomInt(4) + 1)
                                    {
                                        case 1:
                                            powerUps.AddNewPowerUp(enemy.Position, 1);
                                            break;
                                        case 2:
                                            powerUps.AddNewPowerUp(enemy.Position, 2);
                                            break;
                                        case 3:
                                            powerUps.AddNewPowerUp(enemy.Position, 3);
                                            break;
                                        case 4:
                                            powerUps.AddNewPowerUp(enemy.Position, 4);
                                            break;
                                    }
                                }
                                enemy.PutinDeathPosition();
                                audioComponent.PlayCue("explosion");
                                // Points by enemy type. Types 1 and 7 onward get 10, and type 50,
                                // on this path only in survival, gets 500.
                                switch (enemy.EnemyOwnNumber)
                                {
                                    case 1:
                                        player1.Score += 10;
                                        break;
                                    case 2:
                                        player1.Score += 15;
                                        break;
                                    case 3:
                                        player1.Score += 20;
                                        break;
                                    case 4:
                                        player1.Score += 20;
                                        break;
                                    case 5:
                                        player1.Score += 30;
                                        break;
                                    case 6:
                                        player1.Score += 30;
                                        break;
                                    case 50:
                                        player1.Score += 500;
                                        break;
                                    default:
                                        player1.Score += 10;
                                        break;
                                }
                                // This counter is what Update compares against needPhaseEnemyKills
                                // to end a campaign wave.
                                Game1.phaseEnemyKills++;
                            
                            }
                        }
                        // A type-2 bullet shows a small explosion on every hit, whether or not the
                        // enemy died.
                        switch (playerBullet.BulletType)
                        {
                            case 2:
                                Game1.actionScene.createExplosion((int)(playerBullet.Position.X - 33), (int)(playerBullet.Position.Y - 30), 1, 0.50f);
                                break;
                        }
                        playerBullet.PutinDeathPosition();
                    }
                }
            }

        }
        /// <summary>
        /// Counts title time. When it passes showTextTime, the title is hidden and the next phase
        /// is set up.
        /// </summary>
        private void CheckLevelTime(GameTime gameTime)
        {
            levelTitleTime += gameTime.ElapsedGameTime;
            if (levelTitleTime > TimeSpan.FromMilliseconds(showTextTime))
            {
                
                levelTitleTime = TimeSpan.Zero;
                Game1.levelPhase++;
                // The title is hidden before LevelManager runs, so a phase that shows a new title
                // keeps it on screen.
                showLevelTitle = false;
                LevelManager();
            }
        }
        /// <summary>
        /// For example, right after a phase sets the delay to 10, the first spawn comes once more
        /// than 10 ms have built up. The delay then becomes the phase's enemyShowDelay, such as
        /// 500, for every later spawn.
        /// </summary>
        private void CheckEnemyTime(GameTime gameTime)
        {
            enemyMustShowTime += gameTime.ElapsedGameTime;
            if (enemyMustShowTime > TimeSpan.FromMilliseconds(enemyMustShowDelay))
            {
                enemyMustShowTime = TimeSpan.Zero;
                // Only the marker value 10 triggers the switch, so once the interval has been
                // replaced it stays fixed until the next phase writes 10 again.
                if (enemyMustShowDelay == 10) enemyMustShowDelay = enemyShowDelay;
                EnemyShow();
            }
        }
        /// <summary>
        /// Spawns one type-4 enemy just above the screen each time the bomb interval passes. With
        /// LevelReset's values, the first comes after more than 1000 ms and the rest every 500 ms.
        /// </summary>
        private void CheckBombTime(GameTime gameTime)
        {
            bombCreateTime += gameTime.ElapsedGameTime;
            if (bombCreateTime > TimeSpan.FromMilliseconds(bombMustCreateDelay))
            {
                bombCreateTime = TimeSpan.Zero;
                // The same first-tick rule as enemy spawning. bombMustCreateDelay starts at 1000
                // and switches to bombCreateDelay after the first bomb. The boss phase sets its own
                // delay and LevelReset sets 1000 back; a later bomb rain in the same game keeps the
                // delay it switched to.
                if (bombMustCreateDelay == 1000) bombMustCreateDelay = bombCreateDelay;
                enemys.AddNewEnemy(RandomHelper.GetRandomInt(Game1.SCREEN_WIDTH), -40, 4);
            }
        }


        /// <summary>
        /// Draws the child components first, then the overlays: the level title, the pause image
        /// and the game-over screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);


            if (showLevelTitle)
            {
                spriteBatch.DrawString(textFont, tempString, levelTextPosition, Color.WhiteSmoke);
            }

            if (paused)
            {
                spriteBatch.Draw(actionTexture, pausePosition, pauseRect, Color.White);
            }

            if (gameOver)
            {
                // The game-over screen draws the full 1280x720 region of Game1.gameOverTexture
                // from the top-left corner, then the final score and the survival time on top.
                spriteBatch.Draw(Game1.gameOverTexture, new Vector2(0), gameoverRect, Color.White);
                if (Game1.russian)
                {
                    spriteBatch.DrawString(Game1.gameOverFont, "ИГРА ОКОНЧЕНА", new Vector2(880, 70), Color.Goldenrod, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(Game1.gameOverFont, "ВАШ СЧЕТ: " + scorePlayer1.Value, new Vector2(70, 510), Color.Goldenrod, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                    // Minutes and Seconds are components of the TimeSpan, padded to two digits;
                    // for example 125 seconds shows 02:05, and whole hours are not shown.
                    tempString = string.Format("ВРЕМЯ: {0:00}:{1:00}", Game1.survivalTimer.Minutes, Game1.survivalTimer.Seconds);
                    spriteBatch.DrawString(Game1.gameOverFont, tempString, new Vector2(70, 610), Color.Goldenrod, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                }
                else
                {
                    spriteBatch.DrawString(Game1.gameOverFont, "GAME OVER", new Vector2(880, 70), Color.Goldenrod, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(Game1.gameOverFont, "YOUR SCORE: " + scorePlayer1.Value, new Vector2(70, 510), Color.Goldenrod, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                    tempString = string.Format("TIME: {0:00}:{1:00}", Game1.survivalTimer.Minutes, Game1.survivalTimer.Seconds);
                    spriteBatch.DrawString(Game1.scoreFont, "PRESS ENTER or START BUTTON", new Vector2(400, 680), Color.LightSteelBlue);
                    spriteBatch.DrawString(Game1.gameOverFont, tempString, new Vector2(70, 610), Color.Goldenrod, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                }
            }

        }

    }




}
