/*
 * Gives an entity positional sounds: the SOUNDS segment of the prefab names a list that is
 * registered with the screen, update moves it to the entity's position, play picks a sound by
 * index, and delete detaches the list.
 */
using Microsoft.Xna.Framework;

namespace RenvoLix {
    public class Ec_Sound : Ec {
        Entity entity;
        SoundList sounds;

        public Ec_Sound(Screen screen, int prefab, Entity entity) : base(screen) {
            this.entity = entity;
            string[] soundData = PrefabManager.getPrefab(prefab, "SOUNDS");
            sounds = new SoundList(soundData[0]);
            screen.addSound(sounds);
        }

        public override void delete() {
            sounds.detatch();
        }

        public void play(int idsound) {
            sounds.play(idsound);
        }

        public override void update(long ms) {
            sounds.position = entity.position;
        }
    }
}
