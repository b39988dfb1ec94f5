/*
 * Owns the single active RoomInstance and the global objects shared by every room. The constructor
 * fills each object pool once, initialiseGlobalObjects builds the global instances, and
 * initialiseRoom tears down the current room and builds the named one from its definitions. The
 * remaining methods forward to the active room and return false or null while there is none.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using Sce.PlayStation.Core;

using PSSRockBoshers.GameData.Object;
using PSSRockBoshers.GameData.Sprite;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Room
{
	public class RoomManager : IGEItemManager
	{
		private RoomInstance m_RoomInstance = null;
		
		public RoomInstance RoomInstance
		{
			get { return m_RoomInstance; }
		}
		
		private List<RoomObjectInstance> m_GlobalList = new List<RoomObjectInstance>();
		
		/// <summary>
		/// The pools are filled only here, so the manager must exist, typically through
		/// getInstance, before any room or object is allocated.
		/// </summary>
		public RoomManager ()
		{
			m_SerialisationElementName = "RoomList";
			
			// initialise static object lists
			RoomInstance.initialiseObjectList();
			RoomObjectInstance.initialiseObjectList();
			SpriteInstance.initialiseObjectList();
			ObjectChangeInstance.initialiseObjectList();
			ObjectStateInstance.initialiseObjectList();
			ObjectEventInstance.initialiseObjectList();
			ObjectInstance.initialiseObjectList();
			RoomObjectDefinition.initialiseObjectList();
		}
		
		private static RoomManager m_Instance = null;
		
		public static RoomManager getInstance()
		{
			if(null == m_Instance)
			{
				m_Instance = new RoomManager();
			}
			
			return (m_Instance);
		}
		
		public override IGEItemDefinition createItemDefinition ()
		{
			return new RoomDefinition();
		}
		
		/// <summary>
		/// Each Global definition gets one initialised instance named Global at 0,0;
		/// RoomInstance.deinitialise checks that name to keep these alive between rooms. Calling
		/// this method twice adds a second set.
		/// </summary>
		public void initialiseGlobalObjects()
		{
			foreach(ObjectDefinition objDef in ObjectManager.getInstance().m_ItemList)
			{
				if(true == objDef.Global)
				{
					RoomObjectDefinition roomObjDef = new RoomObjectDefinition();
					roomObjDef.ObjectDef = objDef;
					roomObjDef.Name = "Global";
					roomObjDef.X = 0;
					roomObjDef.Y = 0;
					RoomObjectInstance roomObjInst = RoomObjectInstance.allocateObject(roomObjDef);
					roomObjInst.initialise();
					m_GlobalList.Add(roomObjInst);
				}
			}
		}
		
		/// <summary>
		/// The old room is always freed first, so when no definition's Name matches roomName the
		/// method returns false and leaves no active room.
		/// </summary>
		public bool initialiseRoom( string roomName )
		{
			bool bInitialisedRoom = false;
			
			// deinitialise current room if valid
			if(null != m_RoomInstance)
			{
				m_RoomInstance.deinitialise();
				m_RoomInstance = null;
			}
			
			// validate free lists
			RoomInstance.validateObjects();
			RoomObjectInstance.validateObjects();
			RoomObjectDefinition.validateObjects();
			SpriteInstance.validateObjects();
			ObjectInstance.validateObjects();
			ObjectChangeInstance.validateObjects();
			ObjectStateInstance.validateObjects();
			ObjectEventInstance.validateObjects();
			
			// find room def corresponding to roomName
			RoomDefinition roomDef = null;
			foreach(RoomDefinition curRoomDef in m_ItemList)
			{
				if(0 == roomName.CompareTo(curRoomDef.Name))
				{
					roomDef = curRoomDef;
					break;
				}
			}
			
			// initialise room instance
			if(null != roomDef)
			{
				m_RoomInstance = RoomInstance.allocateObject(roomDef);
				m_RoomInstance.initialise(m_GlobalList);
				bInitialisedRoom = true;
			}
			
			return (bInitialisedRoom);
		}
		
		public void updateRoom( float deltaTime )
		{
			if(null != m_RoomInstance)
				m_RoomInstance.update(deltaTime);
		}
		
		public void renderRoom( Renderer renderer )
		{
			if(null != m_RoomInstance)
				m_RoomInstance.render(renderer);
		}
		
		public bool canMoveTo( RoomObjectInstance roomObjInst, int x, int y, int w, int h, bool bBuildList )
		{
			// With no room loaded this reports false, the same answer as a blocked move.
			if( null == m_RoomInstance ) return (false);
			return m_RoomInstance.canMoveTo( roomObjInst, x, y, w, h, bBuildList );
		}
		
		public List<RoomObjectInstance> getRoomObjectInstanceByNameHash( int nameHash )
		{
			if( null == m_RoomInstance ) return (null);
			return m_RoomInstance.getRoomObjectInstanceByNameHash( nameHash );
		}
		
		public List<RoomObjectInstance> getRoomObjectInstanceByOverlap( int x, int y, int w, int h )
		{
			if( null == m_RoomInstance ) return (null);
			return m_RoomInstance.getRoomObjectInstanceByOverlap( x, y, w, h );
		}
	}
}
