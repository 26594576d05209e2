/*
 * A user-possessed editor cursor that moves with the primary stick and holds one EditorTool and an
 * editor menu as subentities. owned copies the user's point mode and colour. Each update then puts
 * the tool at the pointer or at the cursor, rebuilds its ray and forwards button states to it.
 * Picking a menu item with a nonzero tool id kills the current tool and adds the new one. Mod1
 * hands control to the menu, and losing the owner kills the editor.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;

using RenvoLix;

namespace Strength_In_Arms
{
	class Editor : Entity, IEcControlled, IHasMenu
	{
		/// <summary>
		/// Movement is per millisecond along a unit direction, so at 16 ms the cursor moves 8
		/// units.
		/// </summary>
		private const float SPEED = 0.5f;
		private const float ZOOMSPEED = 3f;

		private Color color;

		//Menu
		Menu_Editor editormenu;

		//Menu Hacks
		Input.PointMode pointmode;
		EditorTool tool;
		float viewsize;

		#region Components

			private Ec_Controlled controlled;
			private Ec_Subentities subentities;

		#endregion

		public Editor(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			controlled = addComponent<Ec_Controlled>(new Ec_Controlled(screen, prefab, this));
			subentities = addComponent<Ec_Subentities>(new Ec_Subentities(screen, prefab, this));

			// EXTRA field 0 is the menu prefab id and field 1 is the starting tool's prefab id.
			string[] data = PrefabManager.getPrefab(prefab, "EXTRA");

			editormenu = subentities.addSubentity<Menu_Editor>(int.Parse(data[0]), position);
			tool = subentities.addSubentity<EditorTool>(int.Parse(data[1]), Vector2.Zero);
		}

		public void menuCallback(Menu menu)
		{
			MenuElement element = menu.getCurrentElement();

			if (element is MenuItem_Editor)
			{
				// An idtool of 0 selects no tool, so the current tool stays.
				if (((MenuItem_Editor)element).idtool != 0)
				{
					if (tool != null)
						tool.kill();

					tool = subentities.addSubentity<EditorTool>(((MenuItem_Editor)element).idtool, Vector2.Zero);
					// The colour comes from owned; before owned runs, color still holds its
					// default value.
					tool.setColor(color);
				}
			}
		}

		public Entity getTargetEntity()
		{
			if (tool == null) return null;

			return tool.getTargetEntity();
		}

		public void possess(Entity entity)
		{
			if (entity is IEcControlled)
			{
				controlled.possess(((IEcControlled)entity).getControl());
			}
		}

		public override bool update(long ms)
		{
			InputState control = this.controlled.getState();

			// Normalizing means a half-tilted stick moves the cursor as fast as a fully tilted
			// one.
			Vector2 movement = Helper.safeNormalize(new Vector2(control.getAnalogState(Input_Analog.PrimaryX), control.getAnalogState(Input_Analog.PrimaryY)));

			position += movement * SPEED * ms;

			if (tool != null)
			{
				// In point mode the tool follows the input point at the tool's own distance;
				// otherwise it sits on the cursor.
				if (pointmode == Input.PointMode.Point)
					tool.position = control.getPoint(tool.distance);
				else
					tool.position = position;

				tool.ray = new RenvoLix.Ray(control.getViewport(), tool.position, tool.distance);
			}

			// Every state other than up is passed on with its value, so the tool sees each phase
			// of the press.
			if (control.getDigitalState(Input_Digital.Primary) != Input_Digital_State.up)
			{
				if (tool != null)
					tool.primary(control.getDigitalState(Input_Digital.Primary));
			}

			if (control.getDigitalState(Input_Digital.Secondary) != Input_Digital_State.up)
			{
				if (tool != null)
					tool.secondary(control.getDigitalState(Input_Digital.Secondary));
			}

			if (control.getDigitalState(Input_Digital.Mod1) == Input_Digital_State.down)
			{
				controlled.possess(editormenu.getControl());
			}

			// viewsize stays between 0 and the smaller screen side. With bounds 1280x720, a right
			// press at 718 gives 721, which is clamped to 720.
			if (control.getDigitalState(Input_Digital.D_Left) == Input_Digital_State.press)
			{
				viewsize -= ZOOMSPEED;

				if (viewsize < 0)
					viewsize = 0;
			}

			if (control.getDigitalState(Input_Digital.D_Right) == Input_Digital_State.press)
			{
				viewsize += ZOOMSPEED;

				if (viewsize > Math.Min(screen.bounds.X, screen.bounds.Y))
					viewsize = Math.Min(screen.bounds.X, screen.bounds.Y);
			}

			return base.update(ms);
		}

		/// <summary>
		/// Returns no state to save.
		/// </summary>
		public override EntityState save()
		{
			return null;
		}

		public Ec_Controlled getControl()
		{
			return controlled;
		}

		public void owned(User user)
		{
			pointmode = user.input.pointmode;
			color = user.color;
		}

		public void disowned()
		{
			kill();
		}

		/// <summary>
		/// The returned state keeps only the viewport and a point at the editor's position and
		/// distance; sticks and buttons are dropped.
		/// </summary>
		public InputState syphonInput(ref InputState input)
		{
			InputState retinput = new InputState();

			retinput.setViewport(input.getViewport());
			retinput.setPoint(position, distance);

			return retinput;
		}
	}
}
