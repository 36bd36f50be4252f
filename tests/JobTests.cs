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
                Assert.Same(game.Start, game.Active);
                Assert.True(game.Start.Visible && game.Start.Enabled);
                Assert.False(game.Action.Visible || game.About.Visible);
                var menu = game.Start.Components.OfType<TextMenuComponent>().Single();
                Assert.Equal(new[] { "New game", "About", "Quit" }, TestGame.Field<List<string>>(menu, "menuItems"));
            });
        }

        [Fact]
        public void DownAndUpMoveTheSelectionAndWrapAround()
        {
            GameHost.Play(game =>
            {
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
                game.Press(Keys.Down);
                game.Press(Keys.Enter);
                Assert.Same(game.About, game.Active);
                Assert.True(game.About.Visible && !game.Start.Visible);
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
                game.Press(Keys.Up);
                game.Press(Keys.Enter);
                game.RunOneFrame();
                Assert.True(game.QuitAsked);
            });
        }

        [Fact]
        public void NewGameShowsSurvivalSpawnsEnemiesAndTheClockMovesThePhase()
        {
            GameHost.Play(game =>
            {
                game.Press(Keys.Enter);
                Assert.Same(game.Action, game.Active);
                Assert.True(game.Action.Visible && !game.Start.Visible);
                Assert.Equal("SURVIVAL", TestGame.Field<string>(game.Action, "tempString"));
                Assert.Equal(0, Game1.levelPhase);
                game.DrawFrame();
                game.Step(4100);
                Assert.Equal(1, Game1.levelPhase);
                game.Step(100, 3);
                Assert.NotEmpty(EnemysManager.enemys);
                Game1.survivalTimer = TimeSpan.FromSeconds(29.95);
                game.Step(100);
                Assert.Equal(2, Game1.levelPhase);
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
                float start = game.Player.Position.X;
                game.Hold(Keys.Left);
                game.Step(times: 10);
                Assert.Equal(start - 50, game.Player.Position.X);
                game.Step(times: 200);
                Assert.Equal(0, game.Player.Position.X);
                game.Hold(Keys.Right);
                game.Step(times: 300);
                Assert.Equal(Game1.SCREEN_WIDTH - 60, game.Player.Position.X);
                game.Hold();
            });
        }
    }
}
