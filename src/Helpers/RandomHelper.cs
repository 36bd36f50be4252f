/*
 * RandomHelper - one shared random generator for the whole game.
 * Description: spawning, drops, enemy movement, planets and nebulas all draw their numbers here.
 */
#region Using Statements

using System;

#endregion

namespace ProjectEarth.Helpers
{
  public static class RandomHelper
  {
    private static Random globalRandomGenerator = new Random();

    /// Starts a new generator, seeded from the clock
    public static void GenerateNewRandomGenerator()
    {
      globalRandomGenerator = new Random((int)DateTime.Now.Ticks);
    }

    /// Returns a whole number from 0 to max - 1
    public static int GetRandomInt(int max)
    {
      return globalRandomGenerator.Next(max);
    }

    /// Returns a number from min to max
    public static float GetRandomFloat(float min, float max)
    {
      return (float)globalRandomGenerator.NextDouble() * (max - min) + min;
    }
  }
}
