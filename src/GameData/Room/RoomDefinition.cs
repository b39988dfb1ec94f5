/*
 * Describes a room read from XML: its name, the background it uses, whether to show it, and a list
 * of object definitions read from a nested objects element. Once backgrounds are loaded,
 * deferredLoadAsset finds the named background in the shared BackgroundManager and copies its
 * thumbnail and image size. BackgroundWidth and BackgroundHeight are not read from XML; they get
 * values only from that copy or their setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using PSSRockBoshers.GameData.Background;

namespace PSSRockBoshers.GameData.Room
{
    public class RoomDefinition : IGEItemDefinition
    {

        /// <summary>
        /// Starts empty so ToLower in deferredLoadAsset has a string when the attribute is absent.
        /// </summary>
        private string m_BackgroundName = "";
        private bool m_ShowBackground;
        private int m_BackgroundWidth;
        private int m_BackgroundHeight;
        
        public string BackgroundName
        {
            get { return m_BackgroundName; }
            set { m_BackgroundName = value; }
        }

        public bool ShowBackground
        {
            get { return m_ShowBackground; }
            set { m_ShowBackground = value; }
        }

        public int BackgroundWidth
        {
            get { return m_BackgroundWidth; }
            set { m_BackgroundWidth = value; }
        }

        public int BackgroundHeight
        {
            get { return m_BackgroundHeight; }
            set { m_BackgroundHeight = value; }
        }

        private IList<RoomObjectDefinition> m_ObjectList = new List<RoomObjectDefinition>();

        public IList<RoomObjectDefinition> ObjectList
        {
            get
            {
                return m_ObjectList;
            }
        }

        public RoomDefinition()
        {
        }

        public override void deserialise(XElement node)
        {
            if (null != node.Attribute("name"))
            {
                Name = node.Attribute("name").Value;
            }

            if (null != node.Attribute("backgroundname"))
            {
                BackgroundName = node.Attribute("backgroundname").Value;
            }

            if (null != node.Attribute("showbackground"))
            {
                // bool.Parse accepts only true or false, in any case, and throws on anything else.
                ShowBackground = bool.Parse(node.Attribute("showbackground").Value);
            }

            // Objects are appended to m_ObjectList, which this method does not clear.
            XElement objectsNode = node.Element("objects");

            if (null != objectsNode)
            {
                // num must be present and numeric, and no larger than the child count, or
                // ElementAt throws.
                int numObjects = int.Parse(objectsNode.Attribute("num").Value);

                for (int i = 0; i < numObjects; i++)
                {
                    RoomObjectDefinition roomObjDef = new RoomObjectDefinition();
                    XElement roomObj = objectsNode.Elements().ElementAt(i);
                    roomObjDef.deserialise(roomObj);
                    m_ObjectList.Add(roomObjDef);
                }
            }
        }

        public void deferredLoadAsset()
        {
            // The lookup hashes the lowercased name and compares it with each background's
            // getNameHash.
            int index = BackgroundManager.getInstance().getIndexForNameHash((BackgroundName.ToLower()).GetHashCode());
            // If the background is hidden or not found, Thumb and the background size keep their
            // previous values.
            if (ShowBackground && -1 != index)
            {
                // The as cast gives null for items that are not BackgroundDefinition;
                // BackgroundManager creates only that type.
                BackgroundDefinition bgDef = BackgroundManager.getInstance().getItemForIndex(index) as BackgroundDefinition;
                Thumb = bgDef.Thumb;
                m_BackgroundWidth = bgDef.ImageWidth;
                m_BackgroundHeight = bgDef.ImageHeight;
            }            
        }
    }
}
