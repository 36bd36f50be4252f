/*
 * AudioComponent - simple audio component that manages background music thought out gameplay
 * Description: It's designed to handle game audio in our applications, with:
 * play some cue, load music on the fly, change music on the fly etc.
 */

#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using ProjectEarth.Helpers;

#endregion

namespace ProjectEarth.Core
{
  /// XACT audio component
  public class AudioComponent : GameComponent
  {
    private AudioEngine audioEngine;
    private WaveBank waveBank;
    private SoundBank soundBank;

    public AudioComponent(Game game)
        : base(game)
    { }

    /// Initializes the XAct audio
    public override void Initialize()
    {
      // The wave bank and sound bank must be created after the engine they are attached to, and
      // the sound bank after the wave bank so its cues resolve.
      audioEngine = new AudioEngine("Content\\Audio.xgs");
      waveBank = new WaveBank(audioEngine, "Content\\Wave Bank.xwb");
      if (waveBank != null)
      {
        soundBank = new SoundBank(audioEngine, "Content\\Sound Bank.xsb");
      }
      base.Initialize();
    }

    /// Updated the state
    public override void Update(GameTime gameTime)
    {
      // The engine must be pumped every frame for cues to advance and finished cues to be
      // released.
      audioEngine.Update();
      base.Update(gameTime);
    }

    /// Plays the cue
    public void PlayCue(string cue)
    {
      soundBank.PlayCue(cue);
    }

    public Cue GetRandomActionCue()
    {
      // GetRandomInt(3) + 1 gives 1 to 3, one per track; the default branch only guards the
      // switch.
      switch (RandomHelper.GetRandomInt(3) + 1)
      {
        case 1:
          return soundBank.GetCue("actiontrack001");
        case 2:
          return soundBank.GetCue("actiontrack002");
        case 3:
          return soundBank.GetCue("actiontrack003");
        default:
          return soundBank.GetCue("actiontrack001");
      }
    }

    public Cue GetCue(string cue)
    {
      // Each call returns a new cue that the caller owns and must play or stop itself.
      return soundBank.GetCue(cue);
    }

    /// Releases the sound bank, wave bank and engine; they are null if Initialize failed
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        soundBank?.Dispose();
        waveBank?.Dispose();
        audioEngine?.Dispose();
      }
      base.Dispose(disposing);
    }

  }
}
