/*
 * StartScene - Menu scene
 * Description: This is the most large and most graphics scene. It contains main menu of game,
 * and control scene switching through eyes of KeyboardManager and other stuff.
 * it doesn't get much complicated, so we could just read scource and understand it.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

using ProjectEarth.Core;

#endregion

namespace ProjectEarth
{
  public class StartScene : GameScene
  {
    protected TextMenuComponent menu = null;
    protected readonly Texture2D elements;

    protected AudioComponent audioComponent = null;

    protected Cue backMusic = null;

    protected SpriteBatch spriteBatch = null;

    //Constructor
    public StartScene(Game game, SpriteFont smallFont, SpriteFont largeFont, Texture2D background, Texture2D elements)
        : base(game)
    {
      this.elements = elements;

      //Add components -background and menu
      Components.Add(new ImageComponent(game, background, ImageComponent.DrawMode.Center));

      string[] s1, s2;
      // The Russian menu has five entries and the English three, so SelectedMenuIndex means
      // different items per language.
      s1 = new string[5] {"Новая игра", "Продолжить", "Настройки", "Авторы", "Выход" };

      s2 = new string[3] { "New game", "About", "Quit" };

      //Text menu will configure our own scene, I choose font and position based on screen.
      menu = new TextMenuComponent(game, smallFont, largeFont);
      if (Game1.russian)
        menu.SetMenuItems(s1);
      else
        menu.SetMenuItems(s2);

      Components.Add(menu);
		// The SpriteBatch and audio services must be registered before this scene is built.
		spriteBatch =
				(SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
      audioComponent = (AudioComponent)Game.Services.GetService(typeof(AudioComponent));
    }


    public override void Initialize()
    {
      base.Initialize();
    }

    public override void Update(GameTime gameTime)
    {
      //need to update scene
      base.Update(gameTime);
    }

    public override void Draw(GameTime gameTime)
    {
      base.Draw(gameTime);
    }

    //When the scene is shown, I need to start the music and set position of menu
    public override void Show()
    {
        // A fresh cue is taken on every Show because a stopped cue cannot be played again.
        backMusic = audioComponent.GetCue("mainmenutrack001");
        backMusic.Play();
        // The menu is placed and turned on here so it is ready each time the scene returns.
        menu.Position = new Vector2(150, 247);
        menu.Visible = true;
        menu.Enabled = true;
        base.Show();
    }

    public override void Hide()
    {
        // Hide expects Show to have run before; otherwise there is no music cue to stop.
        backMusic.Stop(AudioStopOptions.Immediate);
      base.Hide();
    }

    public int SelectedMenuIndex
    {
      get
      {
        return menu.SelectedIndex;
      }
    }
  }
}
