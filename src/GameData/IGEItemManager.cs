/*
 * Base for managers that keep an ordered list of item definitions loaded from XML. A subclass sets
 * m_SerialisationElementName and supplies createItemDefinition. deserialise clears the list, finds
 * that child element and builds one item per child in document order. Lookups go by name hash
 * through a linear search and return -1 or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using PSSRockBoshers;

namespace PSSRockBoshers.GameData
{
    public abstract class IGEItemManager
    {
        public IList<IGEItemDefinition> m_ItemList;
        
        public IList<IGEItemDefinition> ItemList
        {
            get
            {
                return m_ItemList;
            }
        }

        protected string m_SerialisationElementName = null;

        protected IGEItemManager()
        {
            m_ItemList = new List<IGEItemDefinition>();
        }

        public void reset()
        {
            m_ItemList.Clear();
        }

        /// <summary>
        /// Returns the first match, so if two items share a hash the later one is never found by
        /// hash.
        /// </summary>
        public int getIndexForNameHash(int nameHash)
        {
            for (int n = 0; n < m_ItemList.Count; n++)
            {
                if (m_ItemList[n].getNameHash() == nameHash)
                {
                    return n;
                }
            }

            return -1;
        }

        /// <summary>
        /// No bounds check: an index outside 0 to Count-1 throws from the list.
        /// </summary>
        public IGEItemDefinition getItemForIndex(int index)
        {
            return m_ItemList[index];
        }

        public IGEItemDefinition getItemForNameHash(int name)
        {
            int index = getIndexForNameHash(name);
            if (-1 != index)
            {
                return getItemForIndex(index);
            }

            return null;
        }

        public abstract IGEItemDefinition createItemDefinition();

        public void deserialise(XElement docNode)
        {
            // Clearing first makes a reload replace the list instead of appending to it.
            reset();
            
            XElement defNode = docNode.Element(m_SerialisationElementName);

            if (null != defNode)
            {
                // num must be present and numeric. If it exceeds the number of children, ElementAt
                // throws; children beyond num are ignored. A missing list element leaves the list
                // empty.
                int numItems = int.Parse(defNode.Attribute("num").Value);
                for (int item = 0; item < numItems; item++)
                {
                    IGEItemDefinition itemDef = createItemDefinition();
                    XElement node = defNode.Elements().ElementAt(item);
                    itemDef.deserialise(node);
                    m_ItemList.Add(itemDef);
                }
            }
        }
    }
}
