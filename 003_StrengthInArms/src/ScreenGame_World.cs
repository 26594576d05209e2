/*
 * The overworld screen for a world. On load it copies the world number and the intro and ending
 * ids from a ScreenState_World. It maps door messages to screen changes, opens a pause menu when
 * controller 0 presses Start, and saves itself as a ScreenState_World along with its entities.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using RenvoLix;

namespace Strength_In_Arms
{
    public class ScreenGame_World : ScreenPhysic_Game
    {
        public int world;
        public int idintro, idending;
        public override void load(ScreenState state)
        {
            base.load(state);
            // Any other state type leaves world, idintro and idending unchanged.
            if (state is ScreenState_World)
            {
                this.world = (state as ScreenState_World).world;
                this.idintro = (state as ScreenState_World).idintro;
                this.idending = (state as ScreenState_World).idending;
            }
        }
        public override void message(string flag, Object arg)
        {
            switch (flag)
            {
                case "Back": Base.loadScreen(new ScreenGame_SelectWorld()); break;
                case "Armoury": Base.pushScreen(new ScreenMenu_Armoury()); break;
                // Pushes the playable level detail menu, while the select-level screen sends the
                // same flag to the edit detail menu.
                case "Load Level": Base.pushScreen(new ScreenMenu_LevelDetail(arg as ScreenState_Level)); break;
                default: base.message(flag, arg); break;
            }
        }
        public override void sendInput(int index, InputState state)
        {
            if (index == 0)
            {
                
                if (state.getDigitalState(Input_Digital.Start) == Input_Digital_State.press)
                {
                    if (editmode)
                    {
                        Base.pushScreen(new ScreenMenu_PauseEditor(this));
                    }
                    else
                    {
                        Base.pushScreen(new ScreenMenu_PauseOverworld());
                    }
                }
            }
            base.sendInput(index, state);
        }

        public override ScreenState toScreenState()
        {
            // This is the state that the editor pause menu's Save writes through LevelManager.
            return new ScreenState_World(this, entities.save());
        }
    }
}
