/*
 * One sound effect. deserialise reads only the file name and the loop flag; deferredLoadAsset
 * later opens the file under /Application/sound/ and creates a player for it. Until that succeeds
 * m_Player is null and play and stop do nothing; a failed load is caught and leaves it that way.
 */
using System;
using System.Xml.Linq;

using Sce.PlayStation.Core.Audio;

namespace PSSRockBoshers.GameData.Sound
{
    public class SoundDefinition : IGEItemDefinition
    {
        private string m_FileName;
        private bool m_Loop;
        private Sce.PlayStation.Core.Audio.Sound m_Sound = null;
        private SoundPlayer m_Player = null;

        public bool Loop
        {
            get { return m_Loop; }
        }

        public override void deserialise(XElement node)
        {
            if (null != node.Attribute("name"))
            {
                Name = node.Attribute("name").Value;
            }
            m_FileName = readString(node, "filename", null);
            m_Loop = readBool(node, "loop", false);
        }

        public void deferredLoadAsset()
        {
            try
            {
                m_Sound = new Sce.PlayStation.Core.Audio.Sound("/Application/sound/" + m_FileName);
                m_Player = m_Sound.CreatePlayer();
                // The loop flag is fixed on the player when it is created.
                m_Player.Loop = m_Loop;
            }
            catch (Exception)
            {
            }
        }

        public void play()
        {
            if (null != m_Player)
            {
                // The volume is recomputed on each play as 0.2 times the SFX volume, so a setting
                // of 1 gives 0.2 and 0.5 gives 0.1.
                m_Player.Volume = 0.2f * GameState.getInstance().getSFXVolume();
                m_Player.Play();
            }
        }

        public void stop()
        {
            // Stops the player only while it reports Playing.
            if (null != m_Player && SoundStatus.Playing == m_Player.Status)
            {
                m_Player.Stop();
            }
        }
    }
}
