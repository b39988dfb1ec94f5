using System.Collections.Generic;
using System;

using PSSRockBoshers.GameData.Room;
using PSSRockBoshers.GameData.Sprite;

namespace PSSRockBoshers.GameData.Object
{
    /// <summary>
    /// Pooled, with 512 instances; the live state of one object. It owns a sprite instance and one
    /// event instance per event definition. All are allocated in initialise and freed in
    /// deinitialise.
    /// </summary>
    public class ObjectStateInstance
    {    
        private static int kMaxNumObjectStateInstances = 512;
        private static IList<ObjectStateInstance> m_FreeObjectList = new List<ObjectStateInstance>(kMaxNumObjectStateInstances);
        private static IList<ObjectStateInstance> m_UsedObjectList = new List<ObjectStateInstance>(kMaxNumObjectStateInstances);

        private ObjectStateDefinition  m_ObjectStateDefinition  = null;
        private IList<ObjectEventInstance> m_EventInstList      = new List<ObjectEventInstance>();
        private SpriteInstance  m_SpriteInst                    = null;

        private int m_CollX;
        private int m_CollY;
        private int m_CollW;
        private int m_CollH;

        private bool m_bVisible;

        private IUpdateHandler m_UpdateHandler;


        public ObjectStateDefinition ObjStateDef
        {
            get { return m_ObjectStateDefinition; }
        }

        public SpriteInstance SpriteDefInst
        {
            get { return m_SpriteInst; }
        }

        public int getCollX() { return m_CollX;}
        public int getCollY() { return m_CollY;}
        public int getCollW() { return m_CollW;}
        public int getCollH() { return m_CollH;}
        
        /// <summary>
        /// State Event Instances List
        /// </summary>
        public IList<ObjectEventInstance> EventInstList {
            get { return m_EventInstList; }
        }
        
        /// <summary>
        /// Check whether current object state is Collidable
        /// </summary>
        public bool Collidable  {
            get { return m_ObjectStateDefinition.Collidable; }
        }

        public bool Visible  {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        /// <summary>
        /// Initialise the list of free objects
        /// </summary>
        public static void initialiseObjectList()
        {
            for(int objIndex = 0; objIndex < kMaxNumObjectStateInstances; objIndex++) 
            {
                m_FreeObjectList.Add(new ObjectStateInstance());
            }
        }

        /// <summary>
        /// Allocate an ObjectStateInstance from the free list
        /// </summary>
        public static ObjectStateInstance allocateObject(ObjectStateDefinition objectStateDefinition)
        {           

            // Takes the first free instance; if the pool is empty, indexing throws.
            ObjectStateInstance objInst = null;

            /// Pop an object from the free list            
            objInst = m_FreeObjectList[0];
            m_FreeObjectList.Remove(objInst);

            /// Push (append) to used list
            m_UsedObjectList.Add(objInst);

            /// Add the ObjStateDef        
            objInst.m_ObjectStateDefinition = objectStateDefinition;

            /// Clear the EventInstList
            objInst.EventInstList.Clear();        

            return objInst;
        }

        /// <summary>
        /// free an ObjectStateInstance back to the free list
        /// </summary>
        public static void freeObject(ObjectStateInstance obj)
        {
            ///remove from used list
            m_UsedObjectList.Remove(obj);

            /// free an ObjectStateInstance back to the free list
            m_FreeObjectList.Add(obj);
        }    

        public static void validateObjects()
        {
            
        }

        /// <summary>
        /// Return The number of free objects
        /// </summary>
        public static int getNumFreeObjects()
        {
            return m_FreeObjectList.Count;
        }

        /// <summary>
        /// Return total number of objects
        /// </summary>
        public static int getTotalNumObjects()
        {
            return kMaxNumObjectStateInstances;
        }
               
        /// <summary>
        /// Ctor
        /// </summary>
        private ObjectStateInstance()
        {
            
        }        

        /// <summary>
        /// Initialise this instance
        /// </summary>
        public void initialise(RoomObjectInstance roomObjInst)
        {
            // prepare an instance from the ObjStateDef->spriteName 
            m_SpriteInst = SpriteInstance.allocateObject(SpriteManager.getInstance().getItemForNameHash(m_ObjectStateDefinition.SpriteNameHash) as SpriteDefinition, roomObjInst);
            // The collision rectangle is read once, when the state is entered, and kept for the
            // life of this state.
            m_SpriteInst.getCollisionRect(0,0,ref m_CollX, ref m_CollY, ref m_CollW, ref m_CollH);

            // Load the update handler
            m_UpdateHandler = UpdateHandlerFactory.getUpdateHandler(m_ObjectStateDefinition.UpdateFunctionName);

            // The handler's init runs before this state's event instances exist, so it can't see
            // them.
            if(null != m_UpdateHandler)
            {
                m_UpdateHandler.init(roomObjInst);    
            }
                       

            // loop ObjStateDef->eventList
            for(int eventIndex = 0; eventIndex < m_ObjectStateDefinition.EventList.Count; eventIndex++)
            {
                ObjectEventDefinition eventDef = m_ObjectStateDefinition.EventList[eventIndex];                                                
                // extract data
                ObjectEventInstance eventInst = ObjectEventInstance.allocateObject(eventDef);
                // Add and initialise
                m_EventInstList.Add(eventInst);
                eventInst.initialise();                
            }
            // Visibility starts from the definition, but each instance can change it through
            // Visible.
            m_bVisible = m_ObjectStateDefinition.Visible;
        }

        /// <summary>
        /// Deinitialise this instance
        /// </summary>
        public void deinitialise()
        {
            // Sprite, then events, then this instance goes back to the pool.
            m_SpriteInst.deinitialise();

            for(int eventIndex = 0; eventIndex < m_EventInstList.Count; eventIndex++)
            {
                ObjectEventInstance eventInst = m_EventInstList[eventIndex];
                eventInst.deinitialise();
            }

            freeObject(this);
        }

        /// <summary>
        /// Update step 1
        /// </summary>
        public void update1(float deltaTime, RoomObjectInstance roomObjInst)
        {
            // While paused, only DontPause states animate, store position and run their handler.
            if(false == GameState.getInstance().Paused
                || m_ObjectStateDefinition.DontPause)
            {
                  // Animate sprite if it exists (update 1 does this)
                m_SpriteInst.update(deltaTime, roomObjInst);

                // Called before the handler runs, so what it records predates this frame's handler
                // update.
                roomObjInst.storePosition();

                // A destroyed object still animates but no longer runs its update handler.
                if(null != m_UpdateHandler && !roomObjInst.isDestroyed)
                {
                    // Do custom update code! velocity
                    m_UpdateHandler.handleUpdate(roomObjInst, deltaTime);

                }
            }                        
        }

        /// <summary>
        /// Update step 2
        /// </summary>
        public void update2(float deltaTime, RoomObjectInstance roomObjInst)
        {    
            if(false == GameState.getInstance().Paused
                || m_ObjectStateDefinition.DontPause)
            {
                // Analyse CollisionList (update 2 does this)
                Profiler.startProfilingStage(Profiler.Stages.eProfileLevelA);
                    // Every object in the collision list sets hasCollided and ORs its
                    // InflictDamageAs into CollidedWith. Only objects whose flags overlap
                    // TakeDamageFrom also deal damage.
                    for(int listIndex = 0; listIndex < roomObjInst.ObjInstCollisionList.Count; listIndex++)
                    {
                        RoomObjectInstance collidingObj = roomObjInst.ObjInstCollisionList[listIndex];                    

                        // if any bits in state take damage from match any bis in the object damage attribute                    
                        if(0 != (collidingObj.ObjectInst.ObjDef.InflictDamageAs & m_ObjectStateDefinition.TakeDamageFrom))
                        {
                            // Receive damage!
                            roomObjInst.ObjectInst.Data[0] -= collidingObj.ObjectInst.Data[1];

                            // Damage is the other object's register 1 taken off this object's
                            // register 0 (life). For example, life 10 hit by 3 leaves 7; nothing
                            // stops it going below 0.
                            roomObjInst.isDamaged = true;

                            // roomObjInst-> damageflags |= collidingObjs inflict damage flags
                            roomObjInst.DamageFrom |= collidingObj.ObjectInst.ObjDef.InflictDamageAs;
                        }            

                        // Specify we've collided!
                        roomObjInst.hasCollided = true;

                        // roomObjInst-> collidedflags |= collidingObjs inflict damage flags
                        roomObjInst.CollidedWith |= collidingObj.ObjectInst.ObjDef.InflictDamageAs;
                    }
                Profiler.endProfilingStageInc(Profiler.Stages.eProfileLevelA);

                // Check conditions for current state (update 2 does this)
                Profiler.startProfilingStage(Profiler.Stages.eProfileLevelB);
                    // Events run after collisions, so conditions see this frame's damage and
                    // collision flags.
                    for(int eventListIndex = 0; eventListIndex < m_EventInstList.Count; eventListIndex++)
                    {
                        ObjectEventInstance eventInst = m_EventInstList[eventListIndex];
                        // An event may change state here. The old state, and this list, stay alive
                        // until ObjectInstance frees them after update2.
                        eventInst.update(deltaTime, roomObjInst);
                    }
                Profiler.endProfilingStageInc(Profiler.Stages.eProfileLevelB);
            }            
        }
                            
        /// <summary>
        /// Render as much as necessary for a simple object
        /// </summary>
        public void render(int x, int y, int z, Renderer renderer)
        {                                   
            // Nothing is drawn without a sprite or while hidden.
            if(null != m_SpriteInst && m_bVisible)
            {
                m_SpriteInst.render(x, y, z, renderer);                
            }
        }
    }
}
