/*
 * A menu screen that lets only the user whose id is 0 join.
 */
using System;
using Microsoft.Xna.Framework;

namespace Strength_In_Arms
{
    public class ScreenMenu_Note : Screen_Menu
    {
        public ScreenMenu_Note() : base()
        {
        }
        public void setText(String text)
        {

        }
        /// <summary>
        /// Every other user id is refused, so additional controllers can't join this menu.
        /// </summary>
        public override Boolean allowNewUser(RenvoLix.User user)
        {
            if (user.id == 0)
            {
                return true;
            }
            return false;
        }
    }
}
