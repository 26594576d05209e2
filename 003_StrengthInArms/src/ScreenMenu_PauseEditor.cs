/*
 * A pause menu for editing a ScreenPhysic_Game. It shows labelled controls for the name, the
 * shader level and the item, each prefilled from the subject. Their messages write straight back
 * into the subject, so changes apply before any save. Save stores the subject's screen state
 * through LevelManager under its current name and closes the menu.
 */
using System;
using Microsoft.Xna.Framework;
using RenvoLix;

namespace Strength_In_Arms
{
    public class ScreenMenu_PauseEditor : Screen_Menu
    {
        private ScreenPhysic_Game subject;
        public ScreenMenu_PauseEditor(ScreenPhysic_Game subject) : base()
        {
            this.name = "PauseEditor";
            this.subject = subject;
            addEntity<Entity>(9500, new Vector2(0f, 0f));
            // Labels sit at x -50 and their controls at x 50, on rows at y -150, -50 and 50.
            SIAText namelabel = addEntity<SIAText>(9511, new Vector2(-50f, -150f));
            SIAInputBox namebox = addEntity<SIAInputBox>(9520, new Vector2(50f, -150f));
            SIAText lightinglabel = addEntity<SIAText>(9511, new Vector2(-50f, -50));
            SliderBar shaderslider = addEntity<SliderBar>(9560, new Vector2(50f, -50f));
            SIAText itemlabel = addEntity<SIAText>(9511, new Vector2(-50f, 50f));
            OptionBox itemoptions = addEntity<OptionBox>(9750, new Vector2(50,50));
            addEntity<Entity>(9591, new Vector2(-100f, 100f));
            addEntity<Entity>(9597, new Vector2(0f, 100f));
            addEntity<Entity>(9593, new Vector2(100f, 100f));
            addEntity<Entity>(9596, new Vector2(0, 150));
            namelabel.setText("Level Name: ");
            // "Name" becomes the flag this box sends, and message handles it below; the slider's
            // "ShaderLevel" works the same way.
            namebox.init("Name");
            namebox.setText(subject.name);
            lightinglabel.setText("Lighting: ");
            shaderslider.init("ShaderLevel",subject.shaderlevel);
            itemlabel.setText("Item: ");
            itemoptions.setIndex(subject.iditem);
        }
        public override void message(string flag, object arg)
        {
            switch (flag)
            {
                case "Name": this.subject.name = arg as String; break;
                // The unboxing cast throws unless arg is a boxed float.
                case "ShaderLevel": this.subject.shaderlevel = (Single)arg; break;
                case "sitem": this.subject.setSecondaryItem((int)arg); break;
                case "Cancel": Base.returnFrom(this, ""); break;
                case "Back": Base.returnFrom(this, ""); break;
                case "Main Menu": Base.loadScreen(new ScreenMenu_MainMenu()); break;
                // Saves under subject.name as it is now, so a name typed in the box is used as the
                // save name.
                case "Save": LevelManager.saveLevelState(this.subject.name, this.subject.toScreenState()); Base.returnFrom(this, ""); break;
                // This flag is returned to the calling screen, while Cancel and Back return an
                // empty string.
                case "Return To Overworld": Base.returnFrom(this, "Return To Overworld"); break;
                default: base.message(flag, arg); break;
            }
        }
    }
}
