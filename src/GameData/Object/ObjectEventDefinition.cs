/*
 * Describes one event of an object state: the condition name, the options, two data values, an
 * optional sound and a list of changes. Each data attribute is stored as text, as a lower-cased
 * hash and as numbers, all computed once at load, so the code that handles the event can read the
 * form it needs without parsing during play. ObjectEventInstance resolves ConditionName into a
 * condition and allocates one change instance for each entry of ChangeList.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

using PSSRockBoshers.GameData.Sound;

namespace PSSRockBoshers.GameData.Object
{
    public class ObjectEventDefinition : IGEItemDefinition
    {
        private string m_ConditionName;
        private bool m_SingleShot;
        private int m_OnDamageFrom;
        private string m_Data1;
        private int m_Data1Int;
        private int m_Data1Hash;
        private string m_Data2;
        private int m_Data2Int;
        private float m_Data2Float;
        private int m_Data2Hash;
        private SoundDefinition m_SoundDef;
        private IList<ObjectChangeDefinition> m_ChangeList;

        /// <summary>
        /// The name of the condition, as EventConditionFactory knows it
        /// </summary>
        public string ConditionName { get { return m_ConditionName; } }
        public bool SingleShot { get { return m_SingleShot; } }
        public int OnDamageFrom { get { return m_OnDamageFrom; } }
        public string Data1String { get { return m_Data1; } }
        public int Data1Int { get { return m_Data1Int; } }
        public int Data1StringHash { get { return m_Data1Hash; } }
        public string Data2String { get { return m_Data2; } }
        public int Data2Int { get { return m_Data2Int; } }
        public float Data2Float { get { return m_Data2Float; } }
        public int Data2StringHash { get { return m_Data2Hash; } }

        /// <summary>
        /// The sound played when the event fires, if any
        /// </summary>
        public SoundDefinition SoundDef { get { return m_SoundDef; } }
        public IList<ObjectChangeDefinition> ChangeList { get { return m_ChangeList; } }

        public override void deserialise(XElement node)
        {
            if (null != node.Attribute("name"))
            {
                Name = node.Attribute("name").Value;
            }
            // An absent condition becomes "None"; ObjectEventInstance.initialise passes this text
            // unchanged to EventConditionFactory.
            m_ConditionName = readString(node, "condition", "None");
            m_SingleShot = readBool(node, "singleshot", false);
            m_OnDamageFrom = readInt(node, "ondamagefrom", 0);

            m_Data1 = readString(node, "data1", "");
            m_Data1Hash = m_Data1.ToLower().GetHashCode();
            // TryParse leaves 0 when the text is not an integer: "12" gives 12, "door" gives 0,
            // and nothing is thrown.
            int.TryParse(m_Data1, out m_Data1Int);

            m_Data2 = readString(node, "data2", "");
            m_Data2Hash = m_Data2.ToLower().GetHashCode();
            int.TryParse(m_Data2, out m_Data2Int);
            // "0.5" gives Data2Float 0.5 but Data2Int 0, because int.TryParse fails on the dot.
            float.TryParse(m_Data2, CultureInfo.InvariantCulture, out m_Data2Float);

            // The sound manager is read first, so the sound is already registered
            m_SoundDef = SoundManager.getInstance().getItemForNameHash(readString(node, "sound", "").ToLower().GetHashCode()) as SoundDefinition;

            // An absent changes element gives an empty list, so initialise then allocates no
            // changes.
            m_ChangeList = readList<ObjectChangeDefinition>(node, "changes");
        }
    }
}
