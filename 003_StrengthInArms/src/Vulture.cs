/*
 * AI-driven flying enemy. think steers the input toward the parent's position and, when a target
 * scent is found, sets an aim point and presses Act1 within AGRORANGE. update reads that input.
 * While the Act1 timer has ended, the vulture flies along the analog input and may start a swoop.
 * While the timer runs, it is pushed upward and damages damageable bodies it touches. Hits cost
 * four times the damage and restart the Act1 timer, and death spawns a corpse entity.
 */
using System;
using Microsoft.Xna.Framework;
using Pheremone_Engine;
using RenvoLix;
using static RenvoLix.Input;

namespace Strength_In_Arms
{
	public class Vulture : Creature, IEcControlled_AI, IEcControlled, IEditable, IEcAnimation
	{
		enum Sounds
		{
			Hit
		}
		/// <summary>
		/// Invuln has value 0, the same index Creature uses for its invulnerability timer. Act1 (1)
		/// times a swoop.
		/// </summary>
		enum Timers
		{
			Invuln,
			Act1
		}

		const float ATTACKRANGE = 50f;
		const float AGRORANGE = 400f;
		const float SPEED = 0.0005f;
		const float MAXSPEED = 0.5f;
		const float CHARGESPEED = 0.5f;
		const float DAMAGE = 0.1f;
		const float AIMDIST = 100f;
		const float WEAKNESS = 4f;

		int idcorpse;

		Ec_Animation animation;

		EcControlled_AI controlled;

		Vector2 target;
		Vector2 targetpos;

		PointMode pointmode;

		/// <summary>
		/// Upward acceleration per ms during a swoop, computed when the swoop starts.
		/// </summary>
		float rise;

		/// <summary>
		/// Set by col on floor-like contacts and cleared at the end of each update.
		/// </summary>
		protected bool onground;

		Ec_Light light;

		public Vulture(ScreenPhysic_Game screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			IsSensor = true;
			category = FarseerGames.FarseerPhysics.CollisionCategory.Cat6;
			collideswith = FarseerGames.FarseerPhysics.CollisionCategory.Cat3 | FarseerGames.FarseerPhysics.CollisionCategory.Cat5 | FarseerGames.FarseerPhysics.CollisionCategory.Cat6;
			body.IgnoreGravity = true;

			foreach (FarseerGames.FarseerPhysics.Collisions.Geom g in geoms)
			{
				g.FrictionCoefficient = 1f;
			}

			foreach (FarseerGames.FarseerPhysics.Collisions.Geom g in geoms)
			{
				g.OnCollision += col;
			}
			animation = addComponent<Ec_Animation>(new Ec_Animation(screen, prefab, this));
			controlled = addComponent<EcControlled_AI>(new EcControlled_AI(screen, prefab, this, screen.hive));
			light = addComponent<Ec_Light>(new Ec_Light(screen, prefab, this));

			light.syncAnimation(animation);

			string[] data = PrefabManager.getPrefab(prefab, "EXTRA");
			idcorpse = int.Parse(data[0]);

			visual.syncAnimation(animation);
		}

		public bool col(FarseerGames.FarseerPhysics.Collisions.Geom g1, FarseerGames.FarseerPhysics.Collisions.Geom g2, FarseerGames.FarseerPhysics.Collisions.ContactList cl)
		{
			if (g2.Body.UserData != this.parent && g2.Body.UserData is IDamagable)
			{
				// Contact damage is dealt only while the Act1 swoop timer is still running.
				if (!timer.hasEnded((int)Timers.Act1))
					(g2.Body.UserData as IDamagable).hit(DAMAGE, 1f, Helper.safeNormalize(g2.Body.Position - this.position), HitEffect.None);
			}

			if (g2.CollisionEnabled && g2.CollisionResponseEnabled && g2.CollisionGroup != 1)
			{
				foreach (FarseerGames.FarseerPhysics.Collisions.Contact c in cl)
				{
					// The normal's Y sign is adjusted by a sign chosen from the geom indexes. A
					// contact counts as ground when that adjusted Y is negative and the normal's X
					// part is under 0.3.
					if (c.Normal.Y * Helper.boolToPosNeg(g1.Id >= c.ContactId.Geom1Index && g1.Id >= c.ContactId.Geom2Index) < 0 && Math.Abs(c.Normal.X) < 0.3f)
					{
						onground = true;
					}
				}
			}

			return true;
		}

		public void animationCallback(string id, float frame)
		{
			switch (id)
			{
				case "Attack":

					break;
			}
		}

		public override bool update(long ms)
		{
			// The controller returns the input that think filled in.
			InputState state = controlled.getState();

			bool fly = true;

			if (timer.hasEnded((int)Timers.Act1))
			{
				Vector2 move = new Vector2(state.getAnalogState(Input_Analog.PrimaryX), state.getAnalogState(Input_Analog.PrimaryY));

				if (move.LengthSquared() > 0)
				{
					this.move(ms, SPEED, MAXSPEED, move);
					animation.play("Fly", "", false);
					fly = false;
				}

				if (state.getDigitalState(Input_Digital.Act1) == Input_Digital_State.down)
				{
					Vector2 dist = target - position;
					// A swoop needs a target off to the side with a larger Y, which also rules out
					// dividing by zero.
					if (dist.X != 0 && dist.Y > 0)
					{
						// With slope 2*dy/|dx| and rise = vy²/(2*dy), vertical speed reaches zero
						// exactly above the target. For dist (100,50): dir ≈ (0.707,0.707),
						// velocity ≈ 0.354 per axis, rise ≈ 0.00125, and vy hits zero after about
						// 283 ms and 100 units across.
						Vector2 dir = Vector2.Normalize(new Vector2(Math.Sign(dist.X), (2 * dist.Y) / Math.Abs(dist.X)));

						body.LinearVelocity = dir * MAXSPEED;

						rise = (body.LinearVelocity.Y * body.LinearVelocity.Y) / (2 * dist.Y);

						timer.start((int)Timers.Act1);

						animation.playSingle("Swoop");
					}
				}
			}
			else
			{
				// During a swoop, rise is applied upward each ms, bending the dive into an arc.
				move(ms, rise, MAXSPEED, -Vector2.UnitY);
			}

			if (fly)
			{
				animation.play("Fly", "", false);
			}

			if (pointmode == PointMode.Point)
			{
				target = state.getPoint(1);
			}
			else
			{
				// Without a pointer, the aim is the analog direction scaled by AIMDIST.
				target = position + AIMDIST * new Vector2(state.getAnalogState(Input_Analog.PrimaryX), state.getAnalogState(Input_Analog.PrimaryY));
			}

			// Facing follows horizontal velocity, and zero velocity keeps the last facing.
			if (body.LinearVelocity.X < 0)
			{
				base.direction = Direction.Left;
			}
			else if (body.LinearVelocity.X > 0)
			{
				base.direction = Direction.Right;
			}

			// The next think call steers toward this position of the parent.
			targetpos = parent.position;

			onground = false;

			return base.update(ms);
		}

		public Ec_Controlled getControl()
		{
			return controlled;
		}

		public void owned(User user)
		{
			pointmode = user.input.pointmode;
		}

		public void disowned()
		{
		}

		public InputState syphonInput(ref InputState input)
		{
			// The vulture takes no input from a user and returns an empty state.
			return new InputState();
		}

		public virtual void think(AILord hive, InputState state)
		{
			Vector2 dir = Helper.safeNormalize(targetpos - position);

			state.setAnalogState(Input_Analog.PrimaryX, dir.X);
			state.setAnalogState(Input_Analog.PrimaryY, dir.Y);

			Vector2? directionoft = hive.directionToScent(position, new Scent(this.position, Scent.Smells.TARG, 1f));

			if (directionoft != null)
			{
				state.setPoint(this.position + directionoft.Value, 1);

				// Act1 is held only while the target is within AGRORANGE and no swoop is running.
				state.setDigitalState(Input_Digital.Act1, directionoft.Value.Length() < AGRORANGE && timer.hasEnded((int)Timers.Act1));
			}
		}

		public override void death()
		{
			// The corpse is spawned before kill, and base.death then marks the vulture as dying.
			screen.addEntity<VultureCorpse>(idcorpse, position);

			kill();
			base.death();
		}

		public override bool hit(float damage, float force, Vector2 hitdirection, HitEffect effect)
		{
			// Hits are ignored and return false while "Hit" or "Death" plays, unlike the base hit,
			// which returns true.
			if (!animation.isPlaying("Hit") && !animation.isPlaying("Death"))
			{

				sound.play((int)Sounds.Hit);
				// Restarting Act1 puts update back in the swoop branch, which applies the last
				// rise and turns contact damage on.
				timer.start((int)Timers.Act1);

				// For example, damage 0.1 arrives at the base hit as 0.4.
				return base.hit(damage * WEAKNESS, force, hitdirection, effect);
			}
			return false;
		}

		void IEditable.kill()
		{
			base.kill();
		}

		float IEditable.distance
		{
			get
			{
				return base.distance;
			}
		}
	}
}
