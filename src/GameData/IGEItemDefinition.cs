/*
 * Abstract base for every definition read from XML. Each subclass fills itself in deserialise
 * using the protected readers; when an attribute is absent they fall back to a default, and
 * otherwise they parse the attribute's text. Setting Name also stores a hash of the lower-cased
 * name, so getNameHash lets lookups compare ints and match names without regard to case. readList
 * builds nested child definitions by creating each T and calling its deserialise. loadThumb loads
 * a texture from the base file name and leaves Thumb as it was if loading throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Sce.PlayStation.Core.Graphics;

namespace PSSRockBoshers.GameData
{
    public abstract class IGEItemDefinition
    {
        private string m_Name = null;
        /// <summary>
        /// Stays 0 until Name is set.
        /// </summary>
        private int m_NameHash = 0;
        private Texture2D m_Thumb = null;

        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                // The name is lower-cased before hashing, so "Rock" and "rock" give the same hash;
                // a null name throws here.
                m_NameHash = m_Name.ToLower().GetHashCode();
            }
        }

        public Texture2D Thumb
        {
            get { return m_Thumb; }
            set { m_Thumb = value; }
        }

        public int getNameHash()
        {
            return m_NameHash;
        }

        public abstract void deserialise(XElement node);

        // The value of the node's attribute, or the given default where the node has none
        protected static string readString(XElement node, string attribute, string value)
        {
            XAttribute attr = node.Attribute(attribute);
            return (null != attr) ? attr.Value : value;
        }

        protected static int readInt(XElement node, string attribute, int value)
        {
            // The default is turned into text and parsed back, so an absent attribute yields the
            // default, while a present but non-numeric one throws from int.Parse.
            return int.Parse(readString(node, attribute, value.ToString()));
        }

        protected static bool readBool(XElement node, string attribute, bool value)
        {
            // bool.Parse accepts "true" or "false" in any case; any other text throws.
            return bool.Parse(readString(node, attribute, value.ToString()));
        }

        // The items of a nested list such as <states num="2">, each deserialised in turn
        protected static IList<T> readList<T>(XElement node, string listName) where T : IGEItemDefinition, new()
        {
            IList<T> itemList = new List<T>();
            XElement listNode = node.Element(listName);
            // When the list element is absent the result is an empty list, not null.
            if (null != listNode)
            {
                // The num attribute must be present. Children are taken by position, so a num
                // larger than the child count throws from ElementAt, and children beyond num are
                // ignored.
                int numItems = int.Parse(listNode.Attribute("num").Value);
                for (int item = 0; item < numItems; item++)
                {
                    T itemDef = new T();
                    itemDef.deserialise(listNode.Elements().ElementAt(item));
                    itemList.Add(itemDef);
                }
            }
            return itemList;
        }

        protected void loadThumb(string fileName)
        {
            try
            {

                // Load the texture from the filename, ignoring the path
                int pos = fileName.LastIndexOf("\\");
                int extpos = fileName.LastIndexOf(".");
                if (pos > 0)
                {
                    // With "sprites\\rock.png", pos is at the backslash and extpos at the dot, so
                    // the name is "rock". A path with no backslash, or only one at index 0, is
                    // passed whole, extension included.
                    string name = fileName.Substring(pos + 1, extpos - pos - 1);
                    Thumb = TextureLoader.Load(name);
                }
                else
                {
                    Thumb = TextureLoader.Load(fileName);
                }
                
            }
            catch (Exception)
            {
                
            }
        }
    }
}
