/*
 * Tracks the playing instances of a fixed set of sounds. The data string lists SoundManager ids
 * separated by |, and play takes a slot index into that list. updateVolume is called repeatedly:
 * it applies a volume to playing instances and drops disposed and stopped ones. It reports when
 * the list has been detached and nothing is playing, so its owner can discard it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace RenvoLix
{
    public class SoundList
    {
        private bool active;
        private float volume;
        private int[] idlookup;
        private BufferedList<SoundEffectInstance>[] sounds;
        public Vector2 position;

        public SoundList(string datastring)
        {
            this.active = true;
            this.volume = 0;

            List<int> idlookuplist = new List<int>();
            List<BufferedList<SoundEffectInstance>> soundslist = new List<BufferedList<SoundEffectInstance>>();

            // Each entry must parse as an int; an empty string throws.
            string[] datagroup = datastring.Split('|');
            foreach (string data in datagroup)
            {
                idlookuplist.Add(int.Parse(data));
                soundslist.Add(new BufferedList<SoundEffectInstance>());
            }

            this.idlookup = idlookuplist.ToArray();
            this.sounds = soundslist.ToArray();
        }

        public void detatch()
        {
            this.active = false;
        }

        public void play(int idsound)
        {
            // idsound is a slot index, not a SoundManager id: with data 4|9, play(1) plays sound
            // 9.
            SoundEffectInstance soundeffect = SoundManager.getSound(this.idlookup[idsound]);
            soundeffect.Play();
            this.sounds[idsound].add(soundeffect);
        }

        public bool updateVolume(float volume)
        {
            // The given volume is multiplied by SoundManager.volume: 0.5 with a global 0.8 gives
            // 0.4.
            this.volume = volume*SoundManager.volume;

            bool playing = false;
            foreach (BufferedList<SoundEffectInstance> list in sounds)
            {
                foreach (SoundEffectInstance soundeffect in list)
                {
                    if (soundeffect.IsDisposed)
                    {
                        list.remove(soundeffect);
                    }
                    else
                    {
                        // Paused instances are kept but do not receive the new volume.
                        if (soundeffect.State == SoundState.Playing)
                        {
                            playing = true;
                            soundeffect.Volume = this.volume;
                        }
                        else if (soundeffect.State == SoundState.Stopped)
                        {
                            list.remove(soundeffect);
                        }
                    }
                }
            }

            // True only after detatch has been called and once no tracked instance is playing.
            if (!this.active && !playing)
                return true;
            else
                return false;
        }
    }
}
