/*
 * Lazily created single manager for sound definitions. It sets the element name "SoundList", makes
 * SoundDefinition its item type, and adds a way to stop the sounds that loop.
 */
namespace PSSRockBoshers.GameData.Sound
{
    public class SoundManager : IGEItemManager
    {
        private static SoundManager m_Instance = null;

        private SoundManager()
        {
            m_SerialisationElementName = "SoundList";
        }

        public static SoundManager getInstance()
        {
            if (null == m_Instance)
            {
                m_Instance = new SoundManager();
            }
            return m_Instance;
        }

        public override IGEItemDefinition createItemDefinition()
        {
            return new SoundDefinition();
        }

        public void stopAllLoopingSounds()
        {
            // Every item is cast to SoundDefinition, the only type createItemDefinition makes.
            // Only looping sounds are stopped, so one-shot sounds play to their end.
            foreach (SoundDefinition soundDef in m_ItemList)
            {
                if (soundDef.Loop)
                {
                    soundDef.stop();
                }
            }
        }
    }
}
