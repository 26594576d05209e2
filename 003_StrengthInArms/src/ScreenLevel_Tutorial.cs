/*
 * A tutorial level where both the "Return To Overworld" and "WinOK" messages load the world
 * selection screen. Any other message goes to the normal level handling.
 */
using RenvoLix;
using System;

namespace Strength_In_Arms
{
    public class ScreenLevel_Tutorial : ScreenGame_Level
    {
        override public void message(string flag, Object arg)
        {
            switch (flag)
            {
                case "Return To Overworld":
                    Base.loadScreen(new ScreenGame_SelectWorld());
            		break;
            	case "WinOK":
                    Base.loadScreen(new ScreenGame_SelectWorld());
            		break;
            	default:
            		base.message(flag, arg);
            		break;
            }
        }
    }
}
