/*
 * Checks game rules by running a TestGame inside GameHost.Play and asserting on the game's static
 * state: the survival clock and level phase, the shared enemy and explosion lists, and the
 * positions and bounds of single objects. That state lives in static fields of Game1,
 * EnemysManager and ExplosionsManager, so several tests call NewGame or clear a list before
 * acting. The At helper drives the clock by setting the timer just short of a mark and stepping
 * one frame, so a test can reach any second without playing through the level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace ProjectEarth.Tests
{
    /// <summary>The rules that the jobs rest on, related cases together.</summary>
    public class RuleTests
    {
        /// <summary>Sets the survival clock to just before a second and runs the frame that passes it.</summary>
        private static void At(TestGame game, double second)
        {
            // The timer starts 0.05 below the mark so the 100-step frame crosses it: At(61) leaves
            // the timer at 60.95 before the step.
            Game1.survivalTimer = TimeSpan.FromSeconds(second - 0.05);
            game.Step(100);
        }

        [Fact]
        public void TheSurvivalClockMovesEachPhaseOnceAndRearmsBetween()
        {
            GameHost.Play(game =>
            {
                game.NewGame();
                At(game, 30);
                Assert.Equal(2, Game1.levelPhase);
                // The phase is pushed back to 1, then frames pass 30.5 and 61 seconds; the phase
                // stays at 1, so after the 30-second move neither later frame moves it.
                Game1.levelPhase = 1;
                At(game, 30.5);
                At(game, 61);
                Assert.Equal(1, Game1.levelPhase);

                int previous = 1;
                foreach (var (second, phase) in new[] { (61, 3), (121, 4), (181, 5), (241, 6), (601, 7), (1201, 8), (1261, 9), (1501, 10) })
                {
                    // Each mark is approached by a frame 15 seconds before it and one a second
                    // before it. The second-before frame must leave the phase unchanged, and the
                    // frame passing the mark must set the listed phase, which at 61 seconds lifts
                    // it from 1 straight to 3.
                    At(game, second - 15);
                    At(game, second - 1);
                    Assert.Equal(previous, Game1.levelPhase);
                    At(game, second);
                    Assert.Equal(phase, Game1.levelPhase);
                    previous = phase;
                }
                // By the end exactly two kind-50 enemies are in the list.
                Assert.Equal(2, EnemysManager.enemys.Count(e => e.EnemyOwnNumber == 50));
            });
        }

        [Fact]
        public void SurvivalSpawnsNoMoreThanEightEnemiesAndTheCampaignHasNoCap()
        {
            GameHost.Play(game =>
            {
                game.NewGame();
                // The list is emptied so the counts below come only from EnemyShow.
                EnemysManager.enemys.Clear();
                for (int i = 0; i < 8; i++)
                    ActionScene.enemys.AddNewEnemy(100 * i, -80, 1);
                // Eight enemies are queued through AddNewEnemy, and after EnemyShow the shared
                // list holds exactly eight.
                game.Action.EnemyShow();
                Assert.Equal(8, EnemysManager.enemys.Count);
                // With one removed, a second EnemyShow brings the list back to eight and no
                // higher.
                EnemysManager.enemys.RemoveAt(0);
                game.Action.EnemyShow();
                Assert.Equal(8, EnemysManager.enemys.Count);
                // With survival off the same call adds a ninth, so the cap of eight holds only in
                // survival.
                Game1.survival = false;
                game.Action.EnemyShow();
                Assert.Equal(9, EnemysManager.enemys.Count);
            });
        }

        [Fact]
        public void BombRainWaitsASecondForItsFirstBombThenHalfASecondAndKeepsThatDelay()
        {
            GameHost.Play(game =>
            {
                Game1.survival = false;
                game.NewGame();
                var seen = new HashSet<Enemy>();
                var times = new List<int>();
                void Rain(int steps)
                {
                    // Each call sets phase 3 and reruns LevelManager, which restarts the rain;
                    // times are counted in 100-step frames.
                    Game1.levelPhase = 3;
                    game.Action.LevelManager();
                    for (int step = 1; step <= steps; step++)
                    {
                        game.Step(100);
                        game.Player.Power = 99;
                        // seen.Add is true only for an enemy not met before, and Count runs it on
                        // every kind-4 enemy, so a step is recorded only when a new bomb appears.
                        if (EnemysManager.enemys.Where(e => e.EnemyOwnNumber == 4).Count(seen.Add) > 0)
                            times.Add(step * 100);
                    }
                }
                Rain(23);
                Rain(6);
                // The first run sees bombs at 1100, 1700 and 2300, so there is a wait of just over
                // a second and then gaps of 600. The rerun's first bomb comes at 600, not 1100, so
                // the shorter delay carries over.
                Assert.Equal(new[] { 1100, 1700, 2300, 600 }, times);
            });
        }

        [Fact]
        public void EachEnemyKindHasItsOwnHitBoxAroundItsCentre()
        {
            GameHost.Play(game =>
            {
                var texture = ActionScene.enemyAnimationsTexture;
                foreach (var (kind, left, top, width, height) in new[] {
                    (1, 17, 17, 34, 34), (2, 19, 27, 39, 45), (3, 15, 22, 30, 55), (4, 15, 15, 30, 30),
                    (5, 20, 35, 45, 60), (6, 20, 25, 35, 50), (50, 103, 133, 201, 251) })
                {
                    // Each box is Position minus (left, top) with the listed size; kind 1 is 34 by
                    // 34 offset 17 each way, so its centre is the position.
                    var enemy = new Enemy(game, ref texture, 500, 300, kind);
                    enemy.Update(new GameTime());
                    var at = enemy.Position;
                    Assert.Equal(new Rectangle((int)at.X - left, (int)at.Y - top, width, height), enemy.GetBounds());
                }
                // A kind with no listed box, here 7, gets Rectangle.Empty.
                var unknown = new Enemy(game, ref texture, 500, 300, 7);
                unknown.Update(new GameTime());
                Assert.Equal(Rectangle.Empty, unknown.GetBounds());
            });
        }

        [Fact]
        public void AnEnemyShotFollowsTheLineToItsTarget()
        {
            GameHost.Play(game =>
            {
                var texture = ActionScene.enemyAnimationsTexture;
                EnemyBullet Fly(Vector2 from, Vector2 to, int updates)
                {
                    // Every shot uses speed (4, 4), so ten updates cover 40 along the axis it
                    // moves on.
                    var shot = new EnemyBullet(game, ref texture, (int)from.X, (int)from.Y, 2, new Vector2(4, 4), to);
                    for (int i = 0; i < updates; i++)
                        shot.Update(new GameTime());
                    return shot;
                }
                // Far across: X steps by the speed and Y follows the line, one step behind.
                Assert.Equal(new Vector2(140, 36), Fly(new Vector2(100, 0), new Vector2(400, 300), 10).Position);
                // Along a row or a column, near or far: straight on.
                Assert.Equal(new Vector2(60, 50), Fly(new Vector2(100, 50), new Vector2(-100, 50), 10).Position);
                Assert.Equal(new Vector2(140, 50), Fly(new Vector2(100, 50), new Vector2(150, 50), 10).Position);
                // Column shots move by 4 per update as well, down from 50 to 90 or up from 50 to
                // 10.
                Assert.Equal(new Vector2(100, 90), Fly(new Vector2(100, 50), new Vector2(100, 720), 10).Position);
                Assert.Equal(new Vector2(100, 10), Fly(new Vector2(100, 50), new Vector2(100, -100), 10).Position);
                // A falling shot leaves the scene below the screen.
                Assert.False(Fly(new Vector2(100, 700), new Vector2(100, 900), 6).OnScene());
            });
        }

        [Fact]
        public void TheShipMovesOnlyByStepsThatStayInsideThePlayField()
        {
            GameHost.Play(game =>
            {
                var player = game.Player;
                player.Place(5, 300);
                // From x 5 a step of -5 would reach 0 and is dropped whole rather than cut short;
                // -4, reaching 1, is taken.
                player.Move(-5, 0);
                Assert.Equal(new Vector2(5, 300), player.Position);
                player.Move(-4, 0);
                Assert.Equal(new Vector2(1, 300), player.Position);
                // 963 is the largest x reached: 960 plus 3 is taken and the further 1 is refused.
                player.Place(960, 300);
                player.Move(3, 0);
                player.Move(1, 0);
                Assert.Equal(new Vector2(963, 300), player.Position);
                // At the bottom 659 is taken and 664 refused; at the top a step to 0 is refused.
                player.Place(100, 655);
                player.Move(0, 4);
                player.Move(0, 5);
                Assert.Equal(new Vector2(100, 659), player.Position);
                player.Place(100, 3);
                player.Move(0, -3);
                Assert.Equal(new Vector2(100, 3), player.Position);
            });
        }

        [Fact]
        public void AnExplosionEndsAfterItsLastFrameAndItsManagerDropsIt()
        {
            GameHost.Play(game =>
            {
                game.NewGame();
                ExplosionsManager.explosions.Clear();
                game.Action.createExplosion(100, 100, 1, 0.5f);
                Explosion explosion = Assert.Single(ExplosionsManager.explosions);
                // The scene's private explosions field is fetched through TestGame.Field so the
                // manager can be updated directly.
                var manager = TestGame.Field<ExplosionsManager>(game.Action, "explosions");
                // Fifteen updates of 41, 615 in total, leave the animation running and the
                // explosion still listed.
                for (int frame = 1; frame < 16; frame++)
                    manager.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(41)));
                Assert.False(explosion.AnimationEnd);
                Assert.Single(ExplosionsManager.explosions);
                // The sixteenth update, reaching 656, ends the animation, and that same update
                // removes the explosion from the list.
                manager.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(41)));
                Assert.True(explosion.AnimationEnd);
                Assert.Empty(ExplosionsManager.explosions);
            });
        }
    }
}
