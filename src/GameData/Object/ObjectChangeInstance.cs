/*
 * Keeps a fixed pool of change instances split between a free list and a used list. Each allocated
 * instance is bound to a definition and, through ChangeHandlerFactory, to a handler chosen by that
 * definition's ChangeType. The calls go in this order: initialiseObjectList once, then
 * allocateObject, initialise, any number of process calls, and deinitialise to hand the instance
 * back.
 */
using System;
using System.Collections.Generic;

namespace PSSRockBoshers.GameData.Object
{
	public class ObjectChangeInstance
	{
		private ObjectChangeDefinition m_ObjectChangeDefinition = null;
		public ObjectChangeDefinition ObjChangeDef
		{
			get{ return m_ObjectChangeDefinition; }
		}
		private IChangeHandler m_ChangeHandler;
		
		
		private ObjectChangeInstance()
		{
		}
		
		private static int kMaxNumObjectChangeInstances = 1024;
		private static IList<ObjectChangeInstance> m_FreeObjectList = new List<ObjectChangeInstance>( kMaxNumObjectChangeInstances );
		private static IList<ObjectChangeInstance> m_UsedObjectList = new List<ObjectChangeInstance>( kMaxNumObjectChangeInstances );
		
		public static void initialiseObjectList()
		{
			for( int i = 0; i < kMaxNumObjectChangeInstances; ++i )
			{
				m_FreeObjectList.Add( new ObjectChangeInstance() );
			}
		}
		
		public void initialise()
		{
			// Reads the definition set by allocateObject, so this call must come after it.
			m_ChangeHandler = ChangeHandlerFactory.getChangeHandler( m_ObjectChangeDefinition.ChangeType );
		}
		
		public static ObjectChangeInstance allocateObject(ObjectChangeDefinition objectChangeDefinition)
		{
			// Takes the first free instance. The free list must not be empty, or this index
			// throws.
			ObjectChangeInstance obj = m_FreeObjectList[0];
			m_FreeObjectList.Remove( obj );
			m_UsedObjectList.Add( obj );

			obj.m_ObjectChangeDefinition = objectChangeDefinition;
			
			return obj;
		}
		
		public static void freeObject( ObjectChangeInstance obj )
		{
			m_UsedObjectList.Remove( obj );
			m_FreeObjectList.Add( obj );
		}
		
		public void deinitialise()
		{
			freeObject( this );
		}
		
		public static void validateObjects()
		{
		}
		
		public static int getNumFreeObjects()
		{
			return m_FreeObjectList.Count;
		}
		
		public static int getTotalNumObjects()
		{
			return kMaxNumObjectChangeInstances;
		}
		
		public void process( PSSRockBoshers.GameData.Room.RoomObjectInstance roomObjInst )
		{
			// If the factory gave no handler, processing does nothing.
			if( null != m_ChangeHandler )
			{
				m_ChangeHandler.handleChange( roomObjInst, this );
			}
		}
	}
}
