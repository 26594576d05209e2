/*
 * Runs the game loop: it opens a full-screen, resizable window at the current display resolution
 * and hands setup, per-frame update and drawing to the static Base class. Update and Draw each
 * time their own work with a Stopwatch and fold it into running averages on Base, and oms averages
 * frame time minus that measured work.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using RenvoLix;

namespace Strength_In_Arms
{
	public class Main : Game
	{
		GraphicsDeviceManager graphics;
		SpriteBatch spriteBatch;

		public Main()
		{
			this.graphics = new GraphicsDeviceManager( this );
			this.Content.RootDirectory = "";

			IsMouseVisible = false;
			Window.AllowUserResizing = true;

			graphics.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
			graphics.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
			graphics.IsFullScreen = true;
		}

		protected override void Initialize()
		{
			Base.init( graphics, this.Content, this.Window );
			Base.loadScreen( new ScreenMenu_SplashHex() );
			base.Initialize();
		}

		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch( GraphicsDevice );
		}

		protected override void UnloadContent()
		{
		}

		protected override void Update( GameTime gameTime )
		{
			// Each average keeps 99 parts old value to 1 part new sample, so oms 10, 16 ms elapsed
			// and dms+ums 4 gives (990+12)/100 = 10.02.
			Base.oms = ( Base.oms * 99 + gameTime.ElapsedGameTime.TotalMilliseconds - ( Base.dms + Base.ums ) ) / 100.0;
			Stopwatch t = Stopwatch.StartNew();
			if ( IsActive ) {
				Base.gtms = ( Base.gtms * 99 + gameTime.ElapsedGameTime.TotalMilliseconds ) / 100.0;
				// A true result from Base.update ends the game.
				if ( Base.update( gameTime.ElapsedGameTime.Milliseconds ) ) {
					this.Exit();
				}
			}
			base.Update( gameTime );
			t.Stop();
			Base.ums = ( Base.ums * 99 + t.Elapsed.TotalMilliseconds ) / 100.0;
		}

		protected override void Draw( GameTime gameTime )
		{
			Stopwatch t = Stopwatch.StartNew();
			Base.draw( spriteBatch );
			base.Draw( gameTime );
			t.Stop();
			Base.dms = ( Base.dms * 99 + t.Elapsed.TotalMilliseconds ) / 100.0;
		}
	}
}
