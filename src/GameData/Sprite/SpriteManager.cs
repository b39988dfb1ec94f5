/*
 * Single shared item manager that creates SpriteDefinition objects for its IGEItemManager base and
 * gives it the serialisation element name "SpriteList".
 */
namespace PSSRockBoshers.GameData.Sprite
{
    public class SpriteManager : IGEItemManager
    {
        /**
         * STATIC METHODS AND DATA
         **/
        private static SpriteManager m_Instance = null;


        /**
         * CLASS METHODS
         **/
        public SpriteManager()
        {
            m_SerialisationElementName = "SpriteList"; // match the file name on loading.
        }

        /// <summary>
        /// Created on first call; the constructor is still public, so other instances can exist
        /// beside this one.
        /// </summary>
        public static SpriteManager getInstance()
        {
            if( null == m_Instance )
            {
                m_Instance = new SpriteManager();
            }
            return m_Instance;
        }


        /// <summary>
        /// Each call returns a new, empty SpriteDefinition.
        /// </summary>
        public override IGEItemDefinition createItemDefinition()
        {
            return new SpriteDefinition();
        }
    }
}
