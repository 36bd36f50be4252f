/*
 * xUnit tests that each drive one job of the game from start to finish: GameHost.Play hands every
 * test a new TestGame whose first frame has already run. Tests then feed keys with Press and Hold,
 * mouse buttons through xdotool, and timed frames with Step. They assert on the scenes, on private
 * fields read by reflection, and on static state in Game1 and the managers. That static state
 * (survival, levelPhase, bulletType, the enemy and bullet lists) outlives each game, so tests
 * clear lists and set values before they measure. Most gameplay tests call NewGame first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ProjectEarth.Core;
using Xunit;

namespace ProjectEarth.Tests
{
    /// <summary>One short test a job of the game, each through a new game as Program starts it.</summary>
    public class JobTests
    {
        [Fact]
        public void StartShowsTheMenuAndHidesTheOtherScenes()
        {
            GameHost.Play(game =>
            {
                // Right after the first frame, the menu scene is expected to be the active one.
                Assert.Same(game.Start, game.Active);
                Assert.True(game.Start.Visible && game.Start.Enabled);
                Assert.False(game.Action.Visible || game.About.Visible);
                // Single throws if the start scene holds zero or several TextMenuComponents;
                // menuItems is read by name, so renaming that private field breaks this test.
                var menu = game.Start.Components.OfType<TextMenuComponent>().Single();
                Assert.Equal(new[] { "New game", "About", "Quit" }, TestGame.Field<List<string>>(menu, "menuItems"));
            });
        }

        [Fact]
        public void DownAndUpMoveTheSelectionAndWrapAround()
        {
            GameHost.Play(game =>
            {
                // Selection starts at 0: three Downs give 1, 2, then wrap to 0, and one Up from 0
                // wraps to the last index, 2.
                var seen = new List<int>();
                for (int i = 0; i < 3; i++)
                {
                    game.Press(Keys.Down);
                    seen.Add(game.Start.SelectedMenuIndex);
                }
                game.Press(Keys.Up);
                seen.Add(game.Start.SelectedMenuIndex);
                Assert.Equal(new[] { 1, 2, 0, 2 }, seen);
            });
        }

        [Fact]
        public void EnterOnAboutShowsItAndEnterThereReturnsToTheMenu()
        {
            GameHost.Play(game =>
            {
                // Down moves the selection from New game (0) to About (1).
                game.Press(Keys.Down);
                game.Press(Keys.Enter);
                Assert.Same(game.About, game.Active);
                Assert.True(game.About.Visible && !game.Start.Visible);
                // Drawing once while About is shown makes the test fail if its Draw throws.
                game.DrawFrame();
                game.Press(Keys.Enter);
                Assert.Same(game.Start, game.Active);
                Assert.False(game.About.Visible);
            });
        }

        [Fact]
        public void EnterOnQuitEndsTheGame()
        {
            GameHost.Play(game =>
            {
                // Up from index 0 wraps to Quit, the last entry.
                game.Press(Keys.Up);
                game.Press(Keys.Enter);
                // An extra frame lets the exit request raise Exiting; TestGame's handler cancels
                // it and sets QuitAsked, so the shared test thread keeps running.
                game.RunOneFrame();
                Assert.True(game.QuitAsked);
            });
        }

        [Fact]
        public void NewGameShowsSurvivalSpawnsEnemiesAndTheClockMovesThePhase()
        {
            GameHost.Play(game =>
            {
                // GameHost sets survival to true before every game, so New game opens survival
                // mode with the SURVIVAL title.
                game.Press(Keys.Enter);
                Assert.Same(game.Action, game.Active);
                Assert.True(game.Action.Visible && !game.Start.Visible);
                Assert.Equal("SURVIVAL", TestGame.Field<string>(game.Action, "tempString"));
                Assert.Equal(0, Game1.levelPhase);
                game.DrawFrame();
                // A single 4100 ms step lets the title run out and is expected to move the phase
                // from 0 to 1.
                game.Step(4100);
                Assert.Equal(1, Game1.levelPhase);
                game.Step(100, 3);
                Assert.NotEmpty(EnemysManager.enemys);
                // The clock is set just short of a whole second, so the next 100 ms step crosses
                // it: 29.95 + 0.1 = 30.05 s, where phase 2 is expected.
                Game1.survivalTimer = TimeSpan.FromSeconds(29.95);
                game.Step(100);
                Assert.Equal(2, Game1.levelPhase);
                // Two jumps, 46.5 to 46.6 s and then 60.95 to 61.05 s, are expected to leave the
                // game in phase 3.
                Game1.survivalTimer = TimeSpan.FromSeconds(46.5);
                game.Step(100);
                Game1.survivalTimer = TimeSpan.FromSeconds(60.95);
                game.Step(100);
                Assert.Equal(3, Game1.levelPhase);
                game.DrawFrame();
            });
        }

        [Fact]
        public void LeftAndRightSteerTheShipInsideThePlayField()
        {
            GameHost.Play(game =>
            {
                game.NewGame();
                // Ten frames of Left move 50 px, so 5 px a frame; 200 more frames would pass 1000
                // px, but X stops at 0.
                float start = game.Player.Position.X;
                game.Hold(Keys.Left);
                game.Step(times: 10);
                Assert.Equal(start - 50, game.Player.Position.X);
                game.Step(times: 200);
                Assert.Equal(0, game.Player.Position.X);
                game.Hold(Keys.Right);
                // 300 frames of Right cover 1500 px, enough to reach the right limit, SCREEN_WIDTH
                // - 60.
                game.Step(times: 300);
                Assert.Equal(Game1.SCREEN_WIDTH - 60, game.Player.Position.X);
                // Releases every key so nothing stays held for later frames of this game.
                game.Hold();
            });
        }

        [Fact]
        public void ShotsFireByGunLevelAndKillsScoreByKind()
        {
            GameHost.Play(game =>
            {
                game.NewGame();
                for (int level = 1; level <= 3; level++)
                {
                    // The list is cleared each pass so the count holds only this shot: one 400 ms
                    // frame with the left button (1) down is expected to fire as many bullets as
                    // the gun level.
                    BulletsManager.bullets.Clear();
                    Game1.bulletType = level;
                    TestGame.Mouse(1, true);
                    game.Step(400);
                    TestGame.Mouse(1, false);
                    game.Step();
                    Assert.Equal(level, BulletsManager.bullets.Count);
                }
                // Enemies are cleared so score and kill counts come only from the two spawned
                // here.
                EnemysManager.enemys.Clear();
                int score = game.Player.Score;
                Enemy ship = game.Spawn(1, 500, 200), saucer = game.Spawn(2, 200, 200);
                game.Shoot(ship);
                // One bullet takes weaponPower from the kind 1 enemy's life of 30.
                Assert.Equal(30 - Game1.weaponPower, ship.EnemyLive);
                // With life set to 5, one bullet each is expected to kill both: 10 points for kind
                // 1 plus 15 for kind 2.
                ship.EnemyLive = 5;
                saucer.EnemyLive = 5;
                game.Shoot(ship, saucer);
                Assert.Equal(score + 10 + 15, game.Player.Score);
                Assert.Equal(2, Game1.phaseEnemyKills);
                Assert.False(ship.OnScene() || saucer.OnScene());
            });
        }

        [Fact]
        public void EnemyShotsAndCollisionsHitTheShip()
        {
            GameHost.Play(game =>
            {
                game.NewGame();
                EnemysManager.enemys.Clear();
                var player = game.Player;
                foreach (int type in new[] { 1, 2 })
                {
                    // For enemy shot types 1 and 2, each hit costs 10. From 14 shields: 14 → 4,
                    // then 4 → 0 with the 6 left over taken from power (50 → 44), then 44 → 34
                    // from power alone.
                    player.Shields = 14;
                    player.Power = 50;
                    game.ShootAtShip(type);
                    Assert.Equal((4, 50), (player.Shields, player.Power));
                    game.ShootAtShip(type);
                    Assert.Equal((0, 44), (player.Shields, player.Power));
                    game.ShootAtShip(type);
                    Assert.Equal((0, 34), (player.Shields, player.Power));
                }
                player.Shields = 40;
                // A type 3 shot leaves the 40 shields alone and takes 20 from power, 34 → 14.
                game.ShootAtShip(3);
                Assert.Equal((40, 14), (player.Shields, player.Power));

                player.Power = 90;
                player.Score = 200;
                Game1.bulletType = 3;
                Game1.secondWeaponType = 2;
                // The enemy is placed 30 px right and 50 px down from the ship so it overlaps the
                // ship's hit box on the next frame.
                Enemy enemy = game.Spawn(1, (int)player.Position.X + 30, (int)player.Position.Y + 50);
                game.Step();
                // The collision is expected to cost 30 power (90 → 60) and 50 score (200 → 150),
                // drop the gun from 3 to 2, clear the second weapon, and remove the enemy.
                Assert.Equal((60, 150, 2, 0), (player.Power, player.Score, Game1.bulletType, Game1.secondWeaponType));
                Assert.DoesNotContain(enemy, EnemysManager.enemys);
            });
        }

        [Fact]
        public void EachPowerUpDoesItsPartAndScores100()
        {
            GameHost.Play(game =>
            {
                game.NewGame();
                EnemysManager.enemys.Clear();
                var player = game.Player;
                player.Score = 0;
                player.Power = 85;
                player.Shields = 85;
                Game1.secondWeaponCol = 95;
                Game1.bulletType = 2;
                // Five pickups at 100 each give 500. Power and shields both end at 99 from 85, the
                // gun rises from 2 to 3, and the rocket count ends at 99 from 95.
                foreach (int type in new[] { 1, 1, 2, 3, 4 })
                    game.PickUp(type);
                Assert.Equal((3, 1, 99), (Game1.bulletType, Game1.secondWeaponType, Game1.secondWeaponCol));
                Assert.Equal((99, 99, 500), (player.Power, player.Shields, player.Score));
            });
        }

        [Fact]
        public void TheSecondWeaponFiresRocketsAfterItsPowerUp()
        {
            GameHost.Play(game =>
            {
                game.NewGame();
                EnemysManager.enemys.Clear();
                // From a fresh game, one type 2 pickup gives second weapon 1 with 10 rockets, and
                // after a draw the score panel is expected to show it through the rectangle (0,
                // 66, 86, 66).
                game.PickUp(2);
                Assert.Equal((1, 10), (Game1.secondWeaponType, Game1.secondWeaponCol));
                game.DrawFrame();
                Assert.Equal(new Rectangle(0, 66, 86, 66), TestGame.Field<Rectangle>(TestGame.Field<Score>(game.Action, "scorePlayer1"), "secondWeaponRec"));

                BulletsManager.bullets.Clear();
                // Button 3 is the right button; one 1100 ms frame holding it is expected to fire
                // exactly one rocket (type 2), taking the count from 10 to 9.
                TestGame.Mouse(3, true);
                game.Step(1100);
                TestGame.Mouse(3, false);
                Bullet rocket = Assert.Single(BulletsManager.bullets);
                Assert.Equal((2, 9), (rocket.BulletType, Game1.secondWeaponCol));
                Vector2 fired = rocket.Position;
                // Over 17 frames the rocket moves 51 px left, 3 px a frame, with Y fixed; two more
                // frames leave X and move Y up 5.
                game.Step(times: 17);
                Assert.Equal((fired.X - 51, fired.Y), (rocket.Position.X, rocket.Position.Y));
                game.Step(times: 2);
                Assert.Equal((fired.X - 51, fired.Y - 5), (rocket.Position.X, rocket.Position.Y));
            });
        }

        [Fact]
        public void EnterPausesAndResumesAndEscapeReturnsToTheMenu()
        {
            GameHost.Play(game =>
            {
                game.NewGame();
                // Enter during play pauses the scene; a 1 s step and a draw while paused must
                // leave the survival clock where it was.
                game.Press(Keys.Enter);
                Assert.True(game.Action.Paused);
                TimeSpan clock = Game1.survivalTimer;
                game.Step(1000);
                game.DrawFrame();
                Assert.Equal(clock, Game1.survivalTimer);
                game.Press(Keys.Enter);
                Assert.False(game.Action.Paused);
                game.Step(1000);
                Assert.True(Game1.survivalTimer > clock);
                // Escape from a running game is expected to return to the menu and hide the action
                // scene.
                game.Press(Keys.Escape);
                Assert.Same(game.Start, game.Active);
                Assert.False(game.Action.Visible);
            });
        }

        [Fact]
        public void NoPowerEndsTheGameAndEnterReturnsToTheMenuForAFreshStart()
        {
            GameHost.Play(game =>
            {
                // Campaign mode; phase 20 is set and LevelManager called directly, skipping the
                // earlier phases.
                Game1.survival = false;
                game.NewGame();
                Game1.levelPhase = 20;
                game.Action.LevelManager();
                game.Player.Score = 300;
                game.Player.Power = 0;
                // With power at 0, one frame is expected to end the game and hide the ship.
                game.Step();
                Assert.True(game.Action.GameOver);
                Assert.False(game.Player.Visible);
                game.DrawFrame();
                game.Press(Keys.Enter);
                Assert.Same(game.Start, game.Active);
                // Survival mode is switched back on so Enter on the menu starts a new survival
                // game.
                Game1.survival = true;
                game.Press(Keys.Enter);
                Assert.False(game.Action.GameOver);
                // A fresh start is expected to restore 99 power and shields, zero the score, and
                // set level 51, phase 0.
                Assert.Equal((99, 99, 0), (game.Player.Power, game.Player.Shields, game.Player.Score));
                Assert.Equal((51, 0), (Game1.gameLevel, Game1.levelPhase));
                // The boss fight ended with the game it was in: a collision costs 30, not all power.
                game.Spawn(1, (int)game.Player.Position.X + 30, (int)game.Player.Position.Y + 50);
                game.Step();
                // 99 - 30 = 69: one collision takes 30.
                Assert.Equal(69, game.Player.Power);
            });
        }

        [Fact]
        public void TheCampaignRunsItsPhasesToTheBossAndEndsWithItsKill()
        {
            GameHost.Play(game =>
            {
                Game1.survival = false;
                // In campaign mode New game shows the Level 1 title and sets gameLevel to 1.
                game.Press(Keys.Enter);
                Assert.Equal("Level 1", TestGame.Field<string>(game.Action, "tempString"));
                Assert.Equal(1, Game1.gameLevel);
                game.Step(4100);
                var phases = new List<int> { Game1.levelPhase };
                for (int i = 0; i < 3; i++)
                {
                    // Meeting the kill target each frame is expected to move the phase 1 → 3 → 5 →
                    // 21, where the DANGER title shows.
                    Game1.phaseEnemyKills = Game1.needPhaseEnemyKills;
                    game.Step();
                    phases.Add(Game1.levelPhase);
                }
                Assert.Equal(new[] { 1, 3, 5, 21 }, phases);
                Assert.Equal("DANGER!!!", TestGame.Field<string>(game.Action, "tempString"));
                // Exactly one enemy carries own number 50; the later steps treat it as the boss.
                Enemy boss = Assert.Single(EnemysManager.enemys, e => e.EnemyOwnNumber == 50);
                // About 10 s after the boss appears, the phase is expected to move from 21 to 22.
                game.Step(10100);
                Assert.Equal(22, Game1.levelPhase);

                // All other enemies go and power is topped up, so the only change the next frame
                // makes is the boss kill: 1000 points, level 2, phase 0, boss battle off.
                EnemysManager.enemys.RemoveAll(e => e != boss);
                game.Player.Power = 99;
                int score = game.Player.Score;
                boss.EnemyLive = 1;
                game.Shoot(boss);
                Assert.Equal(score + 1000, game.Player.Score);
                Assert.Equal((2, 0), (Game1.gameLevel, Game1.levelPhase));
                Assert.False(TestGame.Field<bool>(game.Action, "bossbattle"));
            });
        }

        [Fact]
        public void EveryCueTheCodeNamesPlays()
        {
            GameHost.Play(game =>
            {
                var audio = (AudioComponent)game.Services.GetService(typeof(AudioComponent));
                foreach (string name in new[] { "menu_scroll", "menu_select3", "menu_back", "mainmenutrack001",
                    "actiontrack001", "actiontrack002", "actiontrack003", "bosstrack001", "explosion", "powerget" })
                {
                    // Each named cue must resolve and actually start playing; it is stopped at
                    // once before the same name goes through PlayCue.
                    Cue cue = audio.GetCue(name);
                    cue.Play();
                    Assert.True(cue.IsPlaying, name);
                    cue.Stop(AudioStopOptions.Immediate);
                    audio.PlayCue(name);
                }
                // A random action cue is expected to be one of the actiontrack cues.
                Assert.StartsWith("actiontrack", audio.GetRandomActionCue().Name);
            });
        }

        [Fact]
        public void HelpSceneDrawsItsBackAndFrontTextures()
        {
            GameHost.Play(game =>
            {
                // Builds a square texture of one solid colour, so any pixel drawn from it has a
                // known value.
                Texture2D Plain(int size, Color color)
                {
                    var texture = new Texture2D(game.GraphicsDevice, size, size);
                    texture.SetData(Enumerable.Repeat(color, size * size).ToArray());
                    return texture;
                }
                // A 4 px red back texture and a 100 px lime front texture, drawn once inside the
                // shared SpriteBatch.
                var help = new HelpScene(game, Plain(4, Color.Red), Plain(100, Color.Lime));
                help.Show();
                var batch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));
                batch.Begin();
                help.Draw(new GameTime());
                batch.End();
                // Back-buffer index is row * 1280 + column. The centre (640, 360) is expected
                // lime; (20, 20) and (560, 360) are expected red. 560 lies outside a centred 100
                // px square spanning x 590 to 689, so the small back texture must cover the
                // screen.
                var pixels = new Color[1280 * 720];
                game.GraphicsDevice.GetBackBufferData(pixels);
                Assert.Equal(Color.Lime, pixels[360 * 1280 + 640]);
                Assert.Equal(Color.Red, pixels[20 * 1280 + 20]);
                Assert.Equal(Color.Red, pixels[360 * 1280 + 560]);
            });
        }
    }
}
