/*
 * Runs one live room: a small fixed pool of rooms is handed out by allocateObject, filled in
 * initialise from a RoomDefinition plus shared global objects, then driven each frame by update
 * and render. Every object is indexed two ways: in a 16 by 16 screen grid used for collision
 * tests, and in lists keyed by its object definition's name hash used for lookups by type. Both
 * indexes must be kept in step whenever an object enters or leaves m_ObjectInstList. Each update
 * runs update1, the per-cell pair test and update2, then applies deletions and queued additions,
 * in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Sce.PlayStation.Core;

using PSSRockBoshers.GameData.Object;
using PSSRockBoshers.GameData.Sprite;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Room
{
	public class RoomInstance
	{
		public IList<RoomObjectInstance> ObjectInstList
		{
			get{ return m_ObjectInstList; }
		}
		
		public int NumCollisions
		{
			get{ return m_NumCollisions; }
		}
		
		public IList<RoomObjectInstance> ObjInstCollisionList
		{
			get{ return m_ObjInstCollisionList; }
		}
	
		/// <summary>
		/// At most four rooms can be allocated at once; allocateObject takes from m_FreeObjectList
		/// and freeObject returns to it, while m_UsedObjectList only tracks which rooms are out.
		/// </summary>
		const int kMaxNumRoomInstances = 4;
		static IList<RoomInstance> m_FreeObjectList = new List<RoomInstance>(kMaxNumRoomInstances);
		static IList<RoomInstance> m_UsedObjectList = new List<RoomInstance>(kMaxNumRoomInstances);
		
		// instance variables
		RoomDefinition m_RoomDefinition = null;
		IList<RoomObjectInstance> m_ObjectInstList = new List<RoomObjectInstance>();
		/// <summary>
		/// Objects created during update are held here and merged into m_ObjectInstList and both
		/// indexes only after the update loops finish, so those loops never see the list change
		/// under them.
		/// </summary>
		IList<RoomObjectInstance> m_AddList = new List<RoomObjectInstance>();
		/// <summary>
		/// These hold the results of the latest canMoveTo call, and each call overwrites them.
		/// </summary>
		int m_NumCollisions = 0;
		IList<RoomObjectInstance> m_ObjInstCollisionList = new List<RoomObjectInstance>();
		
		// collision system
		public static int maxNumKeys = 1000;
		/// <summary>
		/// The screen is split into quadWidth by quadHeight cells, and quadSizeX and quadSizeY are
		/// each cell's size in pixels; integer division means any leftover pixels at the right or
		/// bottom clamp into the last cell.
		/// </summary>
		static int quadWidth = 16;
		static int quadHeight = 16;
		static int quadSizeX = Renderer.ScreenSizeW / quadWidth;
		static int quadSizeY = Renderer.ScreenSizeH / quadHeight;
		int numKeysInUse = 0;
		/// <summary>
		/// keys and itemLists are parallel arrays: keys[i] holds a name hash and itemLists[i] the
		/// objects of that type. Only the first numKeysInUse entries are valid, and slots are not
		/// released until allocateObject resets the count, so a room holds at most maxNumKeys
		/// distinct types.
		/// </summary>
		int[] keys = new int[maxNumKeys];
		List<RoomObjectInstance>[] itemLists = new List<RoomObjectInstance>[maxNumKeys];
		/// <summary>
		/// There is one object list per grid cell, indexed as column + row * quadWidth; an object
		/// spanning several cells appears in each of them.
		/// </summary>
		IList<RoomObjectInstance>[] overlapList = new List<RoomObjectInstance>[(quadWidth)*(quadHeight)];
		IList<RoomObjectInstance> deleteList = new List<RoomObjectInstance>();
		
		public static void initialiseObjectList()
		{
			for(int i = 0; i < kMaxNumRoomInstances; i++)
			{
				m_FreeObjectList.Add(new RoomInstance());
			}
		}
		
		/// <summary>
		/// Takes the first free room and resets every list and counter, reusing the preallocated
		/// cell and type lists rather than creating new ones. With all four rooms in use, indexing
		/// the empty free list throws ArgumentOutOfRangeException.
		/// </summary>
		public static RoomInstance allocateObject( RoomDefinition roomDefinition )
		{
			RoomInstance obj = m_FreeObjectList[0];
			m_FreeObjectList.Remove(obj);
			m_UsedObjectList.Add(obj);
			
			obj.m_RoomDefinition = roomDefinition;
			obj.m_ObjectInstList.Clear();
			obj.m_AddList.Clear();
			obj.m_NumCollisions = 0;
			obj.m_ObjInstCollisionList.Clear();
			
			obj.numKeysInUse = 0;
			for(int i = 0; i < maxNumKeys; i++)
			{
				obj.itemLists[i].Clear();
			}
			for(int j = 0; j < (quadWidth)*(quadHeight); j++)
			{
				obj.overlapList[j].Clear();
			}
			
			return (obj);
		}
		
		/// <summary>
		/// Returns the room to the pool without clearing it; the clearing happens on the next
		/// allocateObject.
		/// </summary>
		public static void freeObject( RoomInstance obj )
		{
			m_UsedObjectList.Remove(obj);
			m_FreeObjectList.Add(obj);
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
			return (kMaxNumRoomInstances);
		}
		
		/// <summary>
		/// Private so rooms come only from the pool; creating every cell and type list here lets
		/// allocateObject just Clear them.
		/// </summary>
		private RoomInstance()
		{
			for(int j = 0; j < (quadWidth)*(quadHeight); j++)
			{
				overlapList[j] = new List<RoomObjectInstance>();
			}
			for(int i = 0; i < maxNumKeys; i++)
			{
				itemLists[i] = new List<RoomObjectInstance>();
			}
		}
		
		/// <summary>
		/// Requires allocateObject to have set m_RoomDefinition. Room objects get fresh pooled
		/// instances and are initialised here, whereas global objects arrive already initialised
		/// and are only added to the list and both indexes.
		/// </summary>
		public void initialise( List<RoomObjectInstance> globalList )
		{
			// collision cell
			PathFinder.getInstance().createRoom(Renderer.ScreenSizeW/8, Renderer.ScreenSizeH/8, this);
			
			// allocate room objects
			foreach(RoomObjectDefinition roomObjDef in m_RoomDefinition.ObjectList)
			{
				RoomObjectInstance roomObjInst = RoomObjectInstance.allocateObject(roomObjDef);
				m_ObjectInstList.Add(roomObjInst);
				roomObjInst.initialise();
				this.addToQuadTree(roomObjInst);
				this.addToCachedObjectList(roomObjInst);
			}
			
			// allocate global objects
			foreach(RoomObjectInstance roomObjInst in globalList)
			{
				m_ObjectInstList.Add(roomObjInst);
				this.addToQuadTree(roomObjInst);
				this.addToCachedObjectList(roomObjInst);
			}
		}
		
		public void deinitialise()
		{
			// de-allocate objects
			for(int i = 0; i < m_ObjectInstList.Count; i++)
			{
				RoomObjectInstance roomObjInst = m_ObjectInstList[i];
				// Objects named Global belong to RoomManager's global list and are reused by the
				// next room, so they stay initialised; everything else is torn down before the
				// room goes back to the pool.
				if("Global" != roomObjInst.RoomObjDef.Name) roomObjInst.deinitialise();
			}
			
			freeObject(this);
		}
		
		public void update(float deltaTime)
		{
			m_AddList.Clear();
			deleteList.Clear();
			
			Profiler.startProfilingStage(Profiler.Stages.eRoomInstance_Update1);
			
			// update obj inst : everything
			for(int i = 0; i < m_ObjectInstList.Count; i++)
			{
				RoomObjectInstance roomObjInst = m_ObjectInstList[i];
			 	roomObjInst.update1( deltaTime );
				// Collision results are cleared right after each object's update1, so the cell
				// test below rebuilds them from scratch every frame.
				roomObjInst.NumCollisions = 0;
				roomObjInst.ObjInstCollisionList.Clear();
			}
			
			Profiler.endProfilingStage(Profiler.Stages.eRoomInstance_Update1);
			
			Profiler.startProfilingStage(Profiler.Stages.eRoomInstance_Update1_collisionTest);
			
			// collision test
			for(int j = 0; j < (quadWidth)*(quadHeight); j++)
			{
				int quadCellNumObj = overlapList[j].Count;
				for(int k = 0; k < quadCellNumObj; k++)
				{
					RoomObjectInstance roomObjInstA = overlapList[j][k];
					if((true == roomObjInstA.Collidable) || (roomObjInstA.ObjectInst.Data[0] <= 0.0f)) continue;
					
					for(int l = k+1; l < quadCellNumObj; l++)
					{
						RoomObjectInstance roomObjInstB = overlapList[j][l];
						if((true == roomObjInstB.Collidable) || (roomObjInstB.ObjectInst.Data[0] <= 0.0f)) continue;
						
						// The pair is skipped outright only when each side's current state blocks
						// the other's damage type, that is, when A's DontOverlap & B's
						// InflictDamageAs and the reverse are both nonzero. If only one side
						// blocks, the overlap is still checked and recorded one way.
						if((0 != (roomObjInstB.ObjectInst.CurrentStateInst.ObjStateDef.DontOverlap & roomObjInstA.RoomObjDef.ObjectDef.InflictDamageAs)) && (0 != (roomObjInstA.ObjectInst.CurrentStateInst.ObjStateDef.DontOverlap & roomObjInstB.RoomObjDef.ObjectDef.InflictDamageAs))) continue;
						
						if(roomObjInstB.overlap(roomObjInstA))
						{
							// A records B unless B's state blocks A's damage type; the block below
							// applies the same rule with the roles swapped.
							if(0 == (roomObjInstB.ObjectInst.CurrentStateInst.ObjStateDef.DontOverlap & roomObjInstA.RoomObjDef.ObjectDef.InflictDamageAs))
							{
								if(false == roomObjInstA.ObjInstCollisionList.Contains(roomObjInstB))
									roomObjInstA.ObjInstCollisionList.Add(roomObjInstB);
							}
							
							if(0 == (roomObjInstA.ObjectInst.CurrentStateInst.ObjStateDef.DontOverlap & roomObjInstB.RoomObjDef.ObjectDef.InflictDamageAs))
							{
								if(false == roomObjInstB.ObjInstCollisionList.Contains(roomObjInstA))
									roomObjInstB.ObjInstCollisionList.Add(roomObjInstA);
							}
						}
					}
				}
			}
			
			Profiler.endProfilingStage(Profiler.Stages.eRoomInstance_Update1_collisionTest);
			
			Profiler.startProfilingStage(Profiler.Stages.eRoomInstance_Update2);
			
			// update room
			for(int i = 0; i < m_ObjectInstList.Count; i++)
			{
				RoomObjectInstance roomObjInst = m_ObjectInstList[i];	
				roomObjInst.update2( deltaTime );
				
				// check for delete
				if( true == roomObjInst.DeleteMe )
				{
					deleteList.Add(roomObjInst);
				}
			}
			
			Profiler.endProfilingStage(Profiler.Stages.eRoomInstance_Update2);
			
			// delete objects marked for deletion
			if( deleteList.Count > 0 )
			{
				// Deletion waits until the update2 loop ends, because removing from
				// m_ObjectInstList inside it would shift indexes and skip objects. Each object
				// leaves both indexes before deinitialise, so no later lookup returns it.
				for(int i = 0; i < deleteList.Count; i++)
				{
					RoomObjectInstance roomObjInst = deleteList[i];
					removeFromQuadTree(roomObjInst);
					removeFromCachedObjectList(roomObjInst);
					m_ObjectInstList.Remove(roomObjInst);
					roomObjInst.deinitialise();
				}
			}
			
			// handle anything that added in this update
			for(int i = 0; i < m_AddList.Count; i++)
			{
				// Objects queued by createObject join the list and indexes last, so they take no
				// part in this frame's updates or collision tests.
				RoomObjectInstance roomObjInst = m_AddList[i];
				m_ObjectInstList.Add(roomObjInst);
				this.addToQuadTree(roomObjInst);
				this.addToCachedObjectList(roomObjInst);
			}
			m_AddList.Clear();
		}
		
		public void render( Renderer renderer )
		{
			// If the background is enabled and its image is present, it is added first at full
			// size and alpha 255, followed by every object in list order.
			if(true == m_RoomDefinition.ShowBackground && null != m_RoomDefinition.Thumb)
			{
				renderer.add(
				0, 
				0, 
				m_RoomDefinition.BackgroundWidth, 
				m_RoomDefinition.BackgroundHeight, 
				0, 
				0, 
				m_RoomDefinition.BackgroundWidth, 
				m_RoomDefinition.BackgroundHeight, 
				255, 
				m_RoomDefinition.Thumb 
				);
			}
			
			for(int i = 0; i < m_ObjectInstList.Count; i++)
			{
				RoomObjectInstance roomObjInst = m_ObjectInstList[i];
				roomObjInst.render(renderer);
			}
		}
		
		/// <summary>
		/// Collects every object in the grid cells covered by the rectangle x,y,w,h that overlaps
		/// it, excluding roomObjInst itself, and returns true when none were found. For example, if
		/// quadSizeX were 60, x=100 and w=50 would give columns 1 to 2; coordinates off screen are
		/// clamped to the edge cells.
		/// </summary>
		public bool canMoveTo( RoomObjectInstance roomObjInst, int x, int y, int w, int h, bool bBuildList )
		{
			Profiler.startProfilingStage(Profiler.Stages.eRoomInstance_CollisionTest);
			
			m_NumCollisions = 0;
			m_ObjInstCollisionList.Clear();
			int xa = x / quadSizeX;
			if(xa < 0) xa = 0;
			if(xa >= quadWidth) xa = (quadWidth-1);
			int xb = (x+w)/quadSizeX;
			if(xb < 0) xb = 0;
			if(xb >= quadWidth) xb = (quadWidth-1);
			int ya = y / quadSizeY;
			if(ya < 0) ya = 0;
			if(ya >= quadHeight) ya = (quadHeight-1);
			int yb = (y+h)/quadSizeY;
			if(yb < 0) yb = 0;
			if(yb >= quadHeight) yb = (quadHeight-1);
			
			for(int j = ya; j <= yb; j++)
			{
				for(int i = xa; i <= xb; i++)
				{
					int index = i+(j)*(quadWidth);
					
					for(int k = 0; k < overlapList[index].Count; k++)
					{
						RoomObjectInstance iter = overlapList[index][k];
						if(iter == roomObjInst) continue;
						// A non-collidable object still counts when its current state's
						// DontOverlap shares a bit with roomObjInst's InflictDamageAs; otherwise
						// it is ignored.
						if(false == iter.Collidable && 0 == (iter.ObjectInst.CurrentStateInst.ObjStateDef.DontOverlap & roomObjInst.RoomObjDef.ObjectDef.InflictDamageAs)) continue;
						// Stops an object from being counted twice when it lies in more than one
						// scanned cell.
						if(true == m_ObjInstCollisionList.Contains(iter)) continue;
						if(true == iter.overlap(x,y,w,h))
						{
							m_ObjInstCollisionList.Add(iter);
							m_NumCollisions++;
						}
					}
				}
			}
			
			Profiler.endProfilingStage(Profiler.Stages.eRoomInstance_CollisionTest);
			
			return (0 == m_NumCollisions);
		}
		
		public void destroyObjects( int typeNameHash )
		{
			List<RoomObjectInstance> destroyList = getRoomObjectInstanceByNameHash(typeNameHash);
			
			if(null != destroyList)
			{
				for(int i = 0; i < destroyList.Count; i++)
				{
					RoomObjectInstance roomObjInst = destroyList[i];
					// Zeroing Data[0] makes the update collision test exclude these objects; they
					// stay in the room and in both indexes.
					roomObjInst.ObjectInst.Data[0] = 0.0f;				
				}
			}
		}
		
		public void hideShowObjects( int typeNameHash, bool bShow )
		{
			List<RoomObjectInstance> objectList = getRoomObjectInstanceByNameHash(typeNameHash);
			
			if(null != objectList)
			{
				for(int i = 0; i < objectList.Count; i++)
				{
					RoomObjectInstance roomObjInst = objectList[i];
					roomObjInst.ObjectInst.CurrentStateInst.Visible = bShow;
				}
			}
		}
		
		/// <summary>
		/// Builds a pooled RoomObjectDefinition at x,y for the definition whose name hash is
		/// typeName, then an initialised instance. That instance is only queued in m_AddList, which
		/// update merges into the room after its update2 pass.
		/// </summary>
		public void createObject( int typeName, int x, int y, Direction.Directions face )
		{
			RoomObjectDefinition roomObjDef = RoomObjectDefinition.allocateObject();
			roomObjDef.ObjectDef = ObjectManager.getInstance().getItemForNameHash(typeName) as ObjectDefinition;
			roomObjDef.X = x;
			roomObjDef.Y = y;
			roomObjDef.Thumb = null;
			RoomObjectInstance roomObjInst = RoomObjectInstance.allocateObject(roomObjDef);
			roomObjInst.Face = face;
			roomObjInst.initialise();
			// add roomObjInst to end of m_AddList;also need to make sure copied to quad/cache lists
			m_AddList.Add(roomObjInst);
		}
		
		public void changeObjectsState( int typeNameHash, int newStateHash )
		{
			List<RoomObjectInstance> objectList = getRoomObjectInstanceByNameHash(typeNameHash);
			
			if(null != objectList)
			{
				for(int i = 0; i < objectList.Count; i++)
				{
					RoomObjectInstance roomObjInst = objectList[i];
					roomObjInst.ObjectInst.changeState(newStateHash, roomObjInst);			
				}
			}
		}

		/// <summary>
		/// Searches the type keys linearly and returns null when no object of that type has been
		/// added. It returns the live cached list, so callers see later changes, and changing the
		/// list alters the index.
		/// </summary>
		public List<RoomObjectInstance> getRoomObjectInstanceByNameHash( int nameHash )
		{
			Profiler.startProfilingStage(Profiler.Stages.eRoomInstance_GetRoomObjectInstanceByName);
			
			for(int i = 0; i < numKeysInUse; i++)
			{
				if(nameHash == keys[i])
				{
					Profiler.endProfilingStage(Profiler.Stages.eRoomInstance_GetRoomObjectInstanceByName);
					return (itemLists[i]);
				}
			}

			Profiler.endProfilingStage(Profiler.Stages.eRoomInstance_GetRoomObjectInstanceByName);
			return (null);
		}
		
		/// <summary>
		/// Scans every object rather than the grid, so it also finds objects excluded from
		/// collision; it returns null, not an empty list, when nothing overlaps.
		/// </summary>
		public List<RoomObjectInstance> getRoomObjectInstanceByOverlap( int x, int y, int w, int h )
		{
			List<RoomObjectInstance> roomObjList = null;
			
			for(int i = 0; i < m_ObjectInstList.Count; i++)
			{
				RoomObjectInstance roomObjInst = m_ObjectInstList[i];
				
				if(true == roomObjInst.overlap(x,y,w,h))
				{
					if(null == roomObjList)
					{
						roomObjList = new List<RoomObjectInstance>();
					}
					
					roomObjList.Add(roomObjInst);
				}
			}
			
			return roomObjList;
		}
		
		public void addToQuadTree( RoomObjectInstance roomObjInst )
		{
			if(true == roomObjInst.ObjectInst.ObjDef.ExcludeFromCollision) return;
			// Removing the old cells first means calling this again after a move re-files the
			// object. The rectangle is the state's collision box offset by the object's position,
			// clamped to the grid as in canMoveTo, and each cell index is recorded on the object
			// so removeFromQuadTree can undo it.
			this.removeFromQuadTree( roomObjInst );
			
			int x = roomObjInst.X + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
			int y = roomObjInst.Y + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
			int w = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
			int h = roomObjInst.ObjectInst.CurrentStateInst.getCollH();
			int x_min = x/quadSizeX;
			if(x_min < 0) x_min = 0;
			if(x_min >= quadWidth) x_min = (quadWidth-1);	
			int x_max = (x+w)/quadSizeX;		
			if(x_max < 0) x_max = 0;
			if(x_max >= quadWidth) x_max = (quadWidth-1);
			
			int y_min = y/quadSizeY;
			if(y_min < 0) y_min = 0;
			if(y_min >= quadHeight) y_min = (quadHeight-1);	
			int y_max = (y+h)/quadSizeY;			
			if(y_max < 0) y_max = 0;
			if(y_max >= quadHeight) y_max = (quadHeight-1);
			
			int n = 0;
		
			for(int j = y_min; j <= y_max; j++)
			{
				for(int i = x_min; i <= x_max; i++)
				{
					int index = i+(j)*(quadWidth);
						
					overlapList[index].Add(roomObjInst);
					roomObjInst.quadTreeIndicies.Add(index);
					
					n++;
				}
			}
			
		}
		
		/// <summary>
		/// Appends the object to the list for its type, claiming the next free key slot when the
		/// type is new.
		/// </summary>
		private void addToCachedObjectList( RoomObjectInstance roomObjInst )
		{
			int objNameHash = roomObjInst.RoomObjDef.ObjectDef.getNameHash();
			int itemIndex = -1;
			
			for(int i = 0; i < numKeysInUse; i++)
			{
				if(objNameHash == keys[i])
				{
					itemIndex = i;
					break;
				}
			}
			
			if(-1 != itemIndex)
			{
				itemLists[itemIndex].Add(roomObjInst);
			}
			else
			{
				keys[numKeysInUse] = objNameHash;
				itemLists[numKeysInUse].Add(roomObjInst);
				numKeysInUse++;
			}
		}
		
		public void removeFromQuadTree( RoomObjectInstance roomObjInst )
		{
			if(true == roomObjInst.ObjectInst.ObjDef.ExcludeFromCollision) return;
			
			// Uses the indices recorded by addToQuadTree instead of searching all 256 cells.
			for(int i = 0; i < roomObjInst.quadTreeIndicies.Count; i++)
			{
				int index = roomObjInst.quadTreeIndicies[i];
				
				overlapList[index].Remove(roomObjInst);
			}
			
			roomObjInst.quadTreeIndicies.Clear();
		}
		
		private void removeFromCachedObjectList( RoomObjectInstance roomObjInst )
		{
			int objNameHash = roomObjInst.RoomObjDef.ObjectDef.getNameHash();
			int itemIndex = -1;
	
			for(int i = 0; i < numKeysInUse; i++)
			{
				if(objNameHash == keys[i])
				{
					itemIndex = i;
					break;
				}
			}
			
			if(-1 != itemIndex)
			{
				itemLists[itemIndex].Remove(roomObjInst);
			}
		}
	}
}
