/*
 * Two menu screens built from numbered prefab entities and driven by string messages from their
 * buttons. The profile screen lays out one button per stored profile plus a new-profile button,
 * widens its bounds to fit them, and passes scroll messages on to every MenuSelector. Its
 * userAdded gives only user 0 a controllable spawn entity and a tracking camera, while other users
 * get null slots. The options screen sets its sliders and tickbox from current settings and writes
 * changes back to the music, sound and display managers.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
    public class ScreenMenu_Profile : Screen_Menu
    {
        ProfileButton newprof;

        readonly Vector2 PROFILESIZE = new Vector2(600, 600);

        public ScreenMenu_Profile()
        {
            name = "Select Profile";

            // Each profile adds one 600-unit slot to the scrollable width.
            bounds.X += PROFILESIZE.X * ProfileManager.profiles.Count;

            // Puts the new-profile button one slot left of the first profile: with 2 profiles,
            // spawn x = −600 and the profiles sit at 0 and 600.
            spawnpoint = new Vector2(-ProfileManager.profiles.Count*PROFILESIZE.X/2, -100);
            MusicManager.playMusic((int)Music.MUSIC_MENU);

            addEntity<Entity>(9320, new Vector2(0, 0));
            addEntity<Entity>(9330, new Vector2(50, 12));

            newprof = addEntity<ProfileButton>(9340, spawnpoint);

            for (int i = 0; i < ProfileManager.profiles.Count; i++)
            {
                // Slot i is centred at ((i + 1) − count/2) × 600; the 2f keeps an odd count from
                // being cut down by integer division.
                ProfileButton pb = addEntity<ProfileButton>(9340, new Vector2((i+1 - ProfileManager.profiles.Count/2f)*PROFILESIZE.X, -100));
                pb.setProfile(ProfileManager.profiles[i]);
            }

            Entity scrollleft = addEntity<Entity>(9370, new Vector2(10, 50));
            scrollleft.direction = Direction.Left;

            addEntity<Entity>(9371, new Vector2(90, 50));
        }

        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Cancel":
                    Base.loadScreen(new ScreenMenu_MainMenu());
                    break;
                case "Main Menu":
                    Base.loadScreen(new ScreenMenu_MainMenu());
                    break;
                case "ScrollLeft":
                    // Scroll direction is passed as an angle: π scrolls left, 0 scrolls right.
                    foreach (MenuSelector ms in getAll(new List<MenuSelector>()))
                    {
                        ms.scroll(MathHelper.Pi);
                    }
                    break;
                case "ScrollRight":
                    foreach (MenuSelector ms in getAll(new List<MenuSelector>()))
                    {
                        ms.scroll(0);
                    }
                    break;
                default:
                    base.message(flag, arg);
                    break;
            }
        }

        /// <summary>
        /// Only the first user gets an entity and a camera; for the rest a null controller and a
        /// null camera are still registered, presumably keeping per-user lists aligned with user
        /// ids.
        /// </summary>
        public override void userAdded(User user)
        {
            if (user.id == 0)
            {
                Entity e = addEntity<Entity>(spawnid, spawnpoint);
                // Possession happens only when the spawned prefab takes control.
                if (e is IEcControlled)
                    possess((e as IEcControlled).getControl(), user);

                // The camera matches the window's size in pixels and is tied to the user id before
                // being registered.
                Camera_Tracking cam = new Camera_Tracking(this, (int)getScreenWindowSize().X, (int)getScreenWindowSize().Y, cameramanager);
                cam.init(user.id);
                cameramanager.add(user.id, cam);
            }
            else
            {
                controllers.Add(null);
                cameramanager.add(user.id, null);
            }
        }
    }

    public class ScreenMenu_Options : Screen_Menu
    {
        public ScreenMenu_Options()
        {
            name = "Options";

            MusicManager.playMusic((int)Music.MUSIC_MENU);

            addEntity<Entity>(9380, new Vector2(0, 0));
            addEntity<Entity>(9390, new Vector2(-250, -150));
            SliderBar musvol = addEntity<SliderBar>(9410, new Vector2(0, -150));
            // Widgets begin at the current settings, so opening the screen does not reset them.
            musvol.val = MusicManager.getVolume();
            addEntity<Entity>(9400, new Vector2(-250, 0));
            SliderBar sfxvol = addEntity<SliderBar>(9411, new Vector2(0, 0));
            sfxvol.val = SoundManager.volume;
            Tickbox full = addEntity<Tickbox>(9430, new Vector2(-250, 150));
            full.init(Base.getFullscreen());

            addEntity<Entity>(9450, new Vector2(0, 300));
        }

        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Main Menu":
                    Base.loadScreen(new ScreenMenu_MainMenu());
                    break;
                case "MusicVolume":
                    // arg must be a boxed float here and a bool for Fullscreen; any other type
                    // throws InvalidCastException.
                    MusicManager.setVolume((float)arg);
                    break;
                case "SoundVolume":
                    SoundManager.volume = (float)arg;
                    break;
                case "Fullscreen":
                    Base.setFullscreen((bool)arg);
                    break;
                default:
                    base.message(flag, arg);
                    break;
            }
        }
    }
}
