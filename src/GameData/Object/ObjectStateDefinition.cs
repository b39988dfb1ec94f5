/*
 * Describes one state of an object: the sprite to show, stored as a name hash; the update
 * function's name with two data strings and their hashes; display, pause and collision flags;
 * damage and reflection settings; and the nested list of event definitions.
 * ObjectInstance.changeState finds it through ObjectDefinition.getState.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace PSSRockBoshers.GameData.Object
{
    public class ObjectStateDefinition : IGEItemDefinition
    {
        private int m_SpriteNameHash;
        private string m_UpdateFunctionName;
        private IList<ObjectEventDefinition> m_EventList;
        private bool m_Visible;
        private bool m_Collidable;
        private bool m_DontPause;
        private int m_TakeDamageFrom;
        private int m_DontOverlap;
        private int m_Reflect;
        private bool m_ReflectLR;
        private bool m_ReflectUD;
        private string m_UpdateData1;
        private string m_UpdateData2;
        private int m_UpdateData1Hash;
        private int m_UpdateData2Hash;

        public int SpriteNameHash { get { return m_SpriteNameHash; } }
        public string UpdateFunctionName { get { return m_UpdateFunctionName; } }
        public IList<ObjectEventDefinition> EventList { get { return m_EventList; } }
        public bool Visible { get { return m_Visible; } }

        /// <summary>
        /// A collidable (solid) state blocks movement
        /// </summary>
        public bool Collidable { get { return m_Collidable; } }
        public bool DontPause { get { return m_DontPause; } }
        public int TakeDamageFrom { get { return m_TakeDamageFrom; } }
        public int DontOverlap { get { return m_DontOverlap; } }
        public int Reflect { get { return m_Reflect; } }
        public bool ReflectLR { get { return m_ReflectLR; } }
        public bool ReflectUD { get { return m_ReflectUD; } }
        public string UpdateData1 { get { return m_UpdateData1; } }
        public string UpdateData2 { get { return m_UpdateData2; } }
        public int UpdateData1Hash { get { return m_UpdateData1Hash; } }
        public int UpdateData2Hash { get { return m_UpdateData2Hash; } }

        public override void deserialise(XElement node)
        {
            if (null != node.Attribute("name"))
            {
                Name = node.Attribute("name").Value;
            }
            // Only the hash is kept. It is lower-cased and hashed the same way as Name, so it can
            // be compared with a sprite definition's getNameHash.
            m_SpriteNameHash = readString(node, "spritename", "").ToLower().GetHashCode();
            // Absent gives "None", the same default as an event's condition.
            m_UpdateFunctionName = readString(node, "updatefunction", "None");
            // Visible defaults to true; every other flag here defaults to false and every int to
            // 0.
            m_Visible = readBool(node, "visible", true);
            m_Collidable = readBool(node, "collidable", false);
            m_DontPause = readBool(node, "dontpause", false);
            m_TakeDamageFrom = readInt(node, "takedamagefrom", 0);
            m_DontOverlap = readInt(node, "dontoverlap", 0);
            m_Reflect = readInt(node, "reflect", 0);
            m_ReflectLR = readBool(node, "reflectlr", false);
            m_ReflectUD = readBool(node, "reflectud", false);
            m_UpdateData1 = readString(node, "updatedata1", "");
            m_UpdateData2 = readString(node, "updatedata2", "");
            // Hashes are computed once at load with the same lower-casing as names, so lookups
            // during play compare ints.
            m_UpdateData1Hash = m_UpdateData1.ToLower().GetHashCode();
            m_UpdateData2Hash = m_UpdateData2.ToLower().GetHashCode();
            // An absent events element gives an empty list.
            m_EventList = readList<ObjectEventDefinition>(node, "events");
        }
    }
}
