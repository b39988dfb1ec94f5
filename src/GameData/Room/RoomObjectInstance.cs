/*
 * Keeps a fixed pool of 256 room objects, each pairing a room definition's position and facing
 * with an ObjectInstance that holds its state and behaviour. allocateObject takes an object from
 * the free list, resets every per-object field and binds a fresh ObjectInstance, and deinitialise
 * hands it back. Each frame update1 counts the timers down, flags the object destroyed once its
 * life runs out and passes control to the ObjectInstance; update2 runs the second pass, undoes a
 * blocked move and clears the one-frame event flags. storePosition must run before an object moves
 * so that restorePosition has a position to return to.
 */
using System;
using System.Collections.Generic;

using PSSRockBoshers.GameData.Object;

namespace PSSRockBoshers.GameData.Room
{
	public class RoomObjectInstance
	{
		/// <summary>
		/// Pool size. Once all 256 objects are in use, allocateObject throws, because it reads
		/// index 0 of an empty free list.
		/// </summary>
		const int kMaxNumRoomObjectInstances = 256;
		/// <summary>
		/// Objects only move between these two lists; none are created after initialiseObjectList.
		/// </summary>
		static IList<RoomObjectInstance> m_FreeObjectList = new List<RoomObjectInstance>(kMaxNumRoomObjectInstances);
		static IList<RoomObjectInstance> m_UsedObjectList = new List<RoomObjectInstance>(kMaxNumRoomObjectInstances);
		
		// objects are drawn at the depth of the room's background, in the order of the room's list
		const int kObjectZ = 255;
		
		// timers: the designer's timer ids are 1-based, these are the ids less one
		public const int kTimerMaxSize = 4;
		public enum Timers
		{
			Pistol,
			Rocket,
			Laser,
			ZombieMine
		}
		public bool[] TimerRunning = new bool[kTimerMaxSize];
		/// <summary>
		/// Holds the time still left rather than the time elapsed: update1 subtracts deltaTime and
		/// stops the timer at zero, so 2.0 with frames of 0.5 runs for four frames.
		/// </summary>
		public float[] TimerElapsed = new float[kTimerMaxSize];
		
		// instance variables
		private RoomObjectDefinition m_RoomObjectDefinition = null;
		private ObjectInstance m_ObjectInst = null;
		private int m_X;
		private int m_Y;
		private int m_PrevX;
		private int m_PrevY;
		private Direction.Directions m_Face;
		private IList<RoomObjectInstance> m_ObjInstCollisionList = new List<RoomObjectInstance>();
		
		public int NumCollisions;
		public IList<int> quadTreeIndicies = new List<int>();
		public bool DeleteMe;
		/// <summary>
		/// Set when a move is blocked; update2 then puts the object back at its previous position.
		/// </summary>
		public bool restorePosition;
		
		// event flags: set during a frame, cleared once the events have seen them
		public bool isCreated;
		public bool isDestroyed;
		public bool isDamaged;
		public bool hasCollided;
		public bool hasCollidedSolid;
		public bool hasAnimFinished;
		public bool isFiringA;
		public bool isFiringBRocket;
		public bool isFiringBLaser;
		public bool isFiringBZombieMine;
		public int DamageFrom;
		public int CollidedWith;
		
		public int TargetX;
		public int TargetY;
		public bool Conveyed;
		public float ConveyorResidualSpeed;
		
		// kept here for the shared update handlers
		public float updateHandlerResidualSpeed;
		public float updateHandlerSpeed;
		public float updateHandlerRandomSpeedModifier;
		public float updateHandlerSpriteAnimTime;
		public float updateHandlerTimeElapsed;
		public int updateHandlerFrameNumber;
		public Direction.Directions updateHandlerMovementDirection;
		public static int updateHandlerMaxNumPathNodes = 128;
		public List<RouteNode> updateHandlerPath = new List<RouteNode>();
		/// <summary>
		/// Filled once in the constructor, so path searches reuse these 128 nodes instead of
		/// allocating new ones.
		/// </summary>
		public RouteNode[] updateHandlerPathNodes = new RouteNode[updateHandlerMaxNumPathNodes];
		public int updateHandlerPathIndex;
		public bool updateHandlerIncludeOtherOverlaps;
		public RoomObjectInstance updateHandlerRefObject;
		public int updateHandlerDataIndexToDisplay;
		public float updateHandlerX;
		public float updateHandlerY;
		public float updateHandlerDeltaX;
		public float updateHandlerDeltaY;
		public int updateHandlerStartX;
		public int updateHandlerStartY;
		public int updateHandlerCachedTargetX;
		public int updateHandlerCachedTargetY;
		
		// properties
		public RoomObjectDefinition RoomObjDef
		{
			get{ return m_RoomObjectDefinition; }
		}
		
		public ObjectInstance ObjectInst
		{
			get{ return m_ObjectInst; }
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
		
		public Direction.Directions Face
		{
			get{ return m_Face; }
			set{ m_Face = value; }
		}
		
		public IList<RoomObjectInstance> ObjInstCollisionList
		{
			get{ return m_ObjInstCollisionList; }
		}
		
		// a collidable (solid) state blocks movement
		public bool Collidable
		{
			// Reads the bound ObjectInstance, so it is only valid between allocateObject and
			// deinitialise.
			get{ return m_ObjectInst.CurrentStateInst.Collidable; }
		}
		
		public static void initialiseObjectList()
		{
			for(int i = 0; i < kMaxNumRoomObjectInstances; i++)
			{
				m_FreeObjectList.Add(new RoomObjectInstance());
			}
		}
		
		public static RoomObjectInstance allocateObject( RoomObjectDefinition roomObjDef )
		{
			// The first free object is taken, and Remove finds it by reference.
			RoomObjectInstance obj = m_FreeObjectList[0];
			m_FreeObjectList.Remove(obj);
			m_UsedObjectList.Add(obj);
			
			obj.m_RoomObjectDefinition = roomObjDef;
			// Previous and current positions start out equal, so a restore on the first frame
			// leaves the object at its spawn point.
			obj.m_X = obj.m_PrevX = roomObjDef.X;
			obj.m_Y = obj.m_PrevY = roomObjDef.Y;
			obj.m_Face = Direction.Directions.Up;
			obj.m_ObjInstCollisionList.Clear();
			obj.quadTreeIndicies.Clear();
			obj.NumCollisions = 0;
			obj.DeleteMe = false;
			// Stays true through the first frame and is cleared at the end of the first update2,
			// so the Created event sees it exactly once.
			obj.isCreated = true;
			obj.isDestroyed = false;
			obj.clearFrameFlags();
			for(int i = 0; i < kTimerMaxSize; i++)
			{
				obj.TimerRunning[i] = false;
				obj.TimerElapsed[i] = 0.0f;
			}
			obj.TargetX = 0;
			obj.TargetY = 0;
			obj.ConveyorResidualSpeed = 0.0f;
			obj.updateHandlerPath.Clear();
			obj.m_ObjectInst = ObjectInstance.allocateObject(roomObjDef.ObjectDef);
			
			return (obj);
		}
		
		public static void freeObject( RoomObjectInstance obj )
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
			return (kMaxNumRoomObjectInstances);
		}
		
		/// <summary>
		/// Private, so instances come only from the pool. Each one builds its path nodes once.
		/// </summary>
		private RoomObjectInstance()
		{
			for(int i = 0; i < updateHandlerMaxNumPathNodes; i++)
			{
				updateHandlerPathNodes[i] = new RouteNode();
			}
		}
		
		public void initialise()
		{
			m_ObjectInst.initialise(this);
		}
		
		/// <summary>
		/// Releases the ObjectInstance and the definition before returning this object to the free
		/// list. Its fields keep their old values until the next allocateObject.
		/// </summary>
		public void deinitialise()
		{
			m_ObjectInst.deinitialise();
			// gives back a definition that Create took from the pool
			m_RoomObjectDefinition.deinitialise();
			freeObject(this);
		}
		
		public void update1( float deltaTime )
		{
			for(int i = 0; i < kTimerMaxSize; i++)
			{
				if(true == TimerRunning[i])
				{
					TimerElapsed[i] -= deltaTime;
					if(TimerElapsed[i] <= 0.0f)
					{
						TimerElapsed[i] = 0.0f;
						TimerRunning[i] = false;
					}
				}
			}
			
			// life has run out : the Destroyed event can fire this frame, then the object leaves the room
			if(m_ObjectInst.Data[0] <= 0.0f)
			{
				isDestroyed = true;
			}
			
			m_ObjectInst.update1(deltaTime, this);
		}
		
		public void update2( float deltaTime )
		{
			m_ObjectInst.update2(deltaTime, this);
			
			if(true == restorePosition)
			{
				m_X = m_PrevX;
				m_Y = m_PrevY;
				restorePosition = false;
				// Inserted again at the restored position so that quadtree lookups match where the
				// object now is.
				RoomManager.getInstance().RoomInstance.addToQuadTree(this);
			}
			
			// Copied only after the second pass, so the Destroyed event gets one frame before
			// removal.
			DeleteMe = isDestroyed;
			isCreated = false;
			clearFrameFlags();
		}
		
		private void clearFrameFlags()
		{
			isDamaged = false;
			hasCollided = false;
			hasCollidedSolid = false;
			hasAnimFinished = false;
			isFiringA = false;
			isFiringBRocket = false;
			isFiringBLaser = false;
			isFiringBZombieMine = false;
			DamageFrom = 0;
			CollidedWith = 0;
			Conveyed = false;
		}
		
		public void render( Renderer renderer )
		{
			// Every object is drawn at the same depth.
			m_ObjectInst.CurrentStateInst.render(m_X, m_Y, kObjectZ, renderer);
		}
		
		public void storePosition()
		{
			m_PrevX = m_X;
			m_PrevY = m_Y;
		}
		
		// overlap of the collision rectangles
		public bool overlap( int x, int y, int w, int h )
		{
			int objX = m_X + m_ObjectInst.CurrentStateInst.getCollX();
			int objY = m_Y + m_ObjectInst.CurrentStateInst.getCollY();
			int objW = m_ObjectInst.CurrentStateInst.getCollW();
			int objH = m_ObjectInst.CurrentStateInst.getCollH();
			
			// The comparisons are strict, so rectangles that only share an edge do not overlap: a
			// box at x 0 with width 10 does not overlap one starting at x 10, because 10 < 10 is
			// false.
			return (x < objX + objW) && (objX < x + w) && (y < objY + objH) && (objY < y + h);
		}
		
		public bool overlap( RoomObjectInstance other )
		{
			// The other object's collision rectangle is offset from its position in the same way
			// as this one's.
			return overlap(other.X + other.ObjectInst.CurrentStateInst.getCollX(), other.Y + other.ObjectInst.CurrentStateInst.getCollY(), other.ObjectInst.CurrentStateInst.getCollW(), other.ObjectInst.CurrentStateInst.getCollH());
		}
	}
}
