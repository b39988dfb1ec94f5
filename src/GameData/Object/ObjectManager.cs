/*
 * Lazily created single manager for object definitions. It sets the element name "ObjectList" for
 * the base IGEItemManager and supplies ObjectDefinition as the item type through
 * createItemDefinition.
 */
namespace PSSRockBoshers.GameData.Object
{
    public class ObjectManager : IGEItemManager
    {
        private static ObjectManager m_Instance = null;

        private ObjectManager()
        {
            m_SerialisationElementName = "ObjectList";
        }

        /// <summary>
        /// Created on the first call; later calls return the same instance.
        /// </summary>
        public static ObjectManager getInstance()
        {
            if (null == m_Instance)
            {
                m_Instance = new ObjectManager();
            }
            return m_Instance;
        }

        public override IGEItemDefinition createItemDefinition()
        {
            return new ObjectDefinition();
        }
    }
}
