/*
 * Shows a world's intro video, then records the intro as seen and opens the world's level.
 * Construction stops the music and places the world's intro entity. The video finishing (the "Vid"
 * message) or user 0 pressing Primary leads to the same videoFinished step. That step marks level
 * 0 of the world completed, saves the primary profile and loads the level from the world state.
 */
namespace Strength_In_Arms
{
	using RenvoLix;
    using Microsoft.Xna.Framework;

    public class ScreenMenu_Intro : Screen_Menu
    {
		private ScreenState_World world;
        
        public ScreenMenu_Intro(ScreenState_World world)
        {	
        	MusicManager.playMusic(-1);
			
            this.world = world;
        	addEntity(world.idintro, new Vector2(0, 0));
        }
        
        void videoFinished()
        {
            // The profile is saved before loading the level, so the completion is stored before
            // the screen changes.
            ProfileManager.primaryprofile.levelCompleted(world.world, 0);
            ProfileManager.savePrimary();
			
            Base.loadScreen(LevelManager.loadFromState(world, "", null));
        }

        public override void sendInput(int index, InputState state)
        {
            base.sendInput(index, state);

            // Only user 0's Primary press skips the video.
            if (index == 0 && state.getDigitalState(Input_Digital.Primary) == Input_Digital_State.press)
            {
                videoFinished();
            }
        }

        /// <summary>
        /// "Vid" is handled here and does not reach the base; every other flag goes to the base.
        /// </summary>
        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Vid":
                    videoFinished();
                    return;
            }

            base.message(flag, arg);
        }
    }
}
