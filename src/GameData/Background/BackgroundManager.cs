/*
 * Keeps one shared manager for background entries, which reads the BackgroundList element and
 * creates a BackgroundDefinition for each child through the base deserialise.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace PSSRockBoshers.GameData.Background
{
    public class BackgroundManager : IGEItemManager
    {
        private static BackgroundManager m_Instance = null;

        private BackgroundManager()
        {
            m_SerialisationElementName = "BackgroundList";
        }

        /// <summary>
        /// The instance is created on the first call; rooms look backgrounds up through it.
        /// </summary>
        public static BackgroundManager getInstance()
        {
            if (null == m_Instance)
            {
                m_Instance = new BackgroundManager();
            }
            return m_Instance;
        }

        public override IGEItemDefinition createItemDefinition()
        {
            return new BackgroundDefinition();
        }
    }
}
