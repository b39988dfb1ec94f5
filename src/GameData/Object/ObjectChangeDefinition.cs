/*
 * Reads one object-change entry from an XML element and holds its target object name, its change
 * type, two optional values and two flags. Each value is parsed once into four forms: the string,
 * a hash of its lowercase text, an int and a float. Later code can then read whichever form it
 * needs without parsing again. An absent attribute leaves the default in place: ChangeType "None",
 * null strings and zero numbers.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace PSSRockBoshers.GameData.Object
{
	public class ObjectChangeDefinition : IGEItemDefinition
	{
		private string m_ObjectName = null;
		public string ObjectName
		{
			get{ return m_ObjectName; }
			set{ 
				m_ObjectName = value;
				// Lowercasing before hashing gives the same hash to names that differ only in
				// letter case. A null value would throw at ToLower.
				m_ObjectNameHash = m_ObjectName.ToLower().GetHashCode();
			}
		}
		
		private int m_ObjectNameHash = 0;
		public int ObjectNameHash
		{
			get{ return m_ObjectNameHash; }
		}
		
		private string m_ChangeType = "None";
		public string ChangeType
		{
			get{ return m_ChangeType; }
			set{ m_ChangeType = value;	}
		}
		
		/// <summary>
		/// Worked example: for "2.5" the int parse fails and leaves Value1Int at 0 while
		/// Value1Float becomes 2.5; for "3" they become 3 and 3.0.
		/// </summary>
		private string m_Value1 = null;
		private int m_Value1Hash = 0;
		private int m_Value1Int = 0;
		public int Value1Int
		{
			get{ return m_Value1Int; }
		}
		public string Value1String
		{
			get{ return m_Value1; }
		}
		private float m_Value1Float = 0;
		public float Value1Float
		{
			get{ return m_Value1Float; }
		}
		public int Value1StringHash
		{
			get{ return m_Value1Hash; }
		}
		
		private string m_Value2 = null;
		private int m_Value2Hash = 0;
		private int m_Value2Int = 0;
		public int Value2Int
		{
			get{ return m_Value2Int; }
		}
		public string Value2String
		{
			get{ return m_Value2; }
		}
		private float m_Value2Float = 0;
		public float Value2Float
		{
			get{ return m_Value2Float; }
		}
		public int Value2StringHash
		{
			get{ return m_Value2Hash; }
		}
		
		private bool m_Inc = false;
		public bool Inc
		{
			get{ return m_Inc; }
			set{ m_Inc = value; }
		}
		
		private bool m_Dec = false;
		public bool Dec
		{
			get{ return m_Dec; }
			set{ m_Dec = value; }
		}
		
		public ObjectChangeDefinition()
		{
		}
		
		public override void deserialise(System.Xml.Linq.XElement node)
		{
			if(null != node.Attribute("name") )
			{
				Name = node.Attribute("name").Value;
			}
			
			if(null != node.Attribute("objectname") )
			{
				ObjectName = node.Attribute("objectname").Value;
			}
			
			if(null != node.Attribute("type") )
			{
				ChangeType = node.Attribute("type").Value;
			}
			
			if(null != node.Attribute("value1") )
			{
				m_Value1 = node.Attribute("value1").Value;
				m_Value1Hash = m_Value1.ToLower().GetHashCode();
				int.TryParse( m_Value1, out m_Value1Int );
				// Invariant culture makes '.' the decimal separator whatever the device locale is.
				float.TryParse( m_Value1, CultureInfo.InvariantCulture, out m_Value1Float );
			}
			
			if(null != node.Attribute("value2") )
			{
				m_Value2 = node.Attribute("value2").Value;
				m_Value2Hash = m_Value2.ToLower().GetHashCode();
				int.TryParse( m_Value2, out m_Value2Int );
				float.TryParse( m_Value2, CultureInfo.InvariantCulture, out m_Value2Float );
			}
			
			if(null != node.Attribute("inc") )
			{
				// bool.Parse accepts only true or false, in any letter case, and throws on
				// anything else, which stops deserialise before dec is read.
				Inc = bool.Parse( node.Attribute("inc").Value );
			}
			
			if(null != node.Attribute("dec") )
			{
				Dec = bool.Parse( node.Attribute("dec").Value );
			}
		}
	}
}
