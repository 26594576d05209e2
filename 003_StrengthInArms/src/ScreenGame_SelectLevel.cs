/*
 * A walkable level-select room, built entirely in the constructor. It scans the custom level
 * directory for .slv files and loads each one as a level state. It widens the room by one slot per
 * level and places a Back door, a Create door and one Door_Level per level in a row, then adds
 * side columns, a floor and corner pieces. Door messages are mapped to screen changes in message,
 * and Start from controller 0 opens a pause menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using RenvoLix;

namespace Strength_In_Arms
{
    public class ScreenGame_SelectLevel : ScreenPhysic_Game
    {
        private readonly Vector2 CORNERPLATFORMSTEP = new Vector2(100f, 100f);
        private readonly Vector2 PLATFORMSTEP = new Vector2(300f, 200f);
        private readonly Vector2 LEVELSIZE = new Vector2(600f, 600f);
        public ScreenGame_SelectLevel() : base()
        {
            this.name = "Select Level";
            this.bounds = new Vector2(700f, 600f);
            this.mincamera = new Vector2(96f, 720f);
            this.maxcamera = new Vector2(2560f, 1440f);
            this.spawnpoint = Vector2.Zero;
            this.spawnid = (int)Prefab_Index.PLAYER_KNIGHT;
            this.idshader = (int)Shader.AMBIENT;
            if (!this.idshader.Equals(""))
            {
                this.ambientfx = ShaderManager.getEffect(this.idshader);
            }
            this.shaderlevel = 0.5f;
            MusicManager.playMusic(10);
            // CreateDirectory makes the directory if it is missing, so GetFiles always has a
            // directory to scan.
            System.IO.DirectoryInfo d = System.IO.Directory.CreateDirectory(LevelManager.getCustomLevelDirectory());
            System.IO.FileInfo[] files = d.GetFiles("*.slv", System.IO.SearchOption.AllDirectories);
            List<ScreenState_Level> levels = new List<ScreenState_Level>();
            for (int s = 0; s < files.Length; s++)
            {
                // Files that don't load as a ScreenState_Level are skipped and get no door.
                ScreenState_Level l = LevelManager.loadCustomLevelState(files[s].Name) as ScreenState_Level;
                if (l != null)
                {
                    levels.Add(l);
                }
            }
            // Adds one 600-wide slot per level plus one. For example, 2 levels give a width of 700
            // + 600 × 3 = 2500.
            this.bounds.X += LEVELSIZE.X * (levels.Count+1);
            // Each camera limit is clamped per component to the bounds. With 2 levels, mincamera
            // becomes (96, 600) and maxcamera becomes (2500, 600).
            this.mincamera = Vector2.Min(this.mincamera, this.bounds);
            this.maxcamera = Vector2.Min(this.maxcamera, this.bounds);
            addEntity<Entity>(1000, new Vector2(0f, 0f));
            addEntity<Entity>(8010, new Vector2(50f, 12f));
            // Door k sits at x = (k - (n+1)/2) × 600 for k from 0 to n. With n = 2 levels, Back is
            // at -900, Create at -300, and the level doors at 300 and 900, all at y = 260.
            Door back = addEntity<Door>(4010, new Vector2( -((levels.Count+1) / 2f) * LEVELSIZE.X, bounds.Y / 2f - 40f));
            back.init("Back", "Back");
            Door create = addEntity<Door>(4010, new Vector2((1f-(levels.Count+1) / 2f) * LEVELSIZE.X, bounds.Y / 2f - 40f));
            create.init("Create New Level","Create New Level");
            for (int i = 0; i < levels.Count; i++)
            {
                Door_Level door = addEntity<Door_Level>(4252, new Vector2((i + 2 - (levels.Count + 1) / 2f) * LEVELSIZE.X, bounds.Y / 2f - 40f));
                door.init(levels[i]);
            }
            // Columns are placed from the top down at both side edges. With a height of 600, h
            // starts at (600-200-100)/2 = 150, then goes to -50 and -250, and stops below -300.
            for (float h = (bounds.Y - PLATFORMSTEP.Y - CORNERPLATFORMSTEP.Y) / 2f; h >= -bounds.Y / 2f; h -= PLATFORMSTEP.Y)
            {
                addEntity<Entity>(3420, new Vector2(-bounds.X / 2f, h));
                addEntity<Entity>(3430, new Vector2(bounds.X / 2f, h));
            }
            // Floor pieces run along the bottom edge. With a width of 2500, w goes from -1050 to
            // 1050 in steps of 300, which gives 8 pieces.
            for (float w = (-bounds.X + PLATFORMSTEP.X + CORNERPLATFORMSTEP.X) / 2f; w <= bounds.X / 2f; w += PLATFORMSTEP.X)
            {
                addEntity<Entity>(3410, new Vector2(w, bounds.Y / 2f));
            }
            addEntity<Entity>(3130, new Vector2(-bounds.X / 2f, bounds.Y / 2f));
            addEntity<Entity>(3140, new Vector2(bounds.X / 2f, bounds.Y / 2f));
        }

        public override void message(string flag, Object arg)
        {
            switch (flag)
            {
                // Back replaces this screen with loadScreen. The other cases push a screen on top,
                // so this room stays underneath to return to.
                case "Back": Base.loadScreen(new ScreenGame_SelectWorld()); break;
                case "Create New Level": Base.pushScreen(new ScreenMenu_LevelCreate()); break;
                case "Load Level": Base.pushScreen(new ScreenMenu_LevelDetailEdit(arg as ScreenState_Level)); break;
                default: base.message(flag, arg); break;
            }
        }
        public override void sendInput(int index, InputState state)
        {
            if (index == 0)
            {
                // Only controller 0's Start press opens a menu, and the input is still passed to
                // the base afterwards.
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
