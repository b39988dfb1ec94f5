/*
 * Describes one object type. deserialise reads its flags, the hash of its initial state name, ten
 * float data registers and the nested list of states; getState finds a state by name hash.
 * ObjectInstance copies Data into each instance and starts it in the state named by
 * InitialStateHash.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace PSSRockBoshers.GameData.Object
{
    public class ObjectDefinition : IGEItemDefinition
    {
        public const int kNumDataRegisters = 10;

        private int m_InflictDamageAs;
        private bool m_Global;
        private bool m_ExcludeFromCollision;
        private int m_InitialStateHash;
        private float[] m_Data = new float[kNumDataRegisters];
        private IList<ObjectStateDefinition> m_StateList;

        public int InflictDamageAs { get { return m_InflictDamageAs; } }
        public bool Global { get { return m_Global; } }
        public bool ExcludeFromCollision { get { return m_ExcludeFromCollision; } }
        public int InitialStateHash { get { return m_InitialStateHash; } }

        /// <summary>
        /// The data registers 1 to 10 each instance starts with; register 1 is the object's life.
        /// </summary>
        public float[] Data { get { return m_Data; } }

        /// <summary>
        /// This is a linear search that returns null when no state has the hash, so callers must
        /// check. It needs deserialise to have run first, because before that m_StateList is null.
        /// </summary>
        public ObjectStateDefinition getState(int stateNameHash)
        {
            foreach (ObjectStateDefinition stateDef in m_StateList)
            {
                if (stateDef.getNameHash() == stateNameHash)
                {
                    return stateDef;
                }
            }
            return null;
        }

        public override void deserialise(XElement node)
        {
            if (null != node.Attribute("name"))
            {
                Name = node.Attribute("name").Value;
            }
            m_InflictDamageAs = readInt(node, "inflictdamageas", 0);
            m_Global = readBool(node, "global", false);
            m_ExcludeFromCollision = readBool(node, "excludefromcollision", false);
            // Hashed with the same lower-casing as Name, so it can be compared directly with a
            // state's getNameHash.
            m_InitialStateHash = readString(node, "initialstate", "").ToLower().GetHashCode();
            for (int i = 0; i < kNumDataRegisters; i++)
            {
                // Attributes data1 to data10 fill indices 0 to 9; a missing one is 0.
                // InvariantCulture makes "1.5" parse with a dot whatever the machine's locale.
                m_Data[i] = float.Parse(readString(node, "data" + (i + 1), "0"), CultureInfo.InvariantCulture);
            }
            m_StateList = readList<ObjectStateDefinition>(node, "states");
        }
    }
}
