/*
 * The title screen, which waits for a user to join and then loads all sprites and moves to the
 * main menu. userAdded shows the loading entity and starts a small tick counter. update advances
 * that counter and does the loading once it passes 2, so the loading entity is shown for at least
 * one update before the sprite load runs.
 */
namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;

	class ScreenMenu_Title : Screen_Menu
	{
		private const int IDCHIME = 4;
        
		private Loading loading;
        private int loadtimer = 0;
        
		public ScreenMenu_Title()
		{
            name = "Title";
            spawnid = 0;
            
			MusicManager.playMusic((int)Music.MUSIC_MENU);
			addEntity(9200, new Vector2(0,0));
			addEntity(9210, new Vector2(0,250));
			addEntity(9220, new Vector2(0,0));
            loading = addEntity<Loading>(9230, new Vector2(0, 350));

			Base.clearAllInputs();
		}
        
        public override void userAdded(User user)
        {
            base.userAdded(user);
            
            loadtimer = 1;
            loading.show();
        }
        
        public override void update(long ms)
        {
            // Counter trace: userAdded sets 1, the next update makes it 2, and the update after
            // that makes it 3 and loads.
            if (loadtimer > 0)
            {
                loadtimer++;
                if (loadtimer > 2)
                {
                    // Sprites are loaded before the main menu screen is created, and the chime
                    // plays once the load is done.
                    SpriteManager.loadAll();
                    Base.loadScreen(new ScreenMenu_MainMenu());
                    SoundManager.playSound(IDCHIME);
                }
            }
            
            base.update(ms);
        }
	}
}
