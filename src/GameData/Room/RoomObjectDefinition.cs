/*
 * Keeps a fixed pool of 256 reusable records, each placing an object definition at an x/y position
 * read from XML attributes. initialiseObjectList fills the shared free list once; allocateObject
 * then moves the first free record to the used list, and freeObject or deinitialise moves it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using PSSRockBoshers.GameData.Object;
using PSSRockBoshers.GameData.Sprite;

namespace PSSRockBoshers.GameData.Room
{
	public class RoomObjectDefinition : IGEItemDefinition
	{
		const int kMaxNumRoomObjectDefinitionInstances = 256;
		static IList<RoomObjectDefinition> m_FreeObjectList = new List<RoomObjectDefinition>(kMaxNumRoomObjectDefinitionInstances);
		static IList<RoomObjectDefinition> m_UsedObjectList = new List<RoomObjectDefinition>(kMaxNumRoomObjectDefinitionInstances);
		
		// instance variables
		private ObjectDefinition m_Object;
		private int m_X;
		private int m_Y;
		
		// properties
		public ObjectDefinition ObjectDef
		{
			get{ return m_Object; }
			set{ m_Object = value; }
		} 
		
		public int X
		{
			get{ return m_X; }
			set{ m_X = value; }
		} 
		
		public int Y
		{
			get{ return m_Y; }
			set{ m_Y = value; }
		} 
		
		public static void initialiseObjectList()
		{
			for(int i = 0; i < kMaxNumRoomObjectDefinitionInstances; i++)
			{
				m_FreeObjectList.Add(new RoomObjectDefinition());
			}
		}
		
		public static RoomObjectDefinition allocateObject()
		{
			// An empty free list, whether before initialisation or once all 256 records are taken,
			// makes this index throw.
			RoomObjectDefinition obj = m_FreeObjectList[0];
			m_FreeObjectList.Remove(obj);
			m_UsedObjectList.Add(obj);
			return (obj);
		}
		
		public static void freeObject( RoomObjectDefinition obj )
		{
			// This check makes freeing twice, or freeing a record never allocated, do nothing, so
			// the free list never gains duplicates.
			if(true == m_UsedObjectList.Contains(obj))
			{
				m_UsedObjectList.Remove(obj);
				m_FreeObjectList.Add(obj);
			}
		}
		
		public static void validateObjects()
		{
		}
		
		public static int getNumFreeObjects()
		{
			return (m_FreeObjectList.Count);
		}
		
		public static int getTotalNumObjects()
		{
			return (kMaxNumRoomObjectDefinitionInstances);
		}
		
		public RoomObjectDefinition ()
		{
		}
		
		public void deinitialise()
		{
			freeObject(this);
		}
		
		public override void deserialise (XElement node)
		{
			if(null != node.Attribute("name"))
			{
				Name = node.Attribute("name").Value;
			}
			
			if(null != node.Attribute("objectname"))
			{
				string objectname = node.Attribute("objectname").Value;
				// The name is lowercased before hashing, so "Rock" and "rock" find the same entry;
				// the as-cast leaves ObjectDef null if the item is not an ObjectDefinition.
				int index = ObjectManager.getInstance().getIndexForNameHash((objectname.ToLower()).GetHashCode());
				ObjectDef = ObjectManager.getInstance().getItemForIndex(index) as ObjectDefinition;
			}
			
			// An absent attribute leaves the field as it was, which may be a value from this
			// pooled record's earlier use.
			if(null != node.Attribute("xpos"))
			{
				X = Int32.Parse(node.Attribute("xpos").Value);
			}
			
			if(null != node.Attribute("ypos"))
			{
				Y = Int32.Parse(node.Attribute("ypos").Value);
			}
		}
	}
}
