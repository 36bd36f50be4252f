using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using ProjectEarth;
using ProjectEarth.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProjectEarth.Tests
{
    /// <summary>
    /// Runs each test on one thread of its own that owns the GL context, as MonoGame asks, with a
    /// new game whose first frame has run Initialize and LoadContent.
    /// </summary>
    public static class GameHost
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static readonly List<TestGame> games = new List<TestGame>();

        static GameHost()
        {
            new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
        }

        private static bool MouseReadsWhereItWarps()
        {
            Mouse.SetPosition(Game1.gameWidth / 2, Game1.gameHeight / 2);
            return Mouse.GetState().X == Game1.gameWidth / 2;
        }

        public static void Play(Action<TestGame> test)
        {
            ExceptionDispatchInfo failure = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    Game1.survival = true;
                    // Disposing a game closes OpenAL for the whole process, so each game is kept.
                    var game = new TestGame();
                    games.Add(game);
                    game.RunOneFrame();
                    // With no window manager the full screen window stays where SDL placed it, while
                    // the game reads the mouse as if it were at 0, 0 and draws 1280x720: make it so, as a
                    // desktop does.
                    for (int i = 0; i < 100 && !MouseReadsWhereItWarps(); i++)
                    {
                        Process.Start("xdotool", $"search --pid {Environment.ProcessId} . windowmove %@ 0 0 windowsize %@ 1280 720").WaitForExit();
                        Thread.Sleep(20);
                    }
                    test(game);
                }
                catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); }
                finally { done.Set(); }
            });
            done.Wait();
            failure?.Throw();
        }
    }

    /// <summary>Game1 with its scenes and frame steps in reach of the tests.</summary>
    public class TestGame : Game1
    {
        private static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);
        private TimeSpan total;
        public bool QuitAsked;

        public TestGame()
        {
            Exiting += (sender, args) => { QuitAsked = true; args.Cancel = true; };
        }

        public StartScene Start => startScene;
        public AboutScene About => aboutScene;
        public GameScene Active => activeScene;
        public ActionScene Action => actionScene;
        public Player Player => ActionScene.player1;

        /// <summary>Runs Game1.Update the given number of times, each a step of ms milliseconds.</summary>
        public void Step(double ms = 1000.0 / 60, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                total += TimeSpan.FromMilliseconds(ms);
                Update(new GameTime(total, TimeSpan.FromMilliseconds(ms)));
            }
        }

        public void DrawFrame() => Draw(new GameTime(total, TimeSpan.FromMilliseconds(16)));

        public void Hold(params Keys[] keys) => setKeys.Invoke(null, new object[] { new List<Keys>(keys) });

        /// <summary>Presses and releases a key, one frame each, as the game counts a press on release.</summary>
        public void Press(Keys key)
        {
            Hold(key);
            Step();
            Hold();
            Step();
        }

        /// <summary>Holds or lets go a mouse button on the X server, where the game reads it.</summary>
        public static void Mouse(int button, bool down)
        {
            Process.Start("xdotool", (down ? "mousedown " : "mouseup ") + button).WaitForExit();
        }

        /// <summary>Chooses New game from the menu and lets the level title run out.</summary>
        public void NewGame()
        {
            Press(Keys.Enter);
            Step(4100);
        }

        /// <summary>Adds an enemy of a kind and runs one frame, which gives it its frame and hit box.</summary>
        public Enemy Spawn(int kind, int x, int y)
        {
            ActionScene.enemys.AddNewEnemy(x, y, kind);
            Enemy enemy = EnemysManager.enemys[EnemysManager.enemys.Count - 1];
            Step();
            return enemy;
        }

        /// <summary>Puts a player bullet on each enemy and runs the frame that checks the hits.</summary>
        public void Shoot(params Enemy[] enemies)
        {
            foreach (Enemy enemy in enemies)
                ActionScene.bullets.AddNewBullet((int)enemy.Position.X, (int)enemy.Position.Y, -8, 1);
            Step();
        }

        /// <summary>Puts an enemy shot of a type on the ship and runs the frame that checks the hit.</summary>
        public void ShootAtShip(int type)
        {
            Vector2 at = Player.Position + new Vector2(20, 40);
            ActionScene.enemyBullets.AddNewBullet((int)at.X, (int)at.Y, type, new Vector2(2, 4), at + new Vector2(0, 300));
            Step();
        }

        /// <summary>Drops a power-up of a type 20 px below the ship's top, into its hit box, and runs the frame that picks it up.</summary>
        public void PickUp(int type)
        {
            Field<PowerUpsManager>(Action, "powerUps").AddNewPowerUp(Player.Position + new Vector2(0, 20), type);
            Step();
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }
}
