/*
 * Shows timing text: each update writes the target screen's entity, draw, sound and physics times
 * into its visual's subimage. update reads fpstarget without a check, so setFPSTarget must run
 * before the first update.
 */
using Microsoft.Xna.Framework;

using RenvoLix;

namespace Strength_In_Arms
{
	public class FPSDisplay : Entity
	{
		private ScreenPhysic_Game fpstarget;

		#region Components

			private Ec_Visual visual;

		#endregion

		public FPSDisplay(Screen screen, Entity parent, int prefab)
			: base(screen, parent, prefab)
		{
			visual = addComponent<Ec_Visual>(new Ec_Visual(screen, prefab, this));
		}

		public void setFPSTarget(ScreenPhysic_Game fpstarget)
		{
			this.fpstarget = fpstarget;
		}

		public override bool update(long ms)
		{
			visual.visual.subimage = "Entitiy: " + fpstarget.entitytime + "  Draw: " + fpstarget.drawtime + "  Sound: " + fpstarget.soundtime + "  Physics: " + fpstarget.physictime;

			return base.update(ms);
		}
	}
}
