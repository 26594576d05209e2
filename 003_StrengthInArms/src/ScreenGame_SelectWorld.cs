/*
 * Overworld hub screen that widens its area by one 600-unit slot per world. It places a door to
 * the custom level list and one door per world along one edge, then lines both sides and that edge
 * with platform pieces. Doors report back through message(): Custom Levels switches screens, and a
 * world either opens its intro, for a profile with no progress there, or loads directly. A Start
 * press on controller 0 opens the editor or overworld pause menu.
 */
using System;
using System.Linq;
using RenvoLix;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Strength_In_Arms
{
    public class ScreenGame_SelectWorld : ScreenPhysic_Game
    {
        readonly Vector2 CORNERPLATFORMSTEP = new Vector2(100, 100);
        readonly Vector2 PLATFORMSTEP = new Vector2(300, 200);
        readonly Vector2 LEVELSIZE = new Vector2(600, 600);

        public ScreenGame_SelectWorld()
            : base()
        {
            this.name = "Select Level";

            bounds = new Vector2(700, 600);
            mincamera = new Vector2(96,720);
            maxcamera = new Vector2(2560, 1440);
            spawnpoint = Vector2.Zero;
            spawnid = (int)Prefab_Index.PLAYER_KNIGHT;
            idshader = (int)Shader.AMBIENT;

            if (!idshader.Equals(""))
            {
                ambientfx = ShaderManager.getEffect(idshader);
            }
            shaderlevel = 0.5f;
            MusicManager.playMusic(10);

            ScreenState_World[] worlds = WorldManager.getWorlds();

            // With three worlds, the width becomes 700 + 3*600 = 2500.
            bounds.X += LEVELSIZE.X * worlds.Length;

            // The camera limits are capped at the area size, so with bounds (2500,600) they become
            // (96,600) and (2500,600).
            mincamera = Vector2.Min(mincamera, bounds);
            maxcamera = Vector2.Min(maxcamera, bounds);

            addEntity<Entity>(1000, new Vector2(0, 0));

            addEntity<Entity>(8000, new Vector2(50, 12));

            // Doors are spaced one LEVELSIZE.X apart about the centre. With three worlds, the
            // custom door sits at x -900 and the world doors at -300, 300 and 900.
            Door door = addEntity<Door>(4010, new Vector2(-(worlds.Length / 2.0f) * LEVELSIZE.X, bounds.Y/2 - 40));
            door.init("Custom Levels", "Custom Levels");

            for (int c = 0; c < worlds.Length; ++c)
            {
                Door_World dworld = addEntity<Door_World>(4251, new Vector2(((c + 1) - (worlds.Length / 2.0f)) * LEVELSIZE.X, bounds.Y / 2 - 40));
                dworld.init(worlds[c]);
            }

            // Wall pieces are stacked from the corner in steps of PLATFORMSTEP.Y. With a height of
            // 600, y runs 150, -50 and -250 on each side.
            for (float y = (bounds.Y - PLATFORMSTEP.Y - CORNERPLATFORMSTEP.Y)/2; y >= -bounds.Y / 2; y -= PLATFORMSTEP.Y)
            {
                addEntity<Entity>(3420, new Vector2(-(bounds.X / 2), y));
                addEntity<Entity>(3430, new Vector2(bounds.X / 2, y));
            }

            // Pieces run across from the left corner in steps of PLATFORMSTEP.X. With a width of
            // 2500, x runs from -1050 to 1050, giving eight pieces.
            for (float x = (-bounds.X + PLATFORMSTEP.X + CORNERPLATFORMSTEP.X)/2; x <= bounds.X / 2; x += PLATFORMSTEP.X)
            {
                addEntity<Entity>(3410, new Vector2(x, bounds.Y / 2));
            }

            addEntity<Entity>(3130, new Vector2(-(bounds.X / 2), bounds.Y / 2));
            addEntity<Entity>(3140, new Vector2(bounds.X / 2, bounds.Y / 2));
        }

        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Custom Levels":
                    {
                        Base.loadScreen(new ScreenGame_SelectLevel());
                        break;
                    }
                case "Load World" :
                    {
                        // A world level of zero or less pushes the intro first; otherwise the
                        // world loads straight away.
                        if(ProfileManager.primaryprofile.getWorldLevel((arg as ScreenState_World).world) <= 0)
                        {
                            Base.pushScreen(new ScreenMenu_Intro(arg as ScreenState_World));
                        }
                        else
                        {
                            Base.loadScreen(LevelManager.loadFromState(arg as ScreenState_World, "", null));
                        }
                        break;
                    }
                default :
                    {
                     base.message(flag, arg);
                        break;
                    }
            }
        }

        public override void sendInput(int index, InputState state)
        {
            // Only the first controller can open a pause menu, and the input always reaches the
            // base class afterwards.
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
    }
}
