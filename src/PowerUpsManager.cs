/*
 * Holds the power-ups, moves each one every Update and drops those OnScene reports gone, then
 * draws them in list order. CheckForCollisions applies the first power-up that intersects a given
 * rectangle and removes it. Type 1 raises Game1.bulletType, type 2 changes the second weapon and
 * its ammo, and types 3 and 4 add 30 to player power or shields. The audio component is looked up
 * in Initialize, so Initialize must run before CheckForCollisions plays its cue.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ProjectEarth.Core;
#endregion

namespace ProjectEarth
{
  public class PowerUpsManager : DrawableGameComponent
  {
    protected List<PowerUp> powerUps;
    protected Texture2D powerUpTexture;
    private AudioComponent audioComponent;

    //Constructor
    public PowerUpsManager(Game game, ref Texture2D theTexture)
        : base(game)
    {
      powerUpTexture = theTexture;
      powerUps = new List<PowerUp>();
    }

    public override void Initialize()
    {
      // CheckForCollisions relies on this service lookup to play the pickup sound.
      audioComponent = (AudioComponent)Game.Services.GetService(typeof(AudioComponent));
      powerUps.Clear();
      base.Initialize();
    }

    public List<PowerUp> AllPowerUps
    {
      get
      {
        return powerUps;
      }
    }

    public void AddNewPowerUp(Vector2 powPosition, int powType)
    {
      PowerUp newPowerUp = new PowerUp(Game, ref powerUpTexture, powPosition, powType);
      newPowerUp.Initialize();
      powerUps.Add(newPowerUp);
    }

    public override void Update(GameTime gameTime)
    {

      //power-ups are updated

      for (int i = 0; i < powerUps.Count; i++)
      {
        powerUps[i].Update(gameTime);
        if (powerUps[i].OnScene())
        {
        }
        else
        {
          // After removal the next power-up moves into slot i; stepping i back updates it now.
          powerUps.RemoveAt(i);
          i--;
        }
      }

      base.Update(gameTime);
    }

    public override void Draw(GameTime gameTime)
    {
      for (int i = 0; i < powerUps.Count; i++)
      {
        powerUps[i].Draw(gameTime);
      }
      base.Draw(gameTime);
    }

    /// <summary>
    /// Returns true after handling the first power-up hit and returns false if none is hit or the
    /// list is empty; at most one pickup is applied per call.
    /// </summary>
    public bool CheckForCollisions(Rectangle rect)
    {
      for (int i = 0; i < powerUps.Count; i++)
      {
        if (powerUps[i].CheckCollision(rect))
        {
          audioComponent.PlayCue("powerget");
          switch (powerUps[i].PowerUpType)
          {
            case 1:
              // Raises the bullet pattern one step, capped at 3. For example, 3 stays 3.
              Game1.bulletType++;
              if (Game1.bulletType > 3) Game1.bulletType = 3;
              break;
            case 2:
              // This type arms second weapon 1, or switches between 1 and 2 once one is armed, and
              // adds 10 ammo, kept at 99 or below.
              if (Game1.secondWeaponType == 1) Game1.secondWeaponType = 2;
              else Game1.secondWeaponType = 1;
              Game1.secondWeaponCol += 10;
              if (Game1.secondWeaponCol > 99) Game1.secondWeaponCol = 99;
              break;
            case 3:
              // For example, Power 80 becomes 110 and is then capped to 99.
              ActionScene.player1.Power += 30;
              if (ActionScene.player1.Power > 99) ActionScene.player1.Power = 99;
              break;
            case 4:
              ActionScene.player1.Shields += 30;
              if (ActionScene.player1.Shields > 99) ActionScene.player1.Shields = 99;
              break;
          }
          // Removing the power-up here stops it from being collected twice, and the loop ends at
          // the return right after, so the index shift does not matter.
          powerUps.RemoveAt(i);
          return true;
        }
      }
      return false;
    }
  }
}
